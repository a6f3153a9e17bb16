using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace ACT.Utilities
{
    /// <summary>
    /// Thread utilities
    /// </summary>
    internal static class ThreadUtility
	{
		/// <summary>
		/// Create mutex all user access
		/// </summary>
		/// <param name="initiallyOwned"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static Mutex CreateAllUserAccessMutex(bool initiallyOwned, string name)
		{
			//全てのユーザーからアクセス可能なMutexSecurityを作る
			var mutexSecurity = new MutexSecurity();
			// Allows Everyone so that processes under other accounts can open and wait on the
			// Global mutex.
			var rule = new MutexAccessRule(
				new SecurityIdentifier(WellKnownSidType.WorldSid, null),
				MutexRights.Modify | MutexRights.Synchronize,
				AccessControlType.Allow);
			mutexSecurity.AddAccessRule(rule);

			bool createdNew;
			// If the name already exists, the existing mutex is opened. createdNew is ignored.
			var mutex = new Mutex(initiallyOwned, name, out createdNew, mutexSecurity);
			return mutex;
		}
	}
}
