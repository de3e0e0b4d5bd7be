// Stand-in for System.Security.AccessControl.FileSecurity off Windows (README, "Stand-ins"): a
// file's owner, from its owning user: root, which the services run as, is LocalSystem.
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace System.Security.AccessControl
{
    /// <summary>
    /// The security descriptor of a file, as read when it is made.
    /// </summary>
    public sealed class FileSecurity
    {
        private const int AT_FDCWD = -100;
        private const uint STATX_UID = 0x8;
        private const int STATX_UID_OFFSET = 20;

        private readonly SecurityIdentifier _owner;

        [DllImport("libc", SetLastError = true)]
        private static extern int statx(int dirfd, string pathname, int flags, uint mask, byte[] statxbuf);

        /// <summary>
        /// Reads the descriptor of <paramref name="fileName"/>; only the owner is kept here.
        /// </summary>
        /// <exception cref="FileNotFoundException">The file does not exist.</exception>
        public FileSecurity(string fileName, AccessControlSections includeSections)
        {
            var buffer = new byte[256];
            if (statx(AT_FDCWD, fileName, 0, STATX_UID, buffer) != 0)
            {
                throw new FileNotFoundException($"Could not find file '{fileName}' (error {Marshal.GetLastPInvokeError()}).", fileName);
            }
            uint uid = BitConverter.ToUInt32(buffer, STATX_UID_OFFSET);
            // Root is LocalSystem; other users get the SIDs Unix users are known by (S-1-22-1-uid).
            _owner = new SecurityIdentifier(uid == 0 ? "S-1-5-18" : $"S-1-22-1-{uid}");
        }

        /// <summary>
        /// The owner, as a SID.
        /// </summary>
        /// <exception cref="ArgumentException"><paramref name="targetType"/> is not SecurityIdentifier.</exception>
        public IdentityReference GetOwner(Type targetType)
        {
            if (targetType != typeof(SecurityIdentifier))
            {
                throw new ArgumentException("Only SecurityIdentifier is supported here.", nameof(targetType));
            }
            return _owner;
        }
    }
}
