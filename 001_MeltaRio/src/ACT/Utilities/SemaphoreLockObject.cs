/*
 * Takes one SemaphoreSlim slot in the constructor and returns it on Dispose, so a using block
 * scopes the slot. A negative timeout waits indefinitely, and a non-negative one throws
 * TimeoutException if no slot frees in time.
 */
using System;
using System.Threading;

namespace ACT.Utilities
{
    /// <summary>
    /// SemaphoreLockObject
    /// </summary>
    internal class SemaphoreLockObject : IDisposable
    {
		private readonly SemaphoreSlim _semaphore;

		private bool disposedValue;

		public SemaphoreLockObject(SemaphoreSlim semaphore, int timeout = -1)
		{
			_semaphore = semaphore;

			if (timeout >= 0)
			{
				if (!_semaphore.Wait(timeout))
				{
					throw new TimeoutException();
				}
			}
			else
			{
				_semaphore.Wait();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					// disposedValue allows at most one Release per object. The finalizer never
					// releases, so a slot is returned only through Dispose.
					_semaphore.Release();
				}
				disposedValue = true;
			}
		}

		~SemaphoreLockObject()
		{
			Dispose(disposing: false);
		}

		public void Dispose()
		{
			// このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
