namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// The file-system queries and operations that the path-safety checks rest on.
    /// </summary>
    public interface IFileSystem
    {
        bool DirectoryExists(string path);
        bool FileExists(string path);
        bool IsFileReparsePoint(string path);
        bool FileHasHardLinks(string path);
        bool IsDirectoryReparsePoint(string path);
        bool DirectoryHasValidHandle(string path);
        string GetCommonApplicationDataFolder();
        bool IsDirectoryAbsolutePath(string path);
        bool IsDirectoryUnc(string path);
        bool NetworkShareHasWriteAccess(string path, out string error);
        bool HasWriteAccess(string path, out string error);
        bool HasReadAccess(string path, out string error);
        void FileDelete(string path);
        void FileDelete(FileInfo fileInfo);
        void DirectoryDelete(DirectoryInfo directoryInfo, bool recursive);
    }
}
