using System;
using System.IO;

namespace ACT.Utilities
{
	/// <summary>
	/// Temporary directory
	/// </summary>
	internal class TempDirectory : IDisposable
	{
		/// <summary>
		/// Max retry num
		/// </summary>
		private const int MaxRetryNum = 100;

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		private const string Error = "一時ディレクトリーの作成に失敗しました。";

		/// <summary>
		/// Is disposed
		/// </summary>
		private bool disposed_;

		/// <summary>
		/// DirInfo
		/// </summary>
		public DirectoryInfo DirInfo { get; private set; }

		/// <summary>
		/// Create temporary directory
		/// </summary>
		/// <param name="parentDirPath"></param>
		/// <exception cref="System.Exception"></exception>
		public TempDirectory(string parentDirPath)
		{
			// 100回リトライする
			for (int i = 0; i < MaxRetryNum; i++)
			{
				try
				{
					// GetRandomFileName gives a name that is not yet claimed. A name that already
					// exists causes another try, up to MaxRetryNum times.
					var rand = Path.Combine(parentDirPath, Path.GetRandomFileName());
					// Global mutex names cannot contain a backslash, so the path is turned into a
					// flat name. Lower case makes paths that differ only in case share one lock.
					var lockKey = $@"Global\{rand.Replace(':', '_').Replace('\\', '_').ToLower()}";
					using (var mutex = ThreadUtility.CreateAllUserAccessMutex(false, lockKey))
					{
						// This holds the named lock so that another process cannot create the same
						// folder between the existence check and creating it.
						mutex.WaitOne();
						try
						{
							if (!Directory.Exists(rand))
							{
								this.DirInfo = Directory.CreateDirectory(rand);
								// Leaving the loop ends the retries, and the using block still
								// releases and disposes the mutex.
								break;
							}
						}
						finally
						{
							mutex.ReleaseMutex();
						}

					}
				}
				catch (DirectoryNotFoundException ex)
				{
					// Path and permission errors are fatal and are not retried.
					throw new System.Exception(Error, ex);
				}
				catch (NotSupportedException ex)
				{
					throw new System.Exception(Error, ex);
				}
				catch (PathTooLongException ex)
				{
					throw new System.Exception(Error, ex);
				}
				catch (UnauthorizedAccessException ex)
				{
					throw new System.Exception(Error, ex);
				}
				catch (Exception e)
				{
					// 例外が発生した場合でリトライしきったらException
					if (i == 99)
					{
						throw new System.Exception(Error, e);
					}

				}
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~TempDirectory()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Deleting also runs from the finalizer, so the folder is removed even if Dispose was
		/// never called.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed_)
			{
				return;
			}

			if (this.DirInfo != null)
			{
				try
				{
					// The delete is recursive. Errors other than a missing folder are passed to
					// the caller, except when running from the finalizer.
					Directory.Delete(this.DirInfo.FullName, true);
				}
				catch (DirectoryNotFoundException)
				{
				}
				catch (Exception) when (!disposing)
				{
				}
			}

			this.disposed_ = true;
		}
	}
}
