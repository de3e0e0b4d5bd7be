// Stand-in (README, "Stand-ins"): where the DirectorySecurity stand-in keeps a directory's access
// rules: in the directory's extended attribute user.windows.dacl.
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.Json;

namespace System.Security.AccessControl
{
    /// <summary>
    /// The access rules of directories. A directory created with rules keeps them, as JSON
    /// (<c>[{"Sid": "S-1-5-18", "Rights": "FullControl", "Inheritance": "ContainerInherit,
    /// ObjectInherit", "Propagation": "None", "Type": "Allow", "Inherited": false}]</c>), in its
    /// extended attribute user.windows.dacl. As on Windows, a directory created with an access
    /// control list that is not protected also gets, as inherited rules kept with its own, its
    /// parent's rules that containers inherit; one created with a protected list gets only its own.
    /// A directory created without rules inherits, when read, its parent's rules that containers
    /// inherit. Where its rules let every user (Everyone, Authenticated Users, Users) create files
    /// in it, all users may write to it here too.
    /// </summary>
    internal static class DirectoryAcl
    {
        private const string AttributeName = "user.windows.dacl";
        private static readonly string[] EveryUserSids = { "S-1-1-0", "S-1-5-11", "S-1-5-32-545" };
        private const int ENODATA = 61;

        [DllImport("libc", SetLastError = true)]
        private static extern nint getxattr(string path, string name, byte[] value, nuint size);

        [DllImport("libc", SetLastError = true)]
        private static extern int setxattr(string path, string name, byte[] value, nuint size, int flags);

        /// <summary>
        /// The rules of an existing directory: its own, or those it inherits.
        /// </summary>
        internal static List<FileSystemAccessRule> Read(string path)
        {
            List<FileSystemAccessRule> own = ReadOwn(path);
            if (own != null)
            {
                return own;
            }
            return Inherited(path);
        }

        /// <summary>
        /// The rules a directory at the path inherits from its parent.
        /// </summary>
        internal static List<FileSystemAccessRule> Inherited(string path)
        {
            string parent = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(path));
            if (parent == null)
            {
                return new List<FileSystemAccessRule>();
            }
            return Read(parent)
                .Where(r => r.InheritanceFlags.HasFlag(InheritanceFlags.ContainerInherit))
                .Select(r => new FileSystemAccessRule(r.IdentityReference, r.FileSystemRights, true, r.InheritanceFlags, r.PropagationFlags, r.AccessControlType))
                .ToList();
        }

        /// <summary>
        /// Sets the directory's own rules.
        /// </summary>
        /// <exception cref="IOException">The file system keeps no extended attributes.</exception>
        internal static void Write(string path, IEnumerable<FileSystemAccessRule> rules)
        {
            byte[] value = JsonSerializer.SerializeToUtf8Bytes(rules.Select(r => new StoredRule
            {
                Sid = r.IdentityReference.Value,
                Rights = r.FileSystemRights.ToString(),
                Inheritance = r.InheritanceFlags.ToString(),
                Propagation = r.PropagationFlags.ToString(),
                Type = r.AccessControlType.ToString(),
                Inherited = r.IsInherited
            }).ToList());
            if (setxattr(path, AttributeName, value, (nuint)value.Length, 0) != 0)
            {
                throw new IOException($"Cannot set the access rules of {path}: errno {Marshal.GetLastPInvokeError()}");
            }
            if (rules.Any(r => r.AccessControlType == AccessControlType.Allow && EveryUserSids.Contains(r.IdentityReference.Value)
                && r.FileSystemRights.HasFlag(FileSystemRights.CreateFiles)))
            {
                File.SetUnixFileMode(path, File.GetUnixFileMode(path) | UnixFileMode.GroupWrite | UnixFileMode.OtherWrite);
            }
        }

        private static List<FileSystemAccessRule> ReadOwn(string path)
        {
            nint size = getxattr(path, AttributeName, null, 0);
            if (size < 0)
            {
                int error = Marshal.GetLastPInvokeError();
                return error == ENODATA ? null : throw new IOException($"Cannot read the access rules of {path}: errno {error}");
            }
            byte[] value = new byte[size];
            size = getxattr(path, AttributeName, value, (nuint)value.Length);
            if (size < 0)
            {
                throw new IOException($"Cannot read the access rules of {path}: errno {Marshal.GetLastPInvokeError()}");
            }
            return JsonSerializer.Deserialize<List<StoredRule>>(Encoding.UTF8.GetString(value, 0, (int)size))
                .Select(r => new FileSystemAccessRule(new SecurityIdentifier(r.Sid), Enum.Parse<FileSystemRights>(r.Rights), r.Inherited,
                    Enum.Parse<InheritanceFlags>(r.Inheritance), Enum.Parse<PropagationFlags>(r.Propagation), Enum.Parse<AccessControlType>(r.Type)))
                .ToList();
        }

        private sealed class StoredRule
        {
            public string Sid { get; set; }
            public string Rights { get; set; }
            public string Inheritance { get; set; }
            public string Propagation { get; set; }
            public string Type { get; set; }
            public bool Inherited { get; set; }
        }
    }
}
