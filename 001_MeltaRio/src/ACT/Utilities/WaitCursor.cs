/*
 * Shows the WPF wait cursor from construction until Dispose, then restores whatever override was
 * active before, which may be null. Nested instances restore correctly only when they are disposed
 * in reverse order.
 */
using System;
using System.Windows.Input;

namespace ACT.Utilities
{
	/// <summary>
	/// Wait cursor
	/// </summary>
	internal class WaitCursor : IDisposable
	{
		private readonly Cursor _backup;
		private bool disposedValue;

		public WaitCursor()
		{
			this._backup = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				if (disposing)
				{
					Mouse.OverrideCursor = this._backup;
				}
				this.disposedValue = true;
			}
		}

		public void Dispose()
		{
			this.Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
