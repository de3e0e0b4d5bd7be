// Stand-in for System.Security.Principal.WindowsPrincipal off Windows (README, "Stand-ins"): the
// Administrators group is root.
namespace System.Security.Principal
{
    /// <summary>
    /// The group memberships of a <see cref="WindowsIdentity"/>.
    /// </summary>
    public class WindowsPrincipal
    {
        private readonly WindowsIdentity _identity;

        /// <summary>
        /// Creates the principal of <paramref name="ntIdentity"/>.
        /// </summary>
        public WindowsPrincipal(WindowsIdentity ntIdentity)
        {
            _identity = ntIdentity;
        }

        /// <summary>
        /// Returns whether the identity is in <paramref name="role"/>: the Administrators group
        /// holds root only.
        /// </summary>
        public bool IsInRole(WindowsBuiltInRole role)
        {
            return role == WindowsBuiltInRole.Administrator && _identity.IsPrivileged;
        }
    }
}
