using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DSABridge.Managed.Models;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Enums;
using static Intel.DSA.CommonCore.Global;
using Result = DSABridge.Managed.Models.Result;

namespace DSABridge.Managed
{
    /// <summary>
    /// Entry point for callers: each public call checks the service first, then forwards the work
    /// to a helper class.
    /// </summary>
    public class Session
    {
        private readonly object _scanLock = new object();

        // Session scan cache
        private readonly Scan _scanCache;

        private Service Service { get; } = null;
        private RestClient RestClient { get; set; } = null;
        private Graphics Graphics { get; set; } = null;
        private Download Download { get; set; } = null;
        private Install Install { get; set; } = null;
        private SelfUpdate SelfUpdate { get; set; } = null;

        /// <summary>
        /// The helpers are created only when the service is running at construction, so they stay
        /// null if it was down then, until a later call finds the service running.
        /// </summary>
        public Session()
        {
            _scanCache = new Scan();
            this.Service = new Service();

            this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);
            if (isInstalled && isRunning)
            {
                this.EnsureHelpers();
            }
        }

        public Result IsUpdateAvailable(uint packageOrGroupId, out bool updateAvailable, out AvailableUpdate update, LanguageSetting languageSetting, bool refreshData = false)
        {
             updateAvailable = false;
             update = null;

            this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);
            if (!isInstalled)
            {
                return Result.ServiceNotFound;
            }

            if (!isRunning)
            {
                return Result.ServiceNotRunning;
            }

            // If the service was down at construction, the helpers are created here once it runs.
            this.EnsureHelpers();
            if (!this.RestClient.ServicePort.HasValue)
            {
                return Result.NoServicePort;
            }

            // Since the scan cache is constantly being reset only the data for the last session should 
            // be used as the initial state to determine if a component will self-update.  Then in the 
            // cases where update stopped the service, failed to be download/installed, etc.,
            // the real time data should be used.
            // This is why GetScan() should be taken with the data refresh flag enabled if previous 
            // session data shows isSelfUpdating is true.
            Scan scan = GetScan(languageSetting, refreshData);
            if (scan?.ScanResults == null)
            {
                return Result.Error;
            }

            // While the assistant updates itself, no update lookup is attempted.
            if (scan.ScanResults.IsSelfUpdating)
            {
                return Result.SelfUpdating;
            }

            if (scan.ScanResults?.AvailableUpdates == null)
            {
                return Result.Error;
            }

            // This is called to get the update id since the available updates display uses package ids and group ids
            update = scan.ScanResults.AvailableUpdates.FirstOrDefault(u => (u.Id == (int)packageOrGroupId) || (u.GroupId == packageOrGroupId.ToString(CultureInfo.InvariantCulture)));
            updateAvailable = update != null;
            return Result.Success;
        }

        public Result IsIgccUpdateAvailable(out bool updateAvailable, out AvailableUpdate update, LanguageSetting languageSetting, bool dataRefresh = false)
        {
	        updateAvailable = false;
	        update = null;

	        this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);

	        if (!isInstalled)
	        {
		        return Result.ServiceNotFound;
	        }

	        if (!isRunning)
	        {
		        return Result.ServiceNotRunning;
	        }

	        this.EnsureHelpers();
	        if (this.RestClient.ServicePort == null)
	        {
				return Result.NoServicePort;
			}

	        // Since the scan cache is constantly being reset only the data for the last session should 
	        // be used as the initial state to determine if a component will self-update.  Then in the 
	        // cases where update stopped the service, failed to be download/installed, etc.,
	        // the real time data should be used.
	        // This is why GetScan() should be taken with the data refresh flag enabled if previous 
	        // session data shows isSelfUpdating is true.
            Scan scan = GetScan(languageSetting, dataRefresh);
            if (scan?.ScanResults == null)
            {
                return Result.Error;
            }

            if (scan.ScanResults.IsSelfUpdating)
            {
                return Result.SelfUpdating;
            }

            return this.Graphics.IsIgccUpdateAvailable(out updateAvailable, out update, scan.ScanResults);
        }

        public Result IsGraphicsDriverUpdateAvailable(out bool updateAvailable, List<AvailableUpdate> updates, LanguageSetting languageSetting, bool dataRefresh = false)
        {
            updateAvailable = false;

            this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);

            if (!isInstalled)
            {
                return Result.ServiceNotFound;
            }

            if (!isRunning)
            {
                return Result.ServiceNotRunning;
            }

            this.EnsureHelpers();
            if (this.RestClient.ServicePort == null)
            {
                return Result.NoServicePort;
            }

            // Since the scan cache is constantly being reset only the data for the last session should 
            // be used as the initial state to determine if a component will self-update.  Then in the 
            // cases where update stopped the service, failed to be download/installed, etc.,
            // the real time data should be used.
            // This is why GetScan() should be taken with the data refresh flag enabled if previous 
            // session data shows isSelfUpdating is true.
            Scan scan = GetScan(languageSetting, dataRefresh);
            if (scan?.ScanResults == null)
            {
                return Result.Error;
            }

            if (scan.ScanResults.IsSelfUpdating)
            {
                return Result.SelfUpdating;
            }

            return this.Graphics.IsGraphicsDriverUpdateAvailable(out updateAvailable, updates, scan.ScanResults);
        }

        public Result StartDownloadingUpdate(uint updateId)
        {
	        this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);

            if (!isInstalled)
            {
                return Result.ServiceNotFound;
            }

            if (!isRunning)
            {
                return Result.ServiceNotRunning;
            }

            this.EnsureHelpers();
            if (!this.RestClient.ServicePort.HasValue)
            {
                return Result.NoServicePort;
            }

            return this.Download.StartDownloadingUpdate(this.RestClient, updateId);
        }

        public Result CancelDownloadingUpdate(uint updateId)
        {
            this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);

            if (!isInstalled)
            {
                return Result.ServiceNotFound;
            }

            if (!isRunning)
            {
                return Result.ServiceNotRunning;
            }

            this.EnsureHelpers();
            if (!this.RestClient.ServicePort.HasValue)
            {
                return Result.NoServicePort;
            }

            return this.Download.CancelDownloadingUpdate(this.RestClient, updateId);
        }

        /// <summary>
        /// Unlike the other calls, this one skips the service and port checks.
        /// </summary>
        public Result CheckDownloadProgress(uint updateId, out bool isComplete, out uint percentComplete)
        {
            return this.Download.CheckDownloadProgress(this.RestClient, updateId, out isComplete, out percentComplete);
        }

        public Result StartInstallingUpdate(uint UpdateId, InstallMode installMode = InstallMode.Default)
        {
	        this.Service.GetServiceStatus(out bool isInstalled, out bool isRunning);

	        if (!isInstalled)
	        {
		        return Result.ServiceNotFound;
	        }

	        if (!isRunning)
	        {
		        return Result.ServiceNotRunning;
	        }

	        this.EnsureHelpers();
	        if (!this.RestClient.ServicePort.HasValue)
	        {
				return Result.NoServicePort;
	        }

	        return this.Install.StartInstallingUpdate(this.RestClient, UpdateId, installMode);
        }

        public Result CheckInstallProgress(uint updateId, out bool isComplete)
        {
	        isComplete = false;

	        if (!this.RestClient.ServicePort.HasValue)
	        {
		        return Result.NoServicePort;
	        }

	        Result result = this.Install.CheckInstallProgress(this.RestClient, updateId, out isComplete);
            // The post-install scan runs only once an install has finished and polling says
            // Success or RebootRequired.
            if (((result == Result.Success) || (result == Result.RebootRequired)) && isComplete)
            {
                // Refresh the product detection data after the install completes
                Scan scan = GetScanAfterInstall();
                // GetScanAfterInstall returns the cache object, which is never null; a failed scan
                // shows up as null ScanResults and gives Error from GetUpdateResult.
                if (scan == null)
                {
                    return Result.Error;
                }

                Result updateResult = this.Install.GetUpdateResult(scan.ScanResults, updateId);

                // By the time the scan is made the machine could have restarted but this will give us a reboot return
                // because the availability is different.
                if ((updateResult == Result.Error) && (result == Result.RebootRequired))
                {
                    // Use the previous result
                }
                else
                {
                    result = updateResult;
                }
            }

            return result;
        }

        private void EnsureHelpers()
        {
            if (this.RestClient == null)
            {
                this.RestClient = new RestClient();
                this.Graphics = new Graphics();
                this.Download = new Download();
                this.Install = new Install();
                this.SelfUpdate = new SelfUpdate();
            }
        }

        /// <summary>
        /// The lock keeps concurrent calls from overwriting the shared cache halfway through a
        /// scan.
        /// </summary>
        private Scan GetScan(LanguageSetting languageSetting, bool refreshData)
        {
            lock (_scanLock)
            {
                if (refreshData)
                {
                    _scanCache.GetProductsAndDownloadsRefresh(this.RestClient, Localization.GetUserLanguageFromLanguageSetting(languageSetting, Localization.GetCurrentCulture().Name));
                }
                // Scan only if cache is empty or has elapsed 5 minutes.
                else if (_scanCache == null || _scanCache.LastScan == null || (DateTime.Now - _scanCache.LastScan.Value).TotalSeconds > 300)  // 5 minutes
                {
                    _scanCache.GetProductsAndDownloads(this.RestClient, Localization.GetUserLanguageFromLanguageSetting(languageSetting, Localization.GetCurrentCulture().Name));
                }
			}

            return _scanCache;
        }

        private Scan GetScanAfterInstall()
        {
            lock (_scanLock)
            {
                    _scanCache.GetProductsAndDownloadsAfterInstall(this.RestClient);
			}

			return _scanCache;
        }
    }
}
