using System.Collections.ObjectModel;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;
using Intel.DSA.CommonCore.WcfModels;

namespace DSAClientCore.Controllers.Session
{
    /// <summary>
    /// The service's one session: starts its <see cref="SessionController"/> with the service,
    /// answers the service's endpoints from it, and runs its background work (data update,
    /// clean-up of old downloads, saving) until the service stops.
    /// </summary>
    public class PersistentSession
    {
        /// <summary>
        /// Time between background passes: the back-off <see cref="SessionController.ReadyToRun"/>
        /// keeps between two background data updates.
        /// </summary>
        private static readonly TimeSpan BACKGROUND_PASS_INTERVAL = TimeSpan.FromMinutes(15);

        private static readonly PersistentSession _instance = new PersistentSession();

        private volatile SessionController _sessionController;
        private volatile bool _onStartFailed;
        private ISettings _settings;
        private ILogging _logging;
        private CancellationTokenSource _stopSource;

        /// <summary>
        /// An explicit static constructor stops the type being marked beforefieldinit, so the
        /// instance is built on first use of the type.
        /// </summary>
        static PersistentSession()
        {
        }

        private PersistentSession()
        {
        }

        public static PersistentSession GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Loads or creates the session and scans, then starts the background passes. Throws when
        /// the session could not start; its results then report that.
        /// </summary>
        public async Task OnStart(ISettings settings, Version currentDsaVersion, ILocalization localization, ILogging logging)
        {
            _settings = settings;
            _logging = logging;
            var sessionController = new SessionController(currentDsaVersion, new FileSystemSafetyController(new FileSystemController()), localization, logging);
            _sessionController = sessionController;

            try
            {
                OnStartResult result = await sessionController.OnStart(settings, new DetectedOperatingSystem());
                _logging.TraceInformation($"Session start: {result}", GetType());
            }
            catch
            {
                _onStartFailed = true;
                throw;
            }

            _stopSource = new CancellationTokenSource();
            CancellationToken stopToken = _stopSource.Token;
            _ = Task.Run(() => RunBackgroundPasses(sessionController, stopToken));
        }

        /// <summary>
        /// Stops the background passes and the session, which saves it.
        /// </summary>
        public void OnStop()
        {
            _stopSource?.Cancel();
            _sessionController?.OnStop();
        }

        /// <summary>
        /// False until the session has finished a scan.
        /// </summary>
        public bool IsFirstScanCompleted()
        {
            return _sessionController?.IsFirstScanCompleted() ?? false;
        }

        /// <summary>
        /// True when the session holds updates to install as soon as the page opens, so the tray
        /// opens the page at start.
        /// </summary>
        public bool StartBrowserOnStartup()
        {
            return _sessionController?.GetAutoStartInstall() ?? false;
        }

        /// <summary>
        /// The scan results in <paramref name="userLanguage"/>, for a caller outside the pages;
        /// a session that could not start answers with that failure.
        /// </summary>
        public async Task<ScanResults> GetResults(UserLanguage userLanguage)
        {
            SessionController sessionController = GetSessionController();
            if (_onStartFailed)
            {
                return sessionController.GetNotStartedScanResults();
            }
            // No install-history page, not for the integration bridge, no automatic install.
            return await sessionController.GetResults(userLanguage, 0, false, _settings, false);
        }

        public InstallDetail GetInstallDetail(int updateId)
        {
            return GetSessionController().GetInstallDetail(updateId);
        }

        public void AddEventNotification(EventNotificationTypes type)
        {
            GetSessionController().AddEventNotification(type);
        }

        public Task<ReadOnlyDictionary<int, DownloadStatus>> GetDownloadProgressExternalApi()
        {
            return GetSessionController().GetDownloadProgressExternalApi();
        }

        public Task<Dictionary<int, InstallStatus>> GetInstallProgressExternalApi()
        {
            return GetSessionController().GetInstallProgressExternalApi();
        }

        public ReadOnlyCollection<Notification> GetPersistentNotifications()
        {
            return GetSessionController().GetPersistentNotifications();
        }

        /// <summary>
        /// The event notifications not yet handed out; each is handed out once.
        /// </summary>
        public ReadOnlyCollection<Notification> GetEventNotifications()
        {
            return GetSessionController().GetEventNotifications();
        }

        public DetectedOperatingSystem GetDetectedOperatingSystem()
        {
            return GetSessionController().GetDetectedOperatingSystem();
        }

        public ReadOnlyCollection<Update> GetUpdates()
        {
            return GetSessionController().GetUpdates();
        }

        /// <summary>
        /// The session the REST API's requests work on.
        /// </summary>
        /// <exception cref="InvalidOperationException">The service has not started the session.</exception>
        internal SessionController SessionController => GetSessionController();

        /// <summary>
        /// The settings the session was started with.
        /// </summary>
        internal ISettings Settings => _settings;

        /// <summary>
        /// True when the session could not start; its results then report that.
        /// </summary>
        internal bool OnStartFailed => _onStartFailed;

        private SessionController GetSessionController()
        {
            return _sessionController ?? throw new InvalidOperationException("The session has not been started");
        }

        /// <summary>
        /// One pass at start and then one every interval: the background data update (which runs
        /// only when the session is idle and the back-off has passed), the removal of downloads
        /// the session no longer offers, and saving the session if it changed.
        /// </summary>
        private async Task RunBackgroundPasses(SessionController sessionController, CancellationToken stopToken)
        {
            while (!stopToken.IsCancellationRequested)
            {
                try
                {
                    await sessionController.BackgroundDataUpdate();
                }
                catch (Exception e)
                {
                    _logging.TraceError("Background data update failed", e, GetType());
                }

                try
                {
                    sessionController.DeleteOldDownloads();
                }
                catch (Exception e)
                {
                    _logging.TraceError("Failed to delete old downloads", e, GetType());
                }

                // A failed save is noted so that the repeated failures of the next hour are not
                // logged again.
                if (!sessionController.Save(_settings))
                {
                    sessionController.SetLastFailedSave(DateTime.UtcNow);
                }

                try
                {
                    await Task.Delay(BACKGROUND_PASS_INTERVAL, stopToken);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }
        }
    }
}
