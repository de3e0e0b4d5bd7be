/*
 * Runs the update service's self-update. It reads the latest client version from cached
 * configuration data and compares it with the running version. It then gets an installer, reusing
 * a cached file only when its hash matches the server's and its owner is LocalSystem or
 * Administrators, and otherwise downloading a fresh copy, and checks the installer's version.
 * Finally it stops the service, kills the tray process and launches the installer. SelfUpdateAsync
 * and SelfUpdateViaPoll are the two entry points and share the static _isUpdating flag under
 * _selfUpdateLock, so only one attempt runs per process and every exit path clears the flag.
 * RestartLogging separately points both loggers at the service log directory.
 */
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Network;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Controllers.SelfUpdate;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using DSAUpdateService.Service;
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using DSAUpdateService;

namespace DSAUpdateCommunicationService
{
    /// <summary>
    /// This class handles communication with the service.
    /// NOTE: This class must use relative types only for use with WCF.
    /// </summary>
    public class Update : LoggingBaseClass, IUpdate, ISettingsSupport
    {
		/// <summary>
		/// Ten minutes in milliseconds (600000 / 1000 / 60 = 10): how long SelfUpdateInternal waits
		/// after launching the installer before it treats the install as failed and restarts the
		/// service.
		/// </summary>
		private const int SELF_UPDATE_INSTALL_TIMEOUT = 600000;

        // Serialize self-update attempts whilst async task is running self-update
        private static readonly object _selfUpdateLock = new object();
        /// <summary>
        /// Static, so it is shared by every Update instance in the process; the entry point that
        /// starts first sets it under the lock, and it is cleared under the lock on every exit
        /// path, including the finally in SelfUpdateInternal.
        /// </summary>
        private static bool _isUpdating = false;

        /// <summary>
        /// Invokes DSAService to perform a self-update.
        /// </summary>
        /// <returns>Returns right away if server responds as up to date</returns>
        /// <remarks>
        /// Does nothing is already up-to-date.
        /// Downloads latest installer or uses existing if hash matches.
        /// Launches new installer (detached original process).
        /// Task.Delays for 10Mins to give the downloaded installer a chance to kill the current process.
        /// Starts DSAService if it did not get killed after 10mins.
        /// </remarks>
        public async Task<SelfUpdateResult> SelfUpdateAsync(InstallationTelemetryDetails telemetryDetails)
		{
			TraceMethodStart(string.Empty, nameof(SelfUpdateAsync));

            // The test and the set happen inside one lock so two concurrent callers cannot both
            // see false; the second caller gets Success without doing any work because an attempt
            // is already under way.
            lock (_selfUpdateLock)
            {
                if (_isUpdating)
                {
                    Global.Logging.TraceInformation("A self-update is already in progress. Returning success", GetType(), nameof(SelfUpdateAsync));
                    TraceMethodEnd(SelfUpdateResult.Success, nameof(SelfUpdateAsync));
                    return SelfUpdateResult.Success;
                }

                _isUpdating = true;
            }

            // Holds Production only if GetSourceEnvironment throws, and in that case
            // latestDsaVersion stays null and the method returns before the value is used.
            SourceEnvironment installerEnv = SourceEnvironment.Production;

            // Check DSA userdata for Configuration Data to get latest DSA client version
            System.Version latestDsaVersion = null;
            ISettingsRead settings = new SettingsReadController();

            try
            {
                installerEnv = settings.GetSourceEnvironment();

                var localizationController = new LocalizationController();
                var userLanguage = localizationController.GetUserLanguageFromLanguageSetting(settings.GetLanguageSetting(),
                    settings.GetSystemDefaultLanguage());

                // The URI depends on both the source environment and the resolved user language,
                // so the cache lookup below is keyed on both.
                var dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(), userLanguage);

                var downloadCache = new DownloadCacheController();
                // A null result skips the version read, leaves latestDsaVersion null and ends the
                // method with FailedToGetServerVersion.
                var data = downloadCache.GetBytes(dataUri);

                if (data != null)
                {
                    // The cached bytes are wrapped in a MemoryStream so the archive can be handed
                    // to ZipController straight from memory.
                    var dataStream = new MemoryStream(data.Content);

                    var configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);
                    latestDsaVersion = await configurationDataSource.GetCurrentDsaClientVersion();
                }
            }
            catch (Exception ex)
            {
                // Failures in settings, language, cache or archive reads are logged and sent to
                // telemetry but not rethrown; the null check below turns them into a result code.
                CrossSolutionCommon.SafeLogError("Failed to get latest DSA version", ex, GetType(), nameof(SelfUpdateAsync));
                Global.Telemetry.RecordException(new NoVersionFromConfigurationDataException(ex.Message), GetType(), false, nameof(SelfUpdateAsync));
            }

            // Every early return clears the flag; a return that left it set would make all later
            // calls report Success without updating.
            if (latestDsaVersion == null)
            {
                TraceMethodEnd(SelfUpdateResult.FailedToGetServerVersion, nameof(SelfUpdateAsync));

                lock (_selfUpdateLock)
                {
                    _isUpdating = false;
                }

                return SelfUpdateResult.FailedToGetServerVersion;
            }

            bool isUpToDate;
            // If IsUpToDate throws, the flag is cleared before rethrowing so a later attempt is
            // not blocked.
            try
            {
                isUpToDate = SelfUpdateController.IsUpToDate(latestDsaVersion, Common.DsaVersion, settings);
            }
            catch
            {
                lock (_selfUpdateLock)
                {
                    _isUpdating = false;
                }
                throw;
            }

            // Check if current DSA up-to-date
            if (!isUpToDate)
            {
            	CrossSolutionCommon.SafeLogInfo($"IDSA is out-of-date. Current version: {Common.DsaVersion}, Latest version: {latestDsaVersion}", GetType(), nameof(SelfUpdateAsync));

                SelfUpdateResult downloadResult;
                string downloadFilepath;
                // Same rule as above: an exception from the download step clears the flag before
                // it propagates.
                try
                {
                    (downloadResult, downloadFilepath) = await DownloadInstallerIfNeeded(installerEnv, latestDsaVersion);
                }
                catch
                {
                    lock (_selfUpdateLock)
                    {
                        _isUpdating = false;
                    }
                    throw;
                }
                // DownloadInstallerIfNeeded already clears the flag on its failure paths; clearing
                // it again here has no further effect.
                if (downloadResult != SelfUpdateResult.Success)
                {
                    lock (_selfUpdateLock)
                    {
                        _isUpdating = false;
                    }
                    return downloadResult;
                }

                // Asynchronously self-update and return once installer has been launched successfully
                Task.Run(async () =>
                {
                    // Allow self-update task to trigger the installer before we start it
                    // this was due to a race observed between the cts being cancelled and
                    // and the job being rescheduled
                    await Task.Delay(250);

                    // DSA Service will be killed in this operation
                    try
                    {
                        // Exceptions are swallowed inside this background task;
                        // SelfUpdateInternal's finally clears _isUpdating when it ends, so the
                        // flag stays set while the installer is pending, up to ten minutes.
                        await SelfUpdateInternal(downloadFilepath, latestDsaVersion, telemetryDetails);
                    }
                    catch { }
                });

                // Success here means the installer launch has been scheduled, not that
                // installation has finished.
                TraceMethodEnd(SelfUpdateResult.Success, nameof(SelfUpdateAsync));
                return SelfUpdateResult.Success;
            }

            // The version is current: the flag is cleared and nothing is downloaded or stopped.
            TraceMethodEnd(SelfUpdateResult.NoUpdateNeeded, nameof(SelfUpdateAsync));

            lock (_selfUpdateLock)
            {
                _isUpdating = false;
            }

            return SelfUpdateResult.NoUpdateNeeded;
        }

    	/// <summary>
    	/// The caller supplies the environment and version, so no configuration lookup or
    	/// up-to-date check happens here. Unlike SelfUpdateAsync this awaits SelfUpdateInternal,
    	/// which after a successful launch returns only once the ten-minute delay has passed.
    	/// </summary>
    	public async Task<SelfUpdateResult> SelfUpdateViaPoll(SourceEnvironment installerEnv, Version latestDsaVersion)
    	{
            // Same guard as SelfUpdateAsync, so the two entry points also exclude each other.
            lock (_selfUpdateLock)
            {
                if (_isUpdating)
                {
                    Global.Logging.TraceInformation("A self-update is already in progress. Returning success", GetType(), nameof(SelfUpdateViaPoll));
                    return SelfUpdateResult.Success;
                }

                _isUpdating = true;
            }

    		// If reading settings fails, the failure is only logged and the details keep their
    		// defaults, so the update still goes ahead. CommandLineArgs is not set here, so
    		// Install passes only its base arguments.
    		var telemetryDetails = new InstallationTelemetryDetails();

    		try
    		{
    		    ISettingsRead settings = new SettingsReadController();
    			telemetryDetails.SourceEnvironment = settings.GetSourceEnvironment();
    			telemetryDetails.RequestInitiator = TelemetryRequestInitiator.UpdateService;
    		}
    		catch (Exception ex)
    		{
				CrossSolutionCommon.SafeLogError("Failed to acquire telemetry details", ex, GetType(), nameof(SelfUpdateViaPoll));
    		}

            SelfUpdateResult downloadResult;
            string downloadFilepath;
            try
            {
                (downloadResult, downloadFilepath) = await DownloadInstallerIfNeeded(installerEnv, latestDsaVersion);
            }
            catch
            {
                lock (_selfUpdateLock)
                {
                    _isUpdating = false;
                }
                throw;
            }
            if (downloadResult != SelfUpdateResult.Success)
            {
                lock (_selfUpdateLock)
                {
                    _isUpdating = false;
                }
                return downloadResult;
            }

            // SelfUpdateInternal clears the flag in its finally, so no reset is needed after this
            // call.
            return await SelfUpdateInternal(downloadFilepath, latestDsaVersion, telemetryDetails);
        }

        // Returns downloaded installer filepath
        private async Task<(SelfUpdateResult, string)> DownloadInstallerIfNeeded(SourceEnvironment installerEnv, Version latestDsaVersion)
        {
            // Check for existing installer in update service cache
            FileInfo[] installers = Array.Empty<FileInfo>();
            // If listing cached installers fails, the empty array stays in place and the method
            // goes straight to a fresh download.
            try
            {
                installers = SelfUpdateController.GetUpdateServiceInstallerFiles();
            }
            catch { }

            // Download installer if needed.
            var downloadUri = SelfUpdateController.GetInstallerUri(installerEnv, Common.DsaVersion);
            // Stays null unless a cached file passes both the hash and the owner checks; null is
            // what triggers the download below.
            string downloadFilepath = null;

            // Check if we currently have DSA installer already downloaded
            if (installers.Length > 0)
            {
                // Any failure getting the server hash abandons reuse and falls through to a fresh
                // download.
                try
                {
                    // Get hash from server
                    var currentServerHash = await new DownloadController(Global.Logging, Global.NetworkLogging).GetDsaHashViaHead(downloadUri);

                    // Check if we have that file
                    foreach (var installerFileInfo in installers)
                    {
                        var currentHash = string.Empty;

                        // A cached file whose hash cannot be computed is skipped, not treated as a
                        // mismatch that stops the loop.
                        try
                        {
                            currentHash =
                                SecurityController.CalculateDsaHash(installerFileInfo.FullName);
                        }
                        catch { continue; }
                        
                        // If so, no need to re-download, use it instead
                        if (currentHash == currentServerHash)
                        {
                            // A hash match is not enough: the file must also be owned by
                            // LocalSystem or Administrators. The loop does not break, so if
                            // several files pass, the last one in the array is used.
                            if (IsTrustedInstallerOwner(installerFileInfo))
                            {
                                downloadFilepath = installerFileInfo.FullName;
                                Global.Logging.TraceInformation($"Hash matched. Using already downloaded installer: {installerFileInfo.Name}", GetType(), nameof(DownloadInstallerIfNeeded));
                            }
                            else
                            {
                                Global.Logging.TraceInformation($"Hash matched but installer is not system-owned; will re-download: {installerFileInfo.Name}", GetType(), nameof(DownloadInstallerIfNeeded));
                            }
                        }
                        else
                        {
                            Global.Logging.TraceInformation($"Hash mismatch: {installerFileInfo.Name}", GetType(), nameof(DownloadInstallerIfNeeded));
                        }
                    }
                }
                catch { }
            }

            // If we don't have a matching file, download
            if (downloadFilepath == null)
            {
                // The fresh copy goes to a new random path from SelfUpdateController, so the
                // cached files that failed the checks are not overwritten.
                downloadFilepath = SelfUpdateController.GetUpdateServiceInstallerRandomFilepath();
                var downloadSuccessful = await DownloadInstaller(downloadUri, downloadFilepath);

                // The flag is cleared here and again by both callers when they see this result.
                if (!downloadSuccessful)
                {
                    TraceMethodEnd(SelfUpdateResult.FailedToDownloadFile, nameof(DownloadInstallerIfNeeded));

                    lock (_selfUpdateLock)
                    {
                        _isUpdating = false;
                    }

                    return (SelfUpdateResult.FailedToDownloadFile, null);
                }
            }

            // If the downloaded file is not the right version, stop update
            if (!SelfUpdateController.IsDownloadedInstallerExpectedVersion(downloadFilepath, latestDsaVersion, Common.DsaVersion))
            {
                // The version check covers reused and freshly downloaded files alike; a mismatch
                // returns WrongInstallerVersion with a null path.
                TraceMethodEnd(SelfUpdateResult.WrongInstallerVersion, nameof(DownloadInstallerIfNeeded));

                lock (_selfUpdateLock)
                {
                    _isUpdating = false;
                }


                return (SelfUpdateResult.WrongInstallerVersion, null);
            }

            // Success always comes with a non-null path, which the callers pass on to
            // SelfUpdateInternal.
            return (SelfUpdateResult.Success, downloadFilepath);
        }

        /// <summary>
        /// Reads only the Owner section of the file's security descriptor as a SID. A null owner or
        /// any exception, such as a missing file or denied access, returns false, and the caller
        /// then downloads again.
        /// </summary>
        private static bool IsTrustedInstallerOwner(FileInfo installerFileInfo)
        {
            try
            {
                var security = new FileSecurity(installerFileInfo.FullName, AccessControlSections.Owner);
                var ownerSid = security.GetOwner(typeof(SecurityIdentifier)) as SecurityIdentifier;

                return ownerSid != null &&
                       (ownerSid.IsWellKnown(WellKnownSidType.LocalSystemSid) ||
                        ownerSid.IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Turns any download exception into false after logging the URI; the caller maps false to
        /// FailedToDownloadFile.
        /// </summary>
        private async Task<bool> DownloadInstaller(Uri downloadUri, string downloadFilename)
        {
            try
            {
                await new DownloadController(Global.Logging, Global.NetworkLogging).DownloadToFile(downloadUri, downloadFilename);
                CrossSolutionCommon.SafeLogInfo($"Downloaded installer from {downloadUri} to {downloadFilename}", GetType(), nameof(DownloadInstaller));

                return true;
            }
            catch (Exception ex)
            {
                CrossSolutionCommon.SafeLogError($"Failed to download installer from {downloadUri}", ex, GetType(), nameof(DownloadInstaller));

                return false;
            }
        }

        /// <summary>
        /// Stops the service, kills the tray, then launches the installer. If the launch fails, it
        /// restarts the service and returns that failure. If the launch succeeds, it waits
        /// SELF_UPDATE_INSTALL_TIMEOUT; reaching the end of that wait means this process is still
        /// running, so it restarts the service and returns FailedProcessTookTooLong.
        /// </summary>
        private async Task<SelfUpdateResult> SelfUpdateInternal(string downloadFilename, Version latestDsaVersion, InstallationTelemetryDetails telemetryDetails)
        {
			TraceMethodStart(string.Empty, nameof(SelfUpdateInternal));

            try
            {
                // StopService and KillTray catch and log their own failures, so the install is
                // still attempted when they fail.
                StopService();
                KillTray();

                // Install new product from update cache
                var installResult = Install(downloadFilename, telemetryDetails);
                if (installResult != SelfUpdateResult.Success)
                {
                    // The installer never started, so the service stopped above is brought back
                    // before reporting the failure.
                    StartService();
                    Global.Telemetry.RecordException(new DsaVersionOutOfDateException($"{installResult} {latestDsaVersion}"), GetType(), false, nameof(SelfUpdateInternal));
                    return installResult;
                }

                // If we haven't been killed after waiting, start DSA service
                await Task.Delay(SELF_UPDATE_INSTALL_TIMEOUT);

                // Worst case installer hangs but whatever action it is will not kill it
                // Self-update was launched but timed out
                CrossSolutionCommon.SafeLogError($"Still running after {SELF_UPDATE_INSTALL_TIMEOUT}ms. Assuming self-update install failed and restarting DSAService", GetType(), nameof(SelfUpdateInternal));
                StartService();
                return SelfUpdateResult.FailedProcessTookTooLong;
            }
            finally
            {
                // Runs on every exit, including exceptions from StopService, Install or the delay,
                // so the flag cannot stay set.
                lock (_selfUpdateLock)
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Starts the installer without waiting for it to exit; Success only means a process was
        /// created. Example: CommandLineArgs "-x" gives the arguments "-install -q -norestart -x".
        /// </summary>
        private SelfUpdateResult Install(string installerFilename, InstallationTelemetryDetails telemetryDetails)
        {
            try
			{
				var arguments = new StringBuilder();
				arguments.Append("-install -q -norestart");

				// A failure reading the telemetry details is only logged; the installer still
				// starts with the base arguments.
				try
				{
					if (telemetryDetails != null && !string.IsNullOrEmpty(telemetryDetails.CommandLineArgs))
					{
						arguments.Append($" {telemetryDetails.CommandLineArgs}");
					}
				}
                catch(Exception ex)
				{
					CrossSolutionCommon.SafeLogError("Could not acquire telemetry details", ex, GetType(), nameof(Install));
				}

				var process = Process.Start(installerFilename, arguments.ToString());
                // Process.Start returns null when no new process resource is started, which counts
                // here as a failed launch.
                if (process == null)
                {
                    CrossSolutionCommon.SafeLogError($"Process.Start returned null for {installerFilename}", GetType(), nameof(Install));
                    Global.Telemetry.RecordException(new FailedToStartSelfUpdateProcess("null process"), GetType(), false, nameof(Install));
                    return SelfUpdateResult.FailedToStartInstaller;
                }

                CrossSolutionCommon.SafeLogInfo($"Started {installerFilename}", GetType(), nameof(Install));

                return SelfUpdateResult.Success;
            }
            catch (Exception e)
            {
                // Any exception from building the arguments or starting the process becomes
                // FailedToStartInstaller, which makes SelfUpdateInternal restart the service.
                CrossSolutionCommon.SafeLogError($"Failed to start {installerFilename}", e, GetType(), nameof(Install));
                Global.Telemetry.RecordException(new FailedToStartSelfUpdateProcess($"{e.GetType()}:{e.Message}"), GetType(), false, nameof(Install));
                return SelfUpdateResult.FailedToStartInstaller;
            }
        }

        /// <summary>
        /// If Common.StopService reports failure, it falls back to killing every process named
        /// DSAService and records telemetry; exceptions are logged and recorded but never rethrown.
        /// </summary>
        private void StopService()
        {
            var serviceName = Common.GetServiceName("DSAUpdateService", "DSAService", "DSAService.exe", "DSAService");
            try
            {
                if (!Common.StopService(serviceName, out var error))
                {
                    CrossSolutionCommon.SafeLogWarning(error, GetType(), nameof(StopService));
                    KillProcess("DSAService");
                    Global.Telemetry.RecordException(new KillProcessException(error), GetType(), false, nameof(StopService));
                }
                else
                {
                    CrossSolutionCommon.SafeLogInfo($"Stopped {serviceName}", GetType(), nameof(StopService));
                }
            }
            catch (Exception e)
            {
                CrossSolutionCommon.SafeLogWarning($"Failed to stop {serviceName}", e, GetType(), nameof(StopService));
                Global.Telemetry.RecordException(new StopServiceFailedException(e.Message), GetType(), false, nameof(StopService));
            }
        }

        private void KillTray()
        {
            // Ends every process with this exact name (case-insensitive) so nothing is left
            // running while the installer runs.
            KillProcess("SydeNex");
        }

        /// <summary>
        /// Scans all processes and compares names case-insensitively; a process that cannot be
        /// killed is logged and the loop moves on to the rest.
        /// </summary>
        private void KillProcess(string processName)
        {
            // Kill processes with that name
            var processes = Process.GetProcesses();
            foreach (var process in processes)
            {
                if (process.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                {
                    CrossSolutionCommon.SafeLogInfo($"Terminating {process.Id} {process.ProcessName}", GetType(), nameof(KillProcess));
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception e)
                    {
                        CrossSolutionCommon.SafeLogError($"Failed to terminate {process.Id} {process.ProcessName}", e, GetType(), nameof(KillProcess));
                    }
                }
            }
        }

        /// <summary>
        /// Failures are only logged and no telemetry is recorded, so the callers carry on and
        /// return their own result whether or not the service restarted.
        /// </summary>
        private void StartService()
        {
            var serviceName = Common.GetServiceName("DSAUpdateService", "DSAService", "DSAService.exe", "DSAService");
            try
            {
                if (!Common.StartService(serviceName, out var error))
                {
                    CrossSolutionCommon.SafeLogError(error, GetType(), nameof(StartService));
                }
                else
                {
                    CrossSolutionCommon.SafeLogInfo($"Started {serviceName}", GetType(), nameof(StartService));
                }
            }
            catch (Exception e)
            {
                CrossSolutionCommon.SafeLogError($"Failed to start {serviceName}", e, GetType(), nameof(StartService));
            }
        }

        /// <summary>
        /// Restart logging for the update service.
        /// Logs go to the DSAService log directory with the filename UpdateService.log
        /// </summary>
        public void RestartLogging()
        {
            // The settings read is outside the try blocks, so a failure there propagates to the
            // caller instead of disabling logging.
            ISettingsRead settings = new SettingsReadController();
            var dsaServiceLogDirectory = settings.GetDsaServiceLogDirectory();

            try
            {
                Global.Logging.Initialize(dsaServiceLogDirectory, "UpdateService.log", false, true);
            }
            catch (Exception exception)
            {
                // After a failed initialize, Global.Logging is replaced with NoLogging so later
                // calls do nothing instead of throwing.
                Global.Logging.WriteErrorToEventLog($"Initialize logging failed: {exception}", GetType(), nameof(RestartLogging));
                Global.Logging = new NoLogging();
            }

            try
            {
                // Network logging is set up after the main log so its failure can be written
                // through Global.Logging, which may by now be NoLogging.
                Global.NetworkLogging.Initialize(dsaServiceLogDirectory, "Network.log", true, true);
            }
            catch (Exception e)
            {
                Global.Logging.TraceError("Initializing network logging failed", e, GetType(), nameof(RestartLogging));
                Global.NetworkLogging = new NoLogging();
            }
        }
    }
}
