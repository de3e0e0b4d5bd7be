/*
 * Starts installers and prepares zip packages for them. Each launcher builds a shell-executed
 * Process, returns its Id, and returns -1 if starting throws. StartMsi and StartExecutable ask for
 * elevation through the "runas" verb. ExtractArchive first chooses a fresh folder next to the zip
 * via GenerateArchiveExtractFolderName and then extracts into it. The Find methods search that
 * folder tree recursively and return the first hit. InstallInf turns off WOW64 file system
 * redirection around launching InfDefaultInstall.exe from the system folder, then restores it. The
 * only state the methods share is the logger.
 */
using Intel.DSA.CommonCore.Enums;
using System.Diagnostics;
using System.IO.Compression;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Exceptions;
using System.Runtime.InteropServices;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    public class InstallationHelper : LoggingBaseClass
    {
        /// <summary>
        /// Searched for before any other exe. If several setup.exe files exist in the tree, the
        /// first one returned by Directory.GetFiles is used.
        /// </summary>
        private const string DEFAULT_INSTALLER_NAME = "setup.exe";
        private const string ALL_EXES_PATTERN = "*.exe";
        private const string ALL_INFS_PATTERN = "*.inf";
        private const string ALL_MSIS_PATTERN = "*.msi";

        /// <summary>
        /// These WOW64 entry points exist only in 64-bit Windows kernel32. The InstallInf call
        /// sites wrap them in try/catch, so a failure there is logged and the install continues.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "Wow64DisableWow64FsRedirection", SetLastError = true)]
        static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [DllImport("kernel32.dll", EntryPoint = "Wow64RevertWow64FsRedirection", SetLastError = true)]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        private readonly ILogging _logging;

        public InstallationHelper(ILogging logging)
        {
            _logging = logging;
        }

        /// <summary>
        /// Starts an exe in the shell.
        /// </summary>
        /// <param name="filePath">Full path of the file to run.</param>
        /// <param name="workingDir">Starting path for the installer.</param>
        /// <param name="commandParameters">Optional parameters to pass to the exe.</param>
        /// <returns>int process ID</returns>
        public int StartExecutableInShell(string filePath, string workingDir, string commandParameters)
        {
            // The arguments are written to the log as they are, or "(none)" when they are null or
            // empty.
            _logging.TraceInformation("Starting exe in shell with parameters: " + (!string.IsNullOrEmpty(commandParameters) ? commandParameters : "(none)"), GetType(), nameof(StartExecutableInShell));
            int processId = -1;
            try
            {
                // UseShellExecute hands the start to the Windows shell, so filePath is opened the
                // way the shell opens it and no "runas" verb is set here.
                Process myProcess = new Process()
                {
                    StartInfo =
                    {
                        FileName = filePath,
                        UseShellExecute = true,
                        WorkingDirectory = workingDir,
                        Arguments = commandParameters
                    }
                };

                myProcess.Start();
                processId = myProcess.Id;
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(StartExecutableInShell));
            }

            return processId;
        }

        /// <summary>
        /// Runs msiexec with "/i" and the quoted path, followed by the caller's options. For
        /// example, C:\d\a.msi with "/qn" gives: /i "C:\d\a.msi" /qn. Null options add nothing
        /// after the trailing space. Returns msiexec's process id, or -1 if starting throws, which
        /// includes the user declining elevation.
        /// </summary>
        public int StartMsi(string filePath, string workingDir, string commandParameters)
        {
            _logging.TraceInformation("Starting msi in shell with parameters: " + (!string.IsNullOrEmpty(commandParameters) ? commandParameters : "(none)"), GetType(), nameof(StartMsi));
            int processId = -1;
            try
            {
                Process myProcess = new Process()
                {
                    StartInfo =
                    {
                        FileName = "msiexec",
                        UseShellExecute = true,
                        Verb = "runas",
                        WorkingDirectory = workingDir,
                        Arguments = $"/i \"{filePath}\" " + commandParameters
                    }
                };

                myProcess.Start();
                processId = myProcess.Id;
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(StartMsi));
            }

            return processId;
        }

        /// <summary>
        /// Launches the system's InfDefaultInstall.exe with the quoted inf path as its argument,
        /// from the inf's own folder. Returns that process's id or -1.
        /// </summary>
        public int InstallInf(string filePath)
        {
            _logging.TraceInformation("Installing inf",GetType(), nameof(InstallInf));
            // The Disable call stores the previous redirection state here, and the Revert call
            // below restores it from here.
            IntPtr oldValue = IntPtr.Zero;
            try
            {
                // With redirection on, a 32-bit process that opens the System folder path is sent
                // to the 32-bit system folder. Turning it off makes the path below reach the
                // native InfDefaultInstall.exe.
                Wow64DisableWow64FsRedirection(ref oldValue);
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(InstallInf));
            }

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "InfDefaultInstall.exe");

            // The quotes keep an inf path that contains spaces as one argument.
            int processId = StartExecutable(path,Path.GetDirectoryName(filePath),"\"" + filePath + "\"");

            try
            {
                // Restoring always runs, because StartExecutable catches its own exceptions and
                // returns -1 instead of throwing.
                Wow64RevertWow64FsRedirection(oldValue);
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(InstallInf));
            }

            return processId;
        }

        /// <summary>
        /// Returns the folder the zip was extracted into. It returns null when no folder name can
        /// be chosen or when extraction throws, and logs the cause in each case.
        /// </summary>
        public string ExtractArchive(string filePath)
        {
            string extractPath = GenerateArchiveExtractFolderName(filePath);
            if (extractPath == null)
            {
                _logging.TraceError("No valid extract path", GetType(), nameof(ExtractArchive));
                return null;
            }
            try
            {
                // The target folder was chosen because it did not exist, so the extraction does
                // not run into an existing directory from an earlier attempt.
                ZipFile.ExtractToDirectory(filePath, extractPath);
                _logging.TraceInformation("Successfully extracted files from zip archive", GetType(), nameof(ExtractArchive));
                return extractPath;
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to extract files from zip archive", ex, GetType(), nameof(ExtractArchive));
            }
            return null;
        }

        /// <summary>
        /// Looks for setup.exe first, then falls back to any exe anywhere under the folder. Returns
        /// null when neither is found. It has no try/catch, so a search exception propagates up to
        /// Install's catch.
        /// </summary>
        public string? FindExesInDirectory(string extractDirectory)
        {
            string? fileName = null;
            var foundFiles = Directory.GetFiles(extractDirectory,DEFAULT_INSTALLER_NAME,SearchOption.AllDirectories);
            if (foundFiles.Any())
            {
                fileName = foundFiles.First();
                if (foundFiles.Length > 1)
                {
                    _logging.TraceWarning("More than one setup.exe was found.", GetType(), nameof(FindExesInDirectory));
                }
            }
            else
            {
                _logging.TraceInformation("No setup.exe in extracted zip file", GetType(), nameof(FindExesInDirectory));
                foundFiles = Directory.GetFiles(extractDirectory,ALL_EXES_PATTERN,SearchOption.AllDirectories);
                if (foundFiles.Any())
                {
                    fileName = foundFiles.First();
                    if (foundFiles.Length > 1)
                    {
                        _logging.TraceWarning($"More than one .exe was found. Picked {Path.GetFileName(fileName)}", GetType(), nameof(FindExesInDirectory));
                    }
                }
            }

            return fileName;
        }

        /// <summary>
        /// Returns the first msi under the folder tree, or null. As with the exe search, exceptions
        /// from Directory.GetFiles are not caught here.
        /// </summary>
        public string? FindMsisInDirectory(string extractDirectory)
        {
            string? fileName = null;
            var foundFiles = Directory.GetFiles(extractDirectory, ALL_MSIS_PATTERN, SearchOption.AllDirectories);
            if (foundFiles.Any())
            {
                fileName = foundFiles.First();
                if (foundFiles.Length > 1)
                {
                    _logging.TraceWarning($"More than one .msi was found. Picked {Path.GetFileName(fileName)}", GetType(), nameof(FindMsisInDirectory));
                }
            }
            else
            {
                _logging.TraceInformation("No .msi in extracted zip file", GetType(), nameof(FindMsisInDirectory));
            }
            
            return fileName;
        }

        /// <summary>
        /// Finds INFs in the extraction directory, finds one that matches hardwareId
        /// </summary>
        /// <param name="extractDirectory">Directory to search for INFs</param>
        /// <param name="hardwareId">Hardware Id used to verify INF</param>
        /// <returns></returns>
        public string? FindInfInDirectory(string extractDirectory,string hardwareId)
        {
            _logging.TraceInformation("Searching .inf for "+hardwareId,GetType(), nameof(FindInfInDirectory));
            try
            {
                var foundFiles = Directory.GetFiles(extractDirectory,ALL_INFS_PATTERN,SearchOption.AllDirectories);
                // A single inf is returned without checking its hardware id. Only when there are
                // zero or several does the filter below run, and with zero it finds nothing.
                if (foundFiles.Length == 1)
                {
                    _logging.TraceInformation($"Found {Path.GetFileName(foundFiles[0])}", GetType(), nameof(FindInfInDirectory));
                    return foundFiles[0];
                }

                if (foundFiles.Length > 1)
                {
                    _logging.TraceInformation($"Found {foundFiles.Length} .inf files, checking for match by hardware ID: {hardwareId}", GetType(), nameof(FindInfInDirectory));
                }

                // Each candidate's whole text is read. Files that cannot be read count as
                // non-matching instead of ending the search.
                List<string> matchingInfFiles = foundFiles.Where(infFileName => DoesInfMatchHardwareId(infFileName, hardwareId)).ToList();

                if (matchingInfFiles.Any())
                {
                    string infFile = matchingInfFiles.First();
                    if (matchingInfFiles.Count > 1)
                    {
                        _logging.TraceWarning($"More than one .inf file found matching {hardwareId}. Picked {Path.GetFileName(infFile)}", GetType(), nameof(FindInfInDirectory));
                    }
                    else
                    {
                        _logging.TraceWarning($"Found {Path.GetFileName(infFile)} matching {hardwareId}.", GetType(), nameof(FindInfInDirectory));
                    }

                    return infFile;
                }

                // This is reached with no infs found, or with none matching. Both cases, and any
                // exception in the search, return null.
                _logging.TraceError("No .inf found for " + hardwareId, GetType(), nameof(FindInfInDirectory));
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(FindInfInDirectory));
            }

            return null;
        }

        /// <summary>
        /// Returns true if the file text contains the whole hardware id, ignoring case. Otherwise
        /// each IncludedHardwareIdPatterns regex is matched against the id, and the text is
        /// searched for the matched part, so an inf that lists only that part still matches. Read
        /// errors and a null id both make the search throw, and these end as false.
        /// </summary>
        private bool DoesInfMatchHardwareId(string infFileName, string hardwareId)
        {
            try
            {
                var infText = File.ReadAllText(infFileName);

                _logging.TraceInformation($"Checking {Path.GetFileName(infFileName)} for {hardwareId}",GetType(), nameof(DoesInfMatchHardwareId));

                if (infText.IndexOf(hardwareId, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return true;
                }

                foreach (var pattern in CrossSolutionCommon.IncludedHardwareIdPatterns)
                {
                    var match = pattern.Match(hardwareId);
                    if (match.Success)
                    {
                        _logging.TraceInformation($"Checking {Path.GetFileName(infFileName)} for {match}", GetType(), nameof(DoesInfMatchHardwareId));
                        if (infText.IndexOf(match.Value, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(DoesInfMatchHardwareId));
            }

            return false;
        }

        /// <summary>
        /// For C:\dl\pkg.zip the first choice is C:\dl\pkg. If that folder exists or is not Safe,
        /// it tries C:\dl\pkg_1 up to C:\dl\pkg_100 and returns the first one that is Safe and
        /// absent. If none qualifies, or anything throws, it returns null.
        /// </summary>
        private string? GenerateArchiveExtractFolderName(string filePath)
        {
            try
            {
                // Path.GetDirectoryName returns null when the full path is a root. The safety
                // check on the parent is skipped in that case.
                string parentFolder = Path.GetDirectoryName(Path.GetFullPath(filePath));
                // A fresh controller is used here, independent of any FileSystemSafety instance
                // set on Install.
                FileSystemSafetyController fileSystemSafety = new FileSystemSafetyController(new FileSystemController());

                if (parentFolder == null)
                {
                    _logging.TraceError("Parent directory is root or null", GetType(), nameof(GenerateArchiveExtractFolderName));
                    return null;
                }
                PathSafetyEnum parentSafe = fileSystemSafety.IsDirectorySafe(parentFolder);
                 if (parentSafe != PathSafetyEnum.Safe)
                {
                    _logging.TraceError($"Parent directory is not safe {parentSafe}", GetType(), nameof(GenerateArchiveExtractFolderName));
                    return null;
                }

                string extractDirectory = Path.Combine(parentFolder, Path.GetFileNameWithoutExtension(filePath));
                PathSafetyEnum primaryExtractSafe = fileSystemSafety.IsDirectorySafe(extractDirectory);
                bool isPrimaryExtractSafe = primaryExtractSafe == PathSafetyEnum.Safe;
                if (!isPrimaryExtractSafe)
                {
                    _logging.TraceWarning($"Extract path is not safe {primaryExtractSafe}, will retry with modified path", GetType(), nameof(GenerateArchiveExtractFolderName));
                }
                bool primaryDirectoryExists = Directory.Exists(extractDirectory);
                 if (primaryDirectoryExists)
                {
                    _logging.TraceWarning("Extract path already exists, will retry with modified path", GetType(), nameof(GenerateArchiveExtractFolderName));
                }

                if (isPrimaryExtractSafe && !primaryDirectoryExists)
                {
                    return extractDirectory;
                }

                // These are nullable so the final error log can report the last tried folder's
                // result, or null if the loop never ran.
                PathSafetyEnum? isSafe = null;
                bool? doesExist = null;
                for (int i = 1; i <= 100; i++)
                {
                    string proposedDirectory = $"{extractDirectory}_{i}";
                    isSafe = fileSystemSafety.IsDirectorySafe(proposedDirectory);
                    doesExist = Directory.Exists(proposedDirectory);
                     if (isSafe.Value == PathSafetyEnum.Safe && doesExist.Value == false)
                    {
                        _logging.TraceInformation($"Modified path created selected. Attempt {i}", GetType(), nameof(GenerateArchiveExtractFolderName));
                        return proposedDirectory;
                    }
                }

                _logging.TraceError($"No modified path available for use, last safety check: {isSafe}, path exists: {doesExist}", GetType(), nameof(GenerateArchiveExtractFolderName));
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(GenerateArchiveExtractFolderName));
            }

            return null;
        }
        
        /// <summary>
        /// Used only by InstallInf. It asks for elevation through "runas", requests a hidden
        /// window, and returns the process id or -1.
        /// </summary>
        private int StartExecutable(string filePath, string workingDir, string commandParameters)
        {
            _logging.TraceInformation("Starting exe with parameters: " + commandParameters, GetType(), nameof(StartExecutable));
            int processId = -1;
            try
            {
                Process myProcess = new Process()
                {
                    StartInfo =
                    {
                        FileName = filePath,
                        UseShellExecute = true,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Verb = "runas",
                        WorkingDirectory = workingDir,
                        Arguments = commandParameters,
                    }
                };

                myProcess.Start();
                processId = myProcess.Id;
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(StartExecutable));
            }

            return processId;
        }
    }
}
