// Stand-in for System.Security.Principal.WindowsIdentity off Windows (README, "Stand-ins"): the
// identity of the process's effective user.
namespace System.Security.Principal
{
    /// <summary>
    /// The user the process runs as.
    /// </summary>
    public class WindowsIdentity : IDisposable
    {
        private WindowsIdentity(bool isPrivileged)
        {
            IsPrivileged = isPrivileged;
        }

        /// <summary>
        /// Whether the user is root (effective user id 0), the administrator here.
        /// </summary>
        internal bool IsPrivileged { get; }

        /// <summary>
        /// Returns the identity of the process's effective user.
        /// </summary>
        public static WindowsIdentity GetCurrent()
        {
            return new WindowsIdentity(Environment.IsPrivilegedProcess);
        }

        /// <summary>
        /// Holds no handle here: nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
