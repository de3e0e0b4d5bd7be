// Stand-in for System.IO.FileSystemAclExtensions off Windows (README, "Stand-ins"): directories'
// access rules, kept with the directories (DirectoryAcl).
using System.Security.AccessControl;

namespace System.IO
{
    /// <summary>
    /// Reads the access rules of a directory and creates a directory with access rules.
    /// </summary>
    public static class FileSystemAclExtensions
    {
        /// <summary>
        /// Returns the access rules the directory has.
        /// </summary>
        /// <exception cref="DirectoryNotFoundException">The directory does not exist.</exception>
        public static DirectorySecurity GetAccessControl(this DirectoryInfo directoryInfo)
        {
            ArgumentNullException.ThrowIfNull(directoryInfo);
            if (!Directory.Exists(directoryInfo.FullName))
            {
                throw new DirectoryNotFoundException($"Could not find a part of the path '{directoryInfo.FullName}'.");
            }
            return new DirectorySecurity(DirectoryAcl.Read(directoryInfo.FullName));
        }

        /// <summary>
        /// Creates the directory with the rules of <paramref name="directorySecurity"/> and, unless
        /// they are protected, those it inherits from its parent; nothing is done when it already
        /// exists.
        /// </summary>
        public static void Create(this DirectoryInfo directoryInfo, DirectorySecurity directorySecurity)
        {
            ArgumentNullException.ThrowIfNull(directoryInfo);
            ArgumentNullException.ThrowIfNull(directorySecurity);
            if (Directory.Exists(directoryInfo.FullName))
            {
                return;
            }
            Directory.CreateDirectory(directoryInfo.FullName);
            DirectoryAcl.Write(directoryInfo.FullName, directorySecurity.AreAccessRulesProtected ? directorySecurity.Rules
                : directorySecurity.Rules.Concat(DirectoryAcl.Inherited(directoryInfo.FullName)).ToList());
        }
    }
}
