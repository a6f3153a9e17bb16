/*
 * Wraps a raw COM object for late-bound calls made by reflection, and releases it on Dispose or on
 * finalization. Wrappers form a tree: a child registers with its parent when constructed, and
 * DisposeChildren lets a subclass dispose every child it holds. After disposal the Object getter
 * throws, so every call made through it fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ACT.XlsBridge
{
	internal class ComObject : IDisposable
	{
		public static ComObject Create(object comObject, ComObject parent)
		{
			// If construction throws, the raw object is released here so its reference is not
			// kept, and the error is rethrown.
			try {
				return new ComObject(comObject, parent);
			}
			catch {
				Marshal.ReleaseComObject(comObject);
				throw;
			}
		}

		~ComObject()
		{
			if (disposed_) {
				return;
			}

			Dispose(false);
			disposed_ = true;
		}

		/// <summary>
		/// Unlike the helpers below, the caller supplies the target, the binder and the flags.
		/// </summary>
		public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args)
		{
			return Object.GetType().InvokeMember(name, invokeAttr, binder, target, args);
		}

		public object GetProperty(string name)
		{
			return Object.GetType().InvokeMember(name, BindingFlags.GetProperty, null, Object, null);
		}

		public object GetProperty(string name, object[] args)
		{
			return Object.GetType().InvokeMember(name, BindingFlags.GetProperty, null, Object, args);
		}

		public object SetProperty(string name, object[] args)
		{
			return Object.GetType().InvokeMember(name, BindingFlags.SetProperty, null, Object, args);
		}

		public object InvokeMethod(string name, params object[] args)
		{
			return Object.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, Object, args);
		}

		public object Object {
			get {
				if (disposed_) {
					throw new ObjectDisposedException(GetType().FullName);
				}
				return comObject_;
			}
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			if (disposed_) {
				return;
			}

			Dispose(true);
			disposed_ = true;
			GC.SuppressFinalize(this);
		}

		#endregion

		readonly List<ComObject> children_ = new List<ComObject>();

		/// <summary>
		/// The child stays listed in its parent even if it is disposed on its own; a later
		/// DisposeChildren call then hits the early return in Dispose.
		/// </summary>
		protected ComObject(object comObject, ComObject parent)
		{
			comObject_ = comObject;
			parent_ = parent;
			parent_?.AddChild(this);
		}

		protected void AddChild(ComObject obj)
		{
			children_.Add(obj);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Nulling the field after release keeps a repeated call from releasing the same object
			// twice.
			if (comObject_ != null) {
				Marshal.ReleaseComObject(comObject_);
			}
			comObject_ = null;
		}

		protected void DisposeChildren()
		{
			foreach (var child in children_) {
				child?.Dispose();
			}
			children_.Clear();
		}

		private object comObject_;

		private readonly ComObject parent_;
		private bool disposed_ = false;
	}
}
