namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// The file-system queries and operations that the path-safety checks rest on.
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        /// True when a directory is at the path.
        /// </summary>
        bool DirectoryExists(string path);

        /// <summary>
        /// True when a file is at the path.
        /// </summary>
        bool FileExists(string path);

        /// <summary>
        /// True when the file is a reparse point (a symbolic link, for one).
        /// </summary>
        bool IsFileReparsePoint(string path);

        /// <summary>
        /// True when the file has more than one name.
        /// </summary>
        bool FileHasHardLinks(string path);

        /// <summary>
        /// True when the directory is a reparse point (a junction or symbolic link, for one).
        /// </summary>
        bool IsDirectoryReparsePoint(string path);

        /// <summary>
        /// True when the directory itself can be opened.
        /// </summary>
        bool DirectoryHasValidHandle(string path);

        /// <summary>
        /// The folder for all users' application data (ProgramData).
        /// </summary>
        string GetCommonApplicationDataFolder();

        /// <summary>
        /// True when the path is fully qualified, not relative to a current drive or directory.
        /// </summary>
        bool IsDirectoryAbsolutePath(string path);

        /// <summary>
        /// True when the path is on a network share (\\server\share).
        /// </summary>
        bool IsDirectoryUnc(string path);

        /// <summary>
        /// True when a directory can be created in the share's directory; otherwise
        /// <paramref name="error"/> tells why.
        /// </summary>
        bool NetworkShareHasWriteAccess(string path, out string error);

        /// <summary>
        /// True when the process can write in the directory; otherwise
        /// <paramref name="error"/> tells why.
        /// </summary>
        bool HasWriteAccess(string path, out string error);

        /// <summary>
        /// True when the process can list the directory; otherwise
        /// <paramref name="error"/> tells why.
        /// </summary>
        bool HasReadAccess(string path, out string error);

        /// <summary>
        /// Deletes the file; false when there is none.
        /// </summary>
        bool FileDelete(string path);

        /// <inheritdoc cref="FileDelete(string)"/>
        bool FileDelete(FileInfo fileInfo);

        /// <summary>
        /// Deletes the directory, with its contents when <paramref name="recursive"/> is set; false
        /// when there is none.
        /// </summary>
        bool DirectoryDelete(DirectoryInfo directoryInfo, bool recursive);
    }
}
