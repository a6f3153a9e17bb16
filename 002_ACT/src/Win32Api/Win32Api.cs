/*
 * Defines special window-handle constants for z-order placement and a handle wrapper that frees a
 * loaded native library when released.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace ACT.Win32Api
{
	internal static class HWND
	{
		public readonly static IntPtr
			BOTTOM = new IntPtr(1),
			TOP = new IntPtr(0),
			TOPMOST = new IntPtr(-1),
			NOTOPMOST = new IntPtr(-2);
	}

	[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
	sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Passing true marks the handle as owned, so disposal or finalization runs ReleaseHandle.
		/// </summary>
		public SafeLibraryHandle() : base(true) { }
		
		protected override bool ReleaseHandle()
		{
			return NativeMethods.FreeLibrary(base.handle);
		}
	}
}
