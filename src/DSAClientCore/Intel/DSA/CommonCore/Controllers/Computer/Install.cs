/*
 * Checks a downloaded file and then starts its installer, returning the installer's process id or
 * -1. StartInstallInternal reads the download directory from settings. ProcessInstallDetail then
 * runs its checks in a fixed order: path safety, file size, and finally hash. Each failed check
 * logs an error, records a telemetry exception and stops with -1. A file that passes every check
 * goes to the _installFile delegate. By default that delegate is InstallFile, which chooses a
 * launcher from the file extension and, for a zip, from what the extracted archive contains.
 */
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.WcfModels;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Controller for install
    /// </summary>
    public class Install : LoggingBaseClass
    {
        private readonly ILogging _logging;
        private readonly ITelemetry _telemetry;
        /// <summary>
        /// Arguments are the install detail, the download directory, the extension with its leading
        /// dot, and the update id. It returns a process id. The constructor sets this to
        /// InstallFile, and SetInstallFile can replace it, so a replacement takes over only the
        /// launch step while the safety, size and hash checks still run first.
        /// </summary>
        private Func<InstallDetail,string,string,int,int> _installFile;
        /// <summary>
        /// The constructor fills this with a FileSystemSafetyController. The setter lets callers
        /// replace it before Start is called. Only ProcessInstallDetail reads it. The extraction
        /// folder check in InstallationHelper creates its own controller and does not use this one.
        /// </summary>
        public IFileSystemSafety FileSystemSafety { get; set; }

        /// <summary>
        /// Sets the function that is called to install a file once it has been verified
        /// </summary>
        /// <param name="installFile"></param>
        public void SetInstallFile(Func<InstallDetail, string, string, int, int> installFile)
        {
            _installFile = installFile;
        }

        /// <summary>
        /// Initializes a new instance of the Install class.
        /// </summary>
        /// <param name="logging">Logging interface</param>
        /// <param name="telemetry">Telemetry interface for recording errors.</param>
        public Install(ILogging logging, ITelemetry telemetry)
        {
            FileSystemSafety = new FileSystemSafetyController(new FileSystemController());
            _logging = logging;
            _telemetry = telemetry;
            // Without this default, ProcessInstallDetail would call a null delegate. The resulting
            // exception would be caught there and reported as an install start failure.
            _installFile = InstallFile;
        }

        /// <summary>
        /// Starts the installation of a file
        /// </summary>
        /// <param name="updateId">The database record Id.</param>
        /// <param name="installDetail">An InstallDetail object holding file and installation details</param>
        /// <returns>Process.id int value</returns>
        public int Start(int updateId, InstallDetail installDetail)
        {
            return StartInstallInternal(updateId, installDetail);
        }

        /// <summary>
        /// Starts an installer and returns the PID of the installer
        /// Internal for testing
        /// </summary>
        /// <param name="updateId">The UpdateRecordId from the database record.</param>
        /// <param name="installDetail"> Object holding file and installation details</param>
        /// <returns>Process.id int value</returns>
        internal int StartInstallInternal(int updateId, InstallDetail installDetail)
        {
            _logging.TraceInformation($"Starting install for {updateId}", GetType(), nameof(StartInstallInternal));
            // -1 is returned both when installDetail is null and when no download directory is
            // configured. Either case is only logged here, with no telemetry record.
            int processId = -1;
            if (installDetail != null)
            {
                // A new settings reader is created on each call, so the directory comes from the
                // settings as they stand at that moment.
                ISettingsRead settingsRead = new SettingsReadController();
                string downloadDirectory = settingsRead.GetDownloadsDirectory();
                if (!string.IsNullOrWhiteSpace(downloadDirectory))
                {
                    processId = ProcessInstallDetail(updateId, installDetail, downloadDirectory);
                }
                else
                {
                    _logging.TraceError("Invalid download directory", GetType(), nameof(StartInstallInternal));
                }
            }
            else
            {
                _logging.TraceError($"Failed to get install detail for {updateId}", GetType(), nameof(StartInstallInternal));
            }

            return processId;
        }

        /// <summary>
        /// Returns -1 unless every check passes and the delegate returns a process id. The delegate
        /// itself can also return -1 without throwing, for example when a zip cannot be extracted.
        /// In that case no telemetry is recorded here.
        /// </summary>
        internal int ProcessInstallDetail(int updateId, InstallDetail installDetail, string downloadDirectory)
        {
            int processId = -1;
            // The file is always looked up inside the configured download directory, using the
            // name carried in the install detail.
            string fileName = Path.Combine(downloadDirectory, installDetail.FileName);
            PathSafetyEnum isSafe = FileSystemSafety.IsFileSafe(fileName, false);
            if (isSafe == PathSafetyEnum.SafeFile)
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // The size is compared before the hash, so a file with the wrong length is
                // rejected without reading it all to hash it.
                if (fileInfo.Length == installDetail.FileSize)
                {
                    string hash;
                    try
                    {
                        // This has its own try block so that a hash failure is reported as
                        // HashCalculationFailedException and returns at once, separate from a
                        // wrong-hash result.
                        hash = SecurityController.CalculateDownloadCenterFileHash(fileName);
                    }
                    catch (Exception ex)
                    {
                        _logging.TraceError($"Unable to calculate hash for record {updateId}", ex, GetType(), nameof(ProcessInstallDetail));
                        _telemetry.RecordException(new Models.Telemetry.HashCalculationFailedException(updateId.ToString()), GetType(), installDetail.FromIntegrationBridge, nameof(ProcessInstallDetail));
                        TraceMethodEnd(processId, nameof(ProcessInstallDetail));
                        return processId;
                    }
                    // The comparison ignores case, so upper- and lower-case hex forms of the same
                    // hash both pass.
                    if (hash.Equals(installDetail.FileHash, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // Exceptions thrown by the delegate are caught below, such as
                            // InstallFile's "No files found to install" or an unknown extension.
                            // processId then stays -1 and InstallStartFailedException is recorded.
                            processId = _installFile(installDetail,downloadDirectory,fileInfo.Extension,updateId);
                        }
                        catch (Exception ex)
                        {
                            _logging.TraceError($"Failed to start installer for {updateId}", ex, GetType(), nameof(ProcessInstallDetail));
                            _telemetry.RecordException(new Models.Telemetry.InstallStartFailedException(updateId.ToString()), GetType(), installDetail.FromIntegrationBridge, nameof(ProcessInstallDetail));
                        }
                    }
                    else
                    {
                        _logging.TraceError($"Wrong file hash for {updateId}", GetType(), nameof(ProcessInstallDetail));
                        _telemetry.RecordException(new Models.Telemetry.HashIncorrectException(updateId.ToString()), GetType(), installDetail.FromIntegrationBridge, nameof(ProcessInstallDetail));
                    }
                }
                else
                {
                    _logging.TraceError($"Wrong file size for {updateId}", GetType(), nameof(ProcessInstallDetail));
                    _telemetry.RecordException(new Models.Telemetry.FileSizeIncorrectException(updateId.ToString()), GetType(), installDetail.FromIntegrationBridge, nameof(ProcessInstallDetail));
                }
            }
            else
            {
                _logging.TraceError($"Unsafe file for {updateId}, {isSafe}", GetType(), nameof(ProcessInstallDetail));
                // Unlike the other failure records, this one carries no update id. The id and the
                // safety result appear only in the log line above.
                _telemetry.RecordException(new Models.Telemetry.UnsafeFileException(), GetType(), installDetail.FromIntegrationBridge, nameof(ProcessInstallDetail));
            }

            return processId;
        }

        /// <summary>
        /// Default install delegate. The extension comes from FileInfo.Extension, so it includes
        /// the dot, for example ".zip". Because it is upper-cased, ".Zip", ".ZIP" and ".zip" all
        /// reach the same case.
        /// </summary>
        private int InstallFile(InstallDetail installDetail,string directory,string extension,int updateId)
        {
            _logging.TraceInformation($"Processing file with extension: {extension} for {updateId}", GetType(), nameof(InstallFile));
            InstallationHelper installHelper = new InstallationHelper(_logging);
            int processId;
            string fullFileName = Path.Combine(directory,installDetail.FileName);
            switch (extension.ToUpperInvariant())
            {
                case ".ZIP":
                    // A null result means no usable extract folder or a failed extraction.
                    // Returning -1 here, instead of throwing, means the caller records no
                    // start-failure telemetry.
                    string extractedFilesDirectory = installHelper.ExtractArchive(fullFileName);
                    if (extractedFilesDirectory == null)
                    {
                        return -1;
                    }
                    // Order of preference inside an archive: first any exe (setup.exe before
                    // others), then any msi, then an inf matching the detail's first hardware id.
                    string exeFileName = installHelper.FindExesInDirectory(extractedFilesDirectory);
                    if (!String.IsNullOrWhiteSpace(exeFileName))
                    {
                        // The working directory is the folder holding the chosen exe, which may be
                        // a subfolder of the extraction folder.
                        processId = installHelper.StartExecutableInShell(exeFileName, Path.GetDirectoryName(exeFileName),
                            installDetail.InstallOptions);
                    }
                    else
                    {
                        string msiFileName = installHelper.FindMsisInDirectory(extractedFilesDirectory);
                        if (!String.IsNullOrWhiteSpace(msiFileName))
                        {
                            processId = installHelper.StartMsi(msiFileName, Path.GetDirectoryName(msiFileName), installDetail.InstallOptions);
                        }
                        else
                        {
                            string infFileName = installHelper.FindInfInDirectory(extractedFilesDirectory,installDetail.FirstHardwareId);
                            if (!String.IsNullOrWhiteSpace(infFileName))
                            {
                                processId = installHelper.InstallInf(infFileName);
                            }
                            else
                            {
                                // This exception is caught by ProcessInstallDetail, which logs it
                                // and records InstallStartFailedException.
                                throw new Exception("No files found to install");
                            }
                        }
                    }
                    break;
                case ".EXE":
                    // A bare exe or msi runs from the download directory, with the install options
                    // as its arguments.
                    processId = installHelper.StartExecutableInShell(fullFileName, directory,
                        installDetail.InstallOptions);
                    break;
                case ".MSI":
                    processId = installHelper.StartMsi(fullFileName, directory, installDetail.InstallOptions);
                    break;
                default:
                    // Any extension other than .zip, .exe or .msi ends here, and the caller turns
                    // it into a -1 result.
                    throw new Exception($"File type {extension} is unknown.");
            }

            return processId;
        }
    }
}
