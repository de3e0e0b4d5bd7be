// Stand-in for System.Security.AccessControl.FileSystemAccessRule off Windows (README, "Stand-ins").
using System.Security.Principal;

namespace System.Security.AccessControl
{
    /// <summary>
    /// An access rule of a file or directory.
    /// </summary>
    public sealed class FileSystemAccessRule : AuthorizationRule
    {
        /// <summary>
        /// Creates an explicit rule. As on Windows, an Allow rule also grants Synchronize.
        /// </summary>
        public FileSystemAccessRule(IdentityReference identity, FileSystemRights fileSystemRights, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
            : this(identity, type == AccessControlType.Allow ? fileSystemRights | FileSystemRights.Synchronize : fileSystemRights, false, inheritanceFlags, propagationFlags, type)
        {
        }

        internal FileSystemAccessRule(IdentityReference identity, FileSystemRights fileSystemRights, bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
            : base(identity, isInherited, inheritanceFlags, propagationFlags)
        {
            FileSystemRights = fileSystemRights;
            AccessControlType = type;
        }

        /// <summary>
        /// The rights the rule grants or denies.
        /// </summary>
        public FileSystemRights FileSystemRights { get; }

        /// <summary>
        /// Whether the rule allows or denies.
        /// </summary>
        public AccessControlType AccessControlType { get; }
    }
}
