/*
 * Holds a Mutex for the lifetime of the object. The constructor waits for it, blocking
 * indefinitely for a negative timeout or throwing TimeoutException after timeout milliseconds, and
 * Dispose releases it once.
 */
using System;
using System.Threading;

namespace ACT.Utilities
{
    /// <summary>
    /// MutexLockObject
    /// </summary>
    internal class MutexLockObject : IDisposable
    {
		private Mutex _mutex;

		private bool disposedValue;

		public MutexLockObject(Mutex mutex, int timeout = -1)
		{
			_mutex = mutex;

			if (timeout >= 0)
			{
				if (!_mutex.WaitOne(timeout))
				{
					throw new TimeoutException();
				}
			}
			else
			{
				_mutex.WaitOne();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					// ReleaseMutex must run on the thread that acquired the mutex. The finalizer
					// path skips this call.
					_mutex?.ReleaseMutex();
					_mutex = null;
				}
				disposedValue = true;
			}
		}

		~MutexLockObject()
		{
			Dispose(disposing: false);
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
