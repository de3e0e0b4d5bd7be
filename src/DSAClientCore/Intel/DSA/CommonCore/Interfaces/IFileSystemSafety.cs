/*
 * Declares the file-system operations used on the DSA directories: path checks that return a
 * PathSafetyEnum, creation or verification of the DSA directory tree from an explicit path, from
 * settings or as a fallback, read and write access checks on a directory that report the reason
 * through an out string, and delete, move and pinned-directory operations that report success as a
 * bool rather than a return value.
 */
using Intel.DSA.CommonCore.Enums;
using Microsoft.Win32.SafeHandles;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Path-safety checks and safe file operations on the DSA directories (FileSystemSafetyController).
    /// </summary>
    public interface IFileSystemSafety
    {
        PathSafetyEnum IsFileSafe(string path, bool silentMode = false);
        PathSafetyEnum IsDirectorySafe(string path, bool silentMode = false);
        bool CreateOrVerifyDsaDirectoriesAndFiles(string dsaDirectory, bool silentMode = false);
        bool CreateOrVerifyDsaDownloadsDirectory(string downloadsDirectoryBase);
        bool CreateOrVerifyDsaDirectoriesAndFiles(ISettingsRead readOnlySettings, bool silentMode = false);
        bool CreateOrVerifyFallbackDsaDirectoriesAndFiles();
        bool CreateLocalSystemDirectory(string rootDirectory, string directory);
        bool CreateAllAccessDirectory(string rootDirectory, string directory);
        bool IsValidDirectoryWriteAccess(string directory, out string error);
        bool IsValidDirectoryReadAccess(string directory, out string error);
        bool SafeFileDelete(string path);
        bool SafeFileDelete(FileInfo fi);
        bool SafeDirectoryDelete(DirectoryInfo di, bool recursive);
        bool SafeFileMove(string sourceFilePath, string destinationDirectory, string destinationFileName);
        /// <summary>
        /// Try-pattern method: the handle comes back through the out parameter and the bool says
        /// whether it was opened.
        /// </summary>
        bool TryOpenPinnedSafeDirectory(string directory, out SafeFileHandle pinnedHandle);
    }
}
