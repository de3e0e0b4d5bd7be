/*
 * Answers questions about files and directories for the path-safety checks: whether a path exists,
 * is a reparse point, has extra hard links, opens to a valid handle, is absolute or UNC, and can
 * be read or written. Link counts and directory handles come from one shared Kernel32Controller.
 * Access is tested by really touching the path through TryAccess, which turns a refusal into false
 * plus a message. The delete methods return false when there is nothing to delete.
 */
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Interop;
using Microsoft.Win32.SafeHandles;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// The file system as the path-safety checks see it.
    /// </summary>
    public class FileSystemController : IFileSystem
    {
        private readonly Kernel32Controller _kernel32 = new Kernel32Controller();

        /// <inheritdoc />
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <inheritdoc />
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <inheritdoc />
        public bool IsFileReparsePoint(string path)
        {
            return new FileInfo(path).Attributes.HasFlag(FileAttributes.ReparsePoint);
        }

        /// <inheritdoc />
        public bool FileHasHardLinks(string path)
        {
            // A file with only its own name has a link count of 1, so 2 or more means another hard
            // link to it exists.
            return _kernel32.GetFileLinkCount(path) > 1;
        }

        /// <inheritdoc />
        public bool IsDirectoryReparsePoint(string path)
        {
            return new DirectoryInfo(path).Attributes.HasFlag(FileAttributes.ReparsePoint);
        }

        /// <inheritdoc />
        public bool DirectoryHasValidHandle(string path)
        {
            // The SafeFileHandle owns the raw handle, so leaving the using block closes it; only
            // its validity is reported.
            using (SafeFileHandle handle = new SafeFileHandle(_kernel32.GetReparseSafeDirectoryHandle(path), true))
            {
                return !handle.IsInvalid;
            }
        }

        /// <inheritdoc />
        public string GetCommonApplicationDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        /// <inheritdoc />
        public bool IsDirectoryAbsolutePath(string path)
        {
            // "C:\data" counts as absolute, but the drive-relative "C:data" and the rooted "\data"
            // do not.
            return Path.IsPathFullyQualified(path);
        }

        /// <inheritdoc />
        public bool IsDirectoryUnc(string path)
        {
            // "\\server\share" parses to a UNC file URI, while "C:\data" parses to a file URI that
            // is not UNC, so it gives false.
            return Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && uri.IsUnc;
        }

        /// <inheritdoc />
        public bool NetworkShareHasWriteAccess(string path, out string error)
        {
            // A share's permissions can't be read from here, so a directory is created and removed.
            string probe = Path.Combine(path, Path.GetRandomFileName());
            return TryAccess(() =>
            {
                Directory.CreateDirectory(probe);
                Directory.Delete(probe);
            }, out error);
        }

        /// <inheritdoc />
        public bool HasWriteAccess(string path, out string error)
        {
            // The random name avoids clashing with an existing file, and CreateNew fails rather
            // than overwrite one, which TryAccess reports as false.
            string probe = Path.Combine(path, Path.GetRandomFileName());
            return TryAccess(() =>
            {
                // DeleteOnClose removes the probe file once the stream is disposed, so nothing is
                // left behind.
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                {
                }
            }, out error);
        }

        /// <inheritdoc />
        public bool HasReadAccess(string path, out string error)
        {
            // Any() starts the enumeration so that reading is actually attempted; an empty
            // directory that can be read still gives true.
            return TryAccess(() => Directory.EnumerateFileSystemEntries(path).Any(), out error);
        }

        /// <inheritdoc />
        public bool FileDelete(string path)
        {
            return FileDelete(new FileInfo(path));
        }

        /// <inheritdoc />
        public bool FileDelete(FileInfo fileInfo)
        {
            if (!fileInfo.Exists)
            {
                return false;
            }
            fileInfo.Delete();
            return true;
        }

        /// <inheritdoc />
        public bool DirectoryDelete(DirectoryInfo directoryInfo, bool recursive)
        {
            if (!directoryInfo.Exists)
            {
                return false;
            }
            directoryInfo.Delete(recursive);
            return true;
        }

        /// <summary>
        /// Runs <paramref name="access"/>; false with the reason in <paramref name="error"/> when
        /// it is refused.
        /// </summary>
        private static bool TryAccess(Action access, out string error)
        {
            try
            {
                access();
                error = null;
                return true;
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                error = e.Message;
                return false;
            }
        }
    }
}
