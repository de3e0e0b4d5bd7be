/*
 * Holds the client's persisted scan session and runs every change to it through a state machine.
 * Entry points such as GetResults, StartDownloads and StartInstalls queue a SessionRequest. One
 * background loop reads the session state, records a verdict (RunImmediately, Retry, DoNotRun or
 * Error), may switch state, and then releases a waiting task that runs the matching Internal
 * method with that verdict. OnStart loads session.xml or creates a session, opens configuration
 * data and runs the first populate; OnStop settles interrupted states and saves. Most setters mark
 * the session dirty under _sessionSaveLock, and state setters take _stateLock inside it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using Intel.DSA.CommonCore.Rules.Enums;
using System.Linq;
using System.Collections.Generic;
using Intel.DSA.Common.Rules;
using Intel.DSA.Common.Models;
using System.IO.Compression;
using DSAClientCore.Controllers.Configuration;
using Intel.DSA.CommonCore.Models;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.WcfModels;
using Intel.DSA.Common.Helpers;
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.API;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Controllers.Flow;
using DSAClientCore.Interfaces;
using static Intel.DSA.CommonCore.Global;
using DSAClientCore.Controllers.Execution.RulesEngines;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Controllers.SelfUpdate;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Interfaces;
using System.Collections.ObjectModel;
using Intel.DSA.CommonCore.Helpers;

namespace DSAClientCore.Controllers.Session
{
    /// <summary>
    /// Dispose only stops the request processor. It neither saves the session nor disposes
    /// _processRequestEvent; OnStop does both, so session.xml is written only when OnStop (or
    /// another Save call) runs.
    /// </summary>
    public class SessionController : IDisposable
    {
        /// <summary>
        /// Persisted part of the session. DataContractSerializer writes only the DataMember
        /// properties, and on Load it rebuilds the object without running this constructor. Every
        /// IgnoreDataMember property therefore starts at its default after a load:
        /// InstallFlowController and EventNotifications are null, and both state details are null
        /// until RuntimeSetup, Load or a state setter fills them.
        /// </summary>
        [DataContract]
        private class Session
        {
            // This data is serialized
            [DataMember]
            internal ReadOnlyCollection<UpdateInstall> Updates { get; set; }
            [DataMember]
            internal ReadOnlyCollection<Message> Messages { get; set; }
            [DataMember]
            internal ReadOnlyCollection<Notification> PersistentNotifications { get; set; }
            [DataMember]
            internal SystemComponent ComputerComponent { get; set; }
            [DataMember]
            internal ReadOnlyCollection<DeviceComponent> DeviceComponents { get; set; }
            [DataMember]
            internal ReadOnlyCollection<SystemComponent> SoftwareComponents { get; set; }
            /// <summary>
            /// Set through SetAnyApplicableSoftware by the populate step and copied into every UI
            /// snapshot by GetUiDataCommon.
            /// </summary>
            [DataMember]
            internal bool AnyApplicableSoftware { get; set; }
            [DataMember]
            internal ReadOnlyCollection<Application> Applications { get; set; }
            [DataMember]
            internal ReadOnlyCollection<Device> Devices { get; set; }
            [DataMember]
            internal ReadOnlyCollection<Device> StorageDevices { get; set; }
            [DataMember]
            internal SystemInventory SystemInventory { get; set; }
            [DataMember]
            internal string Manufacturer { get; set; }
            [DataMember]
            internal Uri ManufacturerSupportUri { get; set; }
            [DataMember]
            internal Uri ManufacturerSoftwareUri { get; set; }
            [DataMember]
            internal ReadOnlyCollection<SoftwareConfiguration> DriverConfigurations { get; set; }
            [DataMember]
            internal ReadOnlyCollection<SoftwareConfiguration> ProgramConfigurations { get; set; }
            [DataMember]
            internal ReadOnlyCollection<SoftwareConfiguration> CustomConfigurations { get; set; }
            [DataMember]
            internal ReadOnlyCollection<SoftwareConfiguration> RegistryConfigurations { get; set; }
            [DataMember]
            internal SoftwareConfiguration BiosConfiguration { get; set; }
            [DataMember]
            internal OsDetails OperatingSystem { get; set; }
            [DataMember]
            internal DetectedOperatingSystem DetectedOperatingSystem { get; set; }
            /// <summary>
            /// Top-level state, saved so the next start can tell how the last run ended.
            /// IsLoadedSessionValid accepts a loaded session only in Ready (with no flags) or
            /// WaitingForReboot. OnStop moves interrupted states to one of those, or to Error,
            /// before saving.
            /// </summary>
            [DataMember]
            internal SessionState State { get; set; }
            /// <summary>
            /// Version of the program that created this session. IsSessionValidForRunningVersion
            /// compares it with the running version, and any difference makes OnStart discard the
            /// file and create a new session.
            /// </summary>
            [DataMember]
            internal Version AssociatedIdsaVersion { get; set; }
            /// <summary>
            /// Time of the last completed run, handled as UTC: display code calls ToLocalTime on it
            /// and ShouldPopulate compares it with DateTime.UtcNow. Null means no run has finished,
            /// which makes Update report missing data as an error instead of a stale-data warning
            /// and makes ShouldPopulate always populate.
            /// </summary>
            [DataMember]
            internal DateTime? LastRun { get; set; }
            [DataMember]
            internal UserLanguage UserLanguage { get; set; }
            [DataMember]
            internal SourceEnvironment SourceEnvironment { get; set; }
            [DataMember]
            internal bool OverrideIntelDetection { get; set; }
            [DataMember]
            internal bool BetaOptIn { get; set; }
            /// <summary>
            /// Read into the UI snapshot; GetUiDataCommon replaces DateTime.MinValue, the value of
            /// a session that never recorded one, with the current time.
            /// </summary>
            [DataMember]
            internal DateTime LastDataUpdateDate { get; set; }
            [DataMember]
            internal DateTime BackgroundUpdateLastNotified { get; set; }
            /// <summary>
            /// Written in Update's finally block after every attempt, successful or not. ReadyToRun
            /// refuses another background update until 15 minutes after this time.
            /// </summary>
            [DataMember]
            internal DateTime BackgroundUpdateLastCheck { get; set; }
            /// <summary>
            /// One half of a one-shot pair with AutoStartUpdateIds:
            /// GetUiDataAutoStartInstallAllowed copies both into the results and then resets both,
            /// so the auto-start is reported only once.
            /// </summary>
            [DataMember]
            internal bool AutoStartInstall { get; set; }
            [DataMember]
            internal ReadOnlyCollection<int> AutoStartUpdateIds { get; set; }
            /// <summary>
            /// Survives session replacement: CreateInternal copies the previous session's list into
            /// the new one, so pending install statuses outlive recreation caused by a language,
            /// environment or refresh change.
            /// </summary>
            [DataMember]
            internal ReadOnlyCollection<PendingStatusInstallHistoryEntry> PendingStatusInstallHistory { get; set; }

            // This data is not serialized
            [IgnoreDataMember]
            internal IDownloadManager DownloadManager { get; set; }
            [IgnoreDataMember]
            internal InstallFlowController InstallFlowController { get; set; }
            /// <summary>
            /// At most one of the two state details is non-null. The state setters clear the
            /// scanning detail when entering Ready, clear the Ready flags when entering Scanning,
            /// and clear both when entering any other state.
            /// </summary>
            [IgnoreDataMember]
            internal ScanningSessionStateDetail? ScanningSessionStateDetail { get; set; }
            /// <summary>
            /// Bit set of Ready sub-activities: Downloading, Installing, or both. It is not saved,
            /// so Load sets it to None when the saved state is Ready; the .Value reads made on
            /// Ready sessions elsewhere depend on it never being null in Ready.
            /// </summary>
            [IgnoreDataMember]
            internal ReadySessionStateDetail? ReadySessionStateDetail { get; set; }
            [IgnoreDataMember]
            internal bool IsFirstScanCompleted { get; set; }
            /// <summary>
            /// Created lazily by AddEventNotification and drained by GetEventNotifications, both
            /// under _eventNotificationLock. It is null on a new or freshly loaded session, so
            /// notifications still queued when the session is replaced or the process stops are not
            /// carried over.
            /// </summary>
            [IgnoreDataMember]
            internal Queue<Notification> EventNotifications { get; set; }
            /// <summary>
            /// Not saved: a loaded or newly created session starts with false until
            /// SetIsConfigurationDataFresh sets it.
            /// </summary>
            [IgnoreDataMember]
            internal bool IsConfigurationDataFresh { get; set; }

            /// <summary>
            /// Every new session starts in StartingUp. ProcessSessionRequest answers Retry to every
            /// request in that state, so queued requests wait until OnStart, StartActions or a
            /// refresh path moves the state on.
            /// </summary>
            internal Session(Version idsaVersion, UserLanguage userLanguage,
                SourceEnvironment env, bool overrideIntelDetection, bool betaOptIn, DetectedOperatingSystem detectedOperatingSystem,
                InstallFlowController installFlowController,
                ReadOnlyCollection<PendingStatusInstallHistoryEntry> pendingStatusInstallHistory)
            {
                AssociatedIdsaVersion = idsaVersion;
                UserLanguage = userLanguage;
                SourceEnvironment = env;
                OverrideIntelDetection = overrideIntelDetection;
                BetaOptIn = betaOptIn;
                DetectedOperatingSystem = detectedOperatingSystem;
                InstallFlowController = installFlowController;
                PendingStatusInstallHistory = pendingStatusInstallHistory;
                State = SessionState.StartingUp;
            }
        }

        /// <summary>
        /// Frozen snapshot handed to ScanResultsController. The constructor copies references, so
        /// the collections are the very instances the session held at that moment; a later
        /// SetUpdates or SetMessages replaces the session's collection and leaves this snapshot
        /// unchanged.
        /// </summary>
        internal class UiData
        {
            public ReadOnlyCollection<Update> Updates { get; }
            public ReadOnlyCollection<Message> Messages { get; }
            public ReadOnlyCollection<DownloadStatus> DownloadProgress { get; }
            public ReadOnlyCollection<InstallStatus> InstallProgress { get; }
            public SystemComponent ComputerComponent { get; }
            public ReadOnlyCollection<DeviceComponent> DeviceComponents { get; }
            public ReadOnlyCollection<SystemComponent> SoftwareComponents { get; }
            public string Manufacturer { get; }
            public Uri ManufacturerSupportUri { get; }
            public Uri ManufacturerSoftwareUri { get; }
            public bool AnyApplicableSoftware { get; }
            public bool AutoStartInstall { get; }
            public ReadOnlyCollection<int> AutoStartUpdateIds { get; }
            public DateTime LastUpdatedDate { get; }
            public bool IsSelfUpdating { get; }
            public bool IsWaitingForReboot { get; }

            public UiData(MutableUiData mutableUiData)
            {
                Updates = mutableUiData.Updates;
                Messages = mutableUiData.Messages;
                DownloadProgress = mutableUiData.DownloadProgress;
                InstallProgress = mutableUiData.InstallProgress;
                ComputerComponent = mutableUiData.ComputerComponent;
                DeviceComponents = mutableUiData.DeviceComponents;
                SoftwareComponents = mutableUiData.SoftwareComponents;
                Manufacturer = mutableUiData.Manufacturer;
                ManufacturerSupportUri = mutableUiData.ManufacturerSupportUri;
                ManufacturerSoftwareUri = mutableUiData.ManufacturerSoftwareUri;
                AnyApplicableSoftware = mutableUiData.AnyApplicableSoftware;
                AutoStartInstall = mutableUiData.AutoStartInstall;
                AutoStartUpdateIds = mutableUiData.AutoStartUpdateIds;
                LastUpdatedDate = mutableUiData.LastUpdatedDate;
                IsSelfUpdating = mutableUiData.IsSelfUpdating;
                IsWaitingForReboot = mutableUiData.IsWaitingForReboot;
            }
        }

        /// <summary>
        /// Builder for UiData. GetUiDataCommon fills it from the session; the two startup-error
        /// builders fill only Messages and LastUpdatedDate, leaving every other property at null,
        /// false or DateTime.MinValue.
        /// </summary>
        internal class MutableUiData
        {
            public ReadOnlyCollection<Update> Updates { get; set; }
            public ReadOnlyCollection<Message> Messages { get; set; }
            public ReadOnlyCollection<DownloadStatus> DownloadProgress { get; set; }
            public ReadOnlyCollection<InstallStatus> InstallProgress { get; set; }
            public SystemComponent ComputerComponent { get; set; }
            public ReadOnlyCollection<DeviceComponent> DeviceComponents { get; set; }
            public ReadOnlyCollection<SystemComponent> SoftwareComponents { get; set; }
            public string Manufacturer { get; set; }
            public Uri ManufacturerSupportUri { get; set; }
            public Uri ManufacturerSoftwareUri { get; set; }
            public bool AnyApplicableSoftware {  get; set; }
            public bool AutoStartInstall { get; set; }
            public ReadOnlyCollection<int> AutoStartUpdateIds { get; set; }
            public DateTime LastUpdatedDate { get; set; }
            public bool IsSelfUpdating { get; set; }
            public bool IsWaitingForReboot { get; set; }

            public MutableUiData()
            {
            }
        }

        /// <summary>
        /// Report template and translations from the most recently opened configuration data. They
        /// live on the controller rather than in Session, so they are never saved; after a restart
        /// they stay null until InitializeConfigurationDataOnStartup, RefreshAndRepopulate or a
        /// fresh download in Update sets them.
        /// </summary>
        private string _template;
        private Dictionary<string, string> _systemGatherTranslations;

        // Set in the constructor, and replaceable so the exact same thing can be called on a refresh.
        private Func<SessionRequestProcessingResultDetail, Task> _backgroundDataUpdateInternal;

        /// <summary>
        /// Replaces the delegate that BackgroundDataUpdate queues. The replacement is called with
        /// the processor's verdict even when that verdict is DoNotRun or Error, so, like
        /// BackgroundDataUpdateInternal, it has to check ProcessingResult and do nothing in those
        /// cases.
        /// </summary>
        public void SetGetBackgroundDataUpdate(Func<SessionRequestProcessingResultDetail, Task> backgroundDataUpdateInternal)
        {
            _backgroundDataUpdateInternal = backgroundDataUpdateInternal;
        }

        /// <summary>
        /// Current session. It is null until Load succeeds or Create runs, and nearly every
        /// accessor below throws NullReferenceException while it is null, so OnStart or Create must
        /// finish before requests are queued. SetStateSelfUpdating, the background-update time
        /// accessors, IsFirstScanCompleted and IsConfigurationDataFresh accept a null session.
        /// </summary>
        private Session _session;
        // Read-write this without holding _sessionSaveLock
        private bool _dirty;
        // Read-write this without holding _sessionSaveLock
        private DateTime _lastFailedSave;

        /// <summary>
        /// Held by Save for the whole write and by the setters that mark the session dirty, so a
        /// setter waits while a save is serializing. Every state setter takes _stateLock inside
        /// this lock; new code that nests them the other way round could deadlock against those
        /// setters.
        /// </summary>
        private readonly object _sessionSaveLock = new object();
        /// <summary>
        /// Stamped onto every newly created session and compared with the saved version on load; a
        /// session written by any other version is rejected.
        /// </summary>
        private readonly Version _currentDsaVersion;
        private readonly ILogging _logging;
        private readonly ILocalization _localization;
        // For re-entrancy: Only write from within the request processing thread.
        private readonly List<SessionRequest> _sessionRequests = new List<SessionRequest>();
        /// <summary>
        /// Guards appends to and removals from _sessionRequests and the Any scans over it. The
        /// processor holds it only for those short steps and never while it evaluates a request, so
        /// queuing a request never waits on request work.
        /// </summary>
        private readonly object _queueLock = new object();
        /// <summary>
        /// Wakes the request loop. It starts unsignaled and is Set by each wrapper and by
        /// DisposeRequestProcessor. It outlives processor restarts and is disposed only in OnStop.
        /// </summary>
        private readonly AutoResetEvent _processRequestEvent = new AutoResetEvent(false);
        /// <summary>
        /// Checks the data directory, session file and downloads folder before Load, Save and
        /// DeleteOldDownloads touch them.
        /// </summary>
        private readonly IFileSystemSafety _fileSystemSafety;
        /// <summary>
        /// Guards Session.State and its two details. GetState takes only this lock, so state reads
        /// do not block behind a save in progress.
        /// </summary>
        private readonly object _stateLock = new object();
        // For event notification thread saftey. Used whenever accessing session event notification queues.
        private readonly object _eventNotificationLock = new object();

        // _requestProcessorTask, _requestProcessorTokenSource and _requestProcessorCancellationToken are kept in sync.
        private Task _requestProcessorTask;
        /// <summary>
        /// Recreated by RuntimeSetup on every processor start. DisposeRequestProcessor cancels and
        /// disposes it but leaves the field pointing at the disposed source until the next
        /// RuntimeSetup replaces it.
        /// </summary>
        private CancellationTokenSource _requestProcessorTokenSource;
        private CancellationToken _requestProcessorCancellationToken;

        /// <summary>
        /// File name of the serialized session; Load and Save both combine it with the directory
        /// from GetDsaDataDirectory.
        /// </summary>
        private const string SESSION_FILENAME = "session.xml";
        /// <summary>
        /// Daily budgets for forced configuration downloads in RefreshAndRepopulate: this one for
        /// production builds, TEST_MAX_RESULTS_REFRESH_COUNT for any build that IBuildKind does not
        /// report as production.
        /// </summary>
        private const int MAX_RESULTS_REFRESH_COUNT = 10;
        private const int TEST_MAX_RESULTS_REFRESH_COUNT = 50;


        /// <summary>
        /// Stores dependencies only. No session exists and no request processor runs until OnStart
        /// or Create is called, so neither the accessors nor the request entry points may be used
        /// before that.
        /// </summary>
        public SessionController(Version currentDsaVersion, IFileSystemSafety fileSystemSafetyController, ILocalization localizationController, ILogging loggingController)
        {
            _currentDsaVersion = currentDsaVersion;
            _logging = loggingController;
            _localization = localizationController;
            _fileSystemSafety = fileSystemSafetyController;
            _lastFailedSave = DateTime.MinValue;

            // Initialize internal background data update call in constructor for later reuse in refreshing - method does not change, so can be called later
            _backgroundDataUpdateInternal = BackgroundDataUpdateInternal;
        }

        // Creates a new session. Only callable from inside session request processor.
        public void Create(UserLanguage userLanguage, CachedSettingsController cachedSettings, DetectedOperatingSystem detectedOperatingSystem)
        {
            // Passing null makes RuntimeSetup create a fresh InstallFlowController, so install
            // progress from the previous session is not kept.
            CreateInternal(userLanguage, cachedSettings, detectedOperatingSystem, null);
        }

        // Also saves install state
        public void CreateSavingInstallState(UserLanguage userLanguage, CachedSettingsController cachedSettings, DetectedOperatingSystem detectedOperatingSystem, InstallFlowController installFlowController)
        {
            // Hands the current InstallFlowController to the new session, so downloads and
            // installs already being tracked keep their progress across the swap.
            CreateInternal(userLanguage, cachedSettings, detectedOperatingSystem, installFlowController);
        }

        private void CreateInternal(UserLanguage userLanguage, CachedSettingsController cachedSettings, DetectedOperatingSystem detectedOperatingSystem, InstallFlowController installFlowController)
        {
            // Stop the old request processor so we have an idle thread.
            DisposeRequestProcessor();
            _logging.TraceInformation("Stopped session request queue processing", GetType(), nameof(CreateInternal));

            ReadOnlyCollection<PendingStatusInstallHistoryEntry> previousPendingStatusInstallHistory;
            // A previous session passes its pending install history on; with no session yet, an
            // empty collection is used so a new session never starts with null history.
            if (_session != null)
            {
                previousPendingStatusInstallHistory = _session.PendingStatusInstallHistory;
            }
            else
            {
                previousPendingStatusInstallHistory = new ReadOnlyCollection<PendingStatusInstallHistoryEntry>(new List<PendingStatusInstallHistoryEntry>());
            }

            // Swapping the session and setting _dirty under the save lock keeps Save from
            // serializing a half-replaced object, and makes sure the new session is written at the
            // next Save even if nothing else changes.
            lock (_sessionSaveLock)
            {
                _session = new Session(_currentDsaVersion, userLanguage,
                    cachedSettings.GetSourceEnvironment(), cachedSettings.GetOverrideIntelDetection(), cachedSettings.GetBetaOptIn(),
                    detectedOperatingSystem,
                    installFlowController,
                    previousPendingStatusInstallHistory);
                _dirty = true;
            }

            // The new processor reads the same _sessionRequests list, so requests queued before
            // the swap are picked up by the new loop. The new session is in StartingUp, so they
            // receive Retry until some path sets another state.
            RuntimeSetup();
        }

        // Sets up what is not serialized and starts the request processor
        private void RuntimeSetup()
        {
            // A session produced by Load, or by Create with null, has no InstallFlowController,
            // because that property is not serialized.
            if (GetInstallFlowController() == null)
            {
                var installFlowController = new InstallFlowController();
                SetInstallFlowController(installFlowController);
            }

            // A fresh token source per start; the one from the previous start was cancelled and
            // disposed by DisposeRequestProcessor.
            _requestProcessorTokenSource = new CancellationTokenSource();
            _requestProcessorCancellationToken = _requestProcessorTokenSource.Token;
            _logging.TraceInformation("Starting session request queue processing", GetType(), nameof(RuntimeSetup));
            // Runs the loop on the thread pool until DisposeRequestProcessor cancels the token.
            _requestProcessorTask = Task.Run(SessionRequestProcessor, _requestProcessorCancellationToken);
        }

        /// <summary>
        /// Remaining forced refreshes for today. Worked case: a production build whose last refresh
        /// was today with count 3 gets 10 - 3 = 7, and a test build gets 50 - 3 = 47. A stored
        /// refresh date from an earlier day counts as 0, giving 10. A stored count of 12 gives -2,
        /// clamped to 0. Any exception while reading settings also returns 0, which blocks
        /// refreshing.
        /// </summary>
        public static int GetRemainingRefreshes(DateTime currentTime, ISettings settings, IBuildKind buildKind)
        {
            try
            {
                // Get the refresh date which may not be today.
                DateTime refreshDate = new DateTime(settings.GetResultsRefreshTicks()).Date;
                // Our refresh counter to keep track of refresh count.
                int refreshCount = 0;
                // The remaining refreshes.
                int remainingRefreshes = 0;

                // Only a count recorded on the same calendar date as currentTime is used; on any
                // other date refreshCount stays 0, which is how the budget resets every day.
                if (refreshDate == currentTime.Date)
                {
                    // We had already refreshed today, get the contents of the refresh counter.
                    refreshCount = settings.GetResultsRefreshCount();
                }

                // Production builds have the lower limit.
                remainingRefreshes = MAX_RESULTS_REFRESH_COUNT - refreshCount;

                // A non-production build replaces the production result rather than adding to it.
                if (!buildKind.IsProdBuild())
                {
                    remainingRefreshes = TEST_MAX_RESULTS_REFRESH_COUNT - refreshCount;
                }

                return remainingRefreshes > 0 ? remainingRefreshes : 0;
            }
            catch
            {
                // If something fails for reading the registry, return 0 to be safe.
                return 0;
            }
        }

        /// <summary>
        /// Forces a new configuration download when the daily budget allows, falls back to the
        /// cached copy, then repopulates the session. Returns Completed only for a fresh download;
        /// a cache fallback keeps Unknown; Failure means no usable data and, in most cases, an
        /// error message already added. GetResultsRefreshInternal treats any result except
        /// Completed as cached results.
        /// </summary>
        private async Task<RefreshResult> RefreshAndRepopulate(ISettings settings, UserLanguage userLanguage, bool fromIntegrationBridge)
        {
            var result = RefreshResult.Unknown;
            if (_session == null)
            {
                // Can never happen since this is only called after we've confirmed a valid session exists.
                throw new NullReferenceException();
            }

            // Download the latest config.
            var dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(), userLanguage);
            // Log it.
            _logging.TraceInformation($"Getting configuration data from {dataUri}", GetType(), nameof(RefreshAndRepopulate));
            // Now download or get from cache
            var cachedData = DsaApp.DownloadCache.GetBytes(dataUri)?.Content;

            string localizedRefreshDate;
            string refreshTime;
            // The refresh date and time are placed into the failure messages below, the time in
            // the 24-hour form GetFormattedDateAndTime produces.
            GetFormattedDateAndTime(DateTime.Now, userLanguage, out localizedRefreshDate, out refreshTime);

            // Reset all session messages.
            SetMessages(new ReadOnlyCollection<Message>(new List<Message>()));

            byte[] data;
            // The budget is checked before downloading, and IncrementResultsRefreshStatus runs
            // only after the download succeeds, so a failed attempt does not use up one of the
            // day's refreshes.
            if (CanResultsRefresh(DateTime.Now, settings, new BuildKindController()))
            {
                try
                {
                    var download = await DsaApp.Download.DownloadBinaryUsingCache(dataUri, false);
                    data = download.Content;
                    IncrementResultsRefreshStatus(DateTime.Now, settings);
                    result = RefreshResult.Completed;
                }
                catch (NoInternetException e)
                {
                    // With cached data available, losing the connection is only a category-Thirty
                    // refresh warning and the cached bytes are used. Without it, a category-Ninety
                    // error is added and the method returns Failure before any populate.
                    string noInternetDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataNoInternetRefresh, localizedRefreshDate, refreshTime);

                    if (cachedData == null)
                    {
                        _logging.TraceError("No internet and no fallback", e.InnerException, GetType(), nameof(RefreshAndRepopulate));
                        AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataNoInternetRefresh, Resources.SessionMessages.TitleNoConfigurationData, noInternetDescription);
                        return RefreshResult.Failure;
                    }
                    _logging.TraceError("No internet", e.InnerException, GetType(), nameof(RefreshAndRepopulate));
                    AddOrReplaceSessionErrorMessage(MessageCategories.Thirty, MessageIds.RefreshFailedNoInternet, Resources.SessionMessages.TitleRefreshFailure, noInternetDescription);
                    data = cachedData;
                }
                catch (DownloadBinaryException e)
                {
                    // Same split as the no-internet case, with a telemetry record added in both
                    // branches so network errors can be told apart from missing connectivity.
                    string networkErrorDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataNetworkErrorRefresh, localizedRefreshDate, refreshTime);

                    if (cachedData == null)
                    {
                        _logging.TraceError("Network error and no fallback", e.InnerException, GetType(), nameof(RefreshAndRepopulate));
                        Telemetry.RecordException(new NetworkRefreshFailedNoFallback("NetworkError:" + e.InnerException.Message), GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                        AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataNetworkErrorRefresh, Resources.SessionMessages.TitleNoConfigurationData, networkErrorDescription);
                        return RefreshResult.Failure;
                    }
                    _logging.TraceError("Network error", e.InnerException, GetType(), nameof(RefreshAndRepopulate));
                    Telemetry.RecordException(new NetworkRefreshFailed("NetworkError:" + e.InnerException.Message), GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                    AddOrReplaceSessionErrorMessage(MessageCategories.Thirty, MessageIds.RefreshFailedNetworkError, Resources.SessionMessages.TitleRefreshFailure, networkErrorDescription);
                    data = cachedData;
                }
            }
            else
            {
                _logging.TraceWarning($"Configuration data will not be refreshed, maximum daily limit ({MAX_RESULTS_REFRESH_COUNT}) has been reached", GetType(), nameof(RefreshAndRepopulate));
                // Budget used up: the cached copy is the only source. Without one the method fails
                // with an error naming the source environment and language, and telemetry records
                // that the limit was hit with no fallback.
                if (cachedData == null)
                {
                    _logging.TraceError("Refresh limit hit and no fallback", GetType(), nameof(RefreshAndRepopulate));
                    string noConfigurationDataDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataForEnvironment, settings.GetSourceEnvironment().GetDescription(), userLanguage.GetDescription());
                    AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataRefreshLimitReached, Resources.SessionMessages.TitleNoConfigurationData, noConfigurationDataDescription);
                    Telemetry.RecordException(new RefreshLimitNoFallback(), GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                    return RefreshResult.Failure;
                }
                data = cachedData;
            }

            IConfigurationDataSource configurationDataSource;

            // data can still be null when the download or the cache returned null content; that
            // ends in Failure with only a log entry and no user message.
            if (data != null)
            {
                var dataStream = new MemoryStream(data);

                try
                {
                    // Opening the archive, logging its metadata and reading the template and
                    // translations share one try, so a corrupt archive or unreadable translations
                    // are all reported as invalid configuration data with category Ninety.
                    configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);
                    await LogMetadata(configurationDataSource);

                    _template = configurationDataSource.GetSystemReportTemplate();
                    _systemGatherTranslations = await configurationDataSource.GetSystemGatherTranslations();
                }
                catch (Exception e)
                {
                    _logging.TraceError("Failed to create configuration data source", e, GetType(), nameof(RefreshAndRepopulate));
                    Telemetry.RecordException(e, GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                    // Even if there's no internet, there can't be a cached file, since this is a result of trying to load it.
                    AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.InvalidConfigurationDataBadConfigRefresh, Resources.SessionMessages.TitleInvalidConfigurationData, Resources.SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
                    return RefreshResult.Failure;
                }
            }
            else
            {
                _logging.TraceError("Cannot create configuration data source: no data", GetType(), nameof(RefreshAndRepopulate));
                return RefreshResult.Failure;
            }

            // Populate session object
            var populateSessionController = new PopulateSessionController(this, _logging, fromIntegrationBridge);
            // Initialize must complete before Populate. The PopulateSessionController receives
            // this controller and writes its results back through the setters in this class.
            await populateSessionController.Initialize(configurationDataSource);
            await populateSessionController.Populate(settings);
            return result;
        }

        // Called from the session request processing thread and from a startup action
        private async Task Update(ISettings settings)
        {
            // Background configuration check. It recreates the session when none exists or the
            // language changed, downloads configuration data through the cache, and repopulates
            // only when ShouldPopulate allows. Download and parse failures add a message, set
            // Ready with no flags and rethrow to the caller; the finally block always records the
            // check time and unblocks downloads.
            try
            {
                // Prevent update-install actions while we are trying to populate the latest data
                DownloadManager.GetInstance().WaitForPopulate = true;

                ////////////////////////
                // Create a new session if needed
                ////////////////////////
                bool newSessionCreated = false;
                // Recomputed from settings on each call; a difference from the session's language
                // forces a new session before anything is downloaded.
                var userLanguage = Localization.GetUserLanguageFromLanguageSetting(settings.GetLanguageSetting(), settings.GetSystemDefaultLanguage());
                if ((_session == null) || (GetUserLanguage() != userLanguage))
                {
                    var cachedSettings = new CachedSettingsController(settings);
                    // Keeps the old session's detected OS and install flow. SetThreadCulture then
                    // switches resource lookup on this thread, so the messages added below come
                    // out in the new language.
                    CreateSavingInstallState(userLanguage, cachedSettings, GetDetectedOperatingSystem(), GetInstallFlowController());
                    Localization.SetThreadCulture(userLanguage);
                    newSessionCreated = true;
                }

                string localizedUpdateDate;
                string updateTime;
                GetFormattedDateAndTime(DateTime.Now, userLanguage, out localizedUpdateDate, out updateTime);

                ////////////////////////
                // Download the configuration data, using the cache
                ////////////////////////
                var dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(), userLanguage);
                _logging.TraceInformation($"Getting configuration data from {dataUri}", GetType(), nameof(Update));
                DownloadWrapper wrapper;
                try
                {
                    // wrapper.FromCache reports whether the bytes came from the cache; it decides
                    // both whether metadata is logged and whether ShouldPopulate repopulates.
                    wrapper = await DsaApp.Download.DownloadBinaryUsingCache(dataUri, true);
                }
                catch (NoInternetException)
                {
                    // The message depends on whether earlier results exist. A new session, or one
                    // with no LastRun, gets a category-Ninety error saying no data is available;
                    // otherwise a category-Sixty warning names the date and time of the last run.
                    if (newSessionCreated || !GetLastRun().HasValue)
                    {
                        string noInternetDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataNoInternetUpdate, localizedUpdateDate, updateTime);
                        AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataNoInternetUpdate, Resources.SessionMessages.TitleNoConfigurationData, noInternetDescription);
                    }
                    else
                    {
                        string localizedLastRunDate;
                        string lastRunTime;
                        // LastRun is kept in UTC, so it is converted to local time before
                        // formatting, matching the local DateTime.Now used for the update time.
                        GetFormattedDateAndTime(GetLastRun().Value.ToLocalTime(), userLanguage, out localizedLastRunDate, out lastRunTime);
                        string noInternetDescription = string.Format(Resources.SessionMessages.DescriptionStaleConfigurationDataNoInternetUpdate, localizedUpdateDate, updateTime, localizedLastRunDate, lastRunTime);
                        AddOrReplaceSessionWarningMessage(MessageCategories.Sixty, MessageIds.StaleConfigurationDataNoInternetUpdate, Resources.SessionMessages.TitleStaleConfigurationData, noInternetDescription);
                    }

                    // We didn't populate or run rules, so state is not ready overall
                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    // If there's no internet, then treat this as a fatal error
                    throw;
                }
                catch (DownloadBinaryException)
                {
                    if (newSessionCreated || !GetLastRun().HasValue)
                    {
                        string networkErrorDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataNetworkErrorUpdate, localizedUpdateDate, updateTime);
                        AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataNetworkErrorUpdate, Resources.SessionMessages.TitleNoConfigurationData, networkErrorDescription);
                    }
                    else
                    {
                        string localizedLastRunDate;
                        string lastRunTime;
                        GetFormattedDateAndTime(GetLastRun().Value.ToLocalTime(), userLanguage, out localizedLastRunDate, out lastRunTime);
                        string networkErrorDescription = string.Format(Resources.SessionMessages.DescriptionStaleConfigurationDataNetworkErrorUpdate, localizedUpdateDate, updateTime, localizedLastRunDate, lastRunTime);
                        AddOrReplaceSessionWarningMessage(MessageCategories.Sixty, MessageIds.StaleConfigurationDataNetworkErrorUpdate, Resources.SessionMessages.TitleStaleConfigurationData, networkErrorDescription);
                    }

                    // We didn't populate or run rules, so state is not ready overall
                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    // If there's a network error, then treat this as a fatal error
                    throw;
                }

                IConfigurationDataSource configurationDataSource;

                try
                {
                    var dataStream = new MemoryStream(wrapper.Content);
                    configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);
                    // Only freshly downloaded data logs its metadata and replaces _template and
                    // _systemGatherTranslations; data served from the cache keeps the values an
                    // earlier load set.
                    if (!wrapper.FromCache)
                    {
                        await LogMetadata(configurationDataSource);

                        _template = configurationDataSource.GetSystemReportTemplate();
                        _systemGatherTranslations = await configurationDataSource.GetSystemGatherTranslations();
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        // The entry is dropped so the next Update or startup downloads the archive
                        // again instead of reopening the same unreadable bytes. A failure to
                        // remove it is ignored so the parse error is what propagates.
                        DsaApp.DownloadCache.RemoveEntry(dataUri);
                    }
                    catch
                    {
                    }
                    if (newSessionCreated || !GetLastRun().HasValue)
                    {
                        // With no earlier results to fall back on, the update list is cleared and
                        // the auto-check details are reset to -1 with an empty string, the same
                        // pair every scan-failure path in this class records.
                        SetUpdates(null);
                        var autoCheckScanController = new AutoCheckScanController(settings);
                        autoCheckScanController.SetAutoDetectDetails(-1, "");
                        AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.InvalidConfigurationDataBadConfig, Resources.SessionMessages.TitleInvalidConfigurationData, Resources.SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
                    }
                    else
                    {
                        string localizedLastRunDate;
                        string lastRunTime;
                        GetFormattedDateAndTime(GetLastRun().Value.ToLocalTime(), userLanguage, out localizedLastRunDate, out lastRunTime);
                        string invalidConfigurationDataDescription = string.Format(Resources.SessionMessages.DescriptionStaleConfigurationDataBadConfigUpdate, localizedUpdateDate, updateTime, localizedLastRunDate, lastRunTime);
                        AddOrReplaceSessionWarningMessage(MessageCategories.Sixty, MessageIds.StaleConfigurationDataBadConfig, Resources.SessionMessages.TitleStaleConfigurationData, invalidConfigurationDataDescription);
                    }
                    // We didn't populate or run rules, so state is not ready overall
                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    // A bad configuration is treated as a fatal error, at least from this subroutine's point of view
                    throw new BadConfigurationDataException(null, e);
                }

                ////////////////////////
                // Populate the configuration data here
                ////////////////////////
                try
                {
                    // Fresh data, a new session or a missing LastRun always repopulate; cached
                    // data on a known session repopulates only when LastRun is at least 24 hours
                    // old.
                    if (ShouldPopulate(wrapper.FromCache, newSessionCreated, GetLastRun()))
                    {
                        // Messages are cleared before populating, so only messages raised by this
                        // run remain afterwards.
                        SetMessages(new ReadOnlyCollection<Message>(new List<Message>()));
                        var populateSessionController = new PopulateSessionController(this, _logging, false);
                        await populateSessionController.Initialize(configurationDataSource);
                        await populateSessionController.Populate(settings);
                        var systemReportController = new SystemReportController(new SettingsReadController(), GetSystemGatherTranslations());
                        // The tray report is built from the freshly populated results with the
                        // template and translations loaded earlier.
                        systemReportController.GenerateReport(GetScanResults(), GetUserLanguage(), GetSystemReportTemplate(), SystemReportOutputType.Tray);
                    }
                    else
                    {
                        // Clear any messages related to Configuration Data or Refresh Failures and mark the session as ready.
                        _logging.TraceInformation($"Skipped populate - fromCache: {wrapper.FromCache}, newSession: {newSessionCreated}, lastRun (UTC): {GetLastRun()}", GetType(), nameof(Update));
                        // Skipping populate still clears the update-time configuration and network
                        // messages, since the archive just opened successfully, and the state
                        // returns to Ready with no flags.
                        ClearConfigurationDataNetworkMessages();
                        SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    }
                }
                catch (RulesEngineFailedToLoadException)
                {
                    // Background data update itself failed
                    SetUpdates(null);
                    var autoCheckScanController = new AutoCheckScanController(settings);
                    autoCheckScanController.SetAutoDetectDetails(-1, "");
                    // A rules engine load failure adds no message, unlike the general case below,
                    // but still clears updates, resets auto-check details and sets Ready before
                    // rethrowing.
                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);

                    throw;
                }
                catch (Exception)
                {
                    // Fatal error
                    AddOrReplaceSessionErrorMessage(MessageCategories.Thirty, MessageIds.ScanFailed, Resources.SessionMessages.TitleScanFailure, Resources.SessionMessages.DescriptionScanFailure);
                    SetUpdates(null);
                    var autoCheckScanController = new AutoCheckScanController(settings);
                    autoCheckScanController.SetAutoDetectDetails(-1, "");
                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);

                    throw;
                }
            }
            finally
            {
                try
                {
                    // Recorded even when the update failed, so ReadyToRun holds off the next
                    // attempt for 15 minutes either way. This setter does not mark the session
                    // dirty, so the time reaches session.xml only with a save caused by some other
                    // change.
                    SetBackgroundUpdateLastCheck(DateTime.UtcNow);
                }
                catch
                {
                }

                try
                {
                    // Always cleared, even on failure, so a failed update never leaves
                    // DownloadManager blocking downloads and installs; the refresh paths toggle
                    // the same flag on the same singleton.
                    DownloadManager.GetInstance().WaitForPopulate = false;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called from the session request processing thread and startup
        /// </summary>
        /// <param name="readOnlySettings"></param>
        /// <returns></returns>
        public bool Load(ISettingsRead readOnlySettings)
        {
            // Returns true only when session.xml was read and deserialized. Every failure path
            // sets _session to null and returns false, leaving the caller to create a new session:
            // an unsafe file, a missing file, a read error or a data contract mismatch all count
            // as failure.
            try
            {
                string dataDir = readOnlySettings.GetDsaDataDirectory();
                string serializedSessionFile = Path.Combine(dataDir, SESSION_FILENAME);

                try
                {
                    // The file must be reported safe or absent before it is opened; any other
                    // verdict, or an exception from the check itself, makes the session start
                    // fresh.
                    PathSafetyEnum isSafe = _fileSystemSafety.IsFileSafe(serializedSessionFile, false);
                    if (isSafe != PathSafetyEnum.SafeOrDoesNotExist)
                    {
                        // The file isn't safe to load an existing session from. A new session will be created instead.
                        _logging.TraceError($"Failed to deserialize session because {serializedSessionFile} is not safe {isSafe}", GetType(), nameof(Load));
                        _session = null;
                        return false;
                    }
                }
                catch (Exception e)
                {
                    _logging.TraceError($"Failed to deserialize session because exception testing file safety", e, GetType(), nameof(Load));
                    _session = null;
                    return false;
                }

                // A missing file is the normal first-run case and is logged only as a warning.
                if (!File.Exists(serializedSessionFile))
                {
                    // No session does not equal error.
                    _logging.TraceWarning($"Failed to deserialize session because {serializedSessionFile} does not exist", GetType(), nameof(Load));
                    _session = null;
                    return false;
                }

                // This will throw an exception if the config has changed in the meantime and we fail to load
                // the serialized session file. That's OK though
                using (var f = new FileStream(serializedSessionFile, FileMode.Open))
                {
                    var quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxStringContentLength = 32 * 1024; // Because we may have a bunch of localized logo URLs
                    using (var dictionaryReader = XmlDictionaryReader.CreateTextReader(f, quotas))
                    {
                        DataContractSerializer deserializer = new DataContractSerializer(typeof(Session));
                        // With verifyObjectName true, ReadObject requires the root element to
                        // match the Session data contract; a file that does not match throws and
                        // lands in the outer catch.
                        _session = (Session)deserializer.ReadObject(dictionaryReader, true);
                        if (_session.State == SessionState.Ready)
                        {
                            // The ready detail is not serialized
                            _session.ReadySessionStateDetail = ReadySessionStateDetail.None;
                        }
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // This will throw an exception if the config has changed in the meantime and we fail to load
                // the serialized session file. That's OK though
                _logging.TraceError($"Failed to deserialize session", e, GetType(), nameof(Load));
                Telemetry.RecordException(e, GetType(), false, nameof(Load));
                _session = null;
                return false;
            }
        }

        // Called by the session request processing thread or during OnStop before we exit
        public bool Save(ISettingsRead readOnlySettings)
        {
            // Writes only when something changed since the last successful save. The whole
            // check-and-write holds _sessionSaveLock, so no setter can modify the session
            // mid-write, and a Save from OnStop cannot overlap one from the processor.
            lock (_sessionSaveLock)
            {
                if (_dirty)
                {
                    string serializedSessionFile = null;
                    bool saved = false;
                    try
                    {
                        // Decided once per save: within an hour of the last recorded failure, the
                        // safety checks and the early-return branches skip their error logging.
                        // The final catch logs regardless.
                        bool saveSilently = ShouldSaveFailSilently();

                        var dataDir = readOnlySettings.GetDsaDataDirectory();
                        // The directory must be reported Safe exactly, while the file check below
                        // also accepts SafeOrDoesNotExist.
                        PathSafetyEnum dataDirSafety = _fileSystemSafety.IsDirectorySafe(dataDir, saveSilently);
                        if (dataDirSafety != PathSafetyEnum.Safe)
                        {
                            if (!saveSilently)
                            {
                                _logging.TraceError($"Failed to serialize session because data directory is not safe {dataDirSafety}", GetType(), nameof(Save));
                            }
                            return false;
                        }

                        // A missing data directory is created together with the program's other
                        // directories and files; if that fails the session stays dirty and the
                        // next Save tries again.
                        if (!Directory.Exists(dataDir))
                        {
                            if (!_fileSystemSafety.CreateOrVerifyDsaDirectoriesAndFiles(readOnlySettings, saveSilently))
                            {
                                if (!saveSilently)
                                {
                                    _logging.TraceError($"Failed to serialize session because data directory does not exist and cannot be created", GetType(), nameof(Save));
                                }
                                return false;
                            }
                        }

                        serializedSessionFile = Path.Combine(dataDir, SESSION_FILENAME);

                        try
                        {
                            // The file may already exist from an earlier save; it has to be safe
                            // or absent before being overwritten.
                            PathSafetyEnum fileSafety = _fileSystemSafety.IsFileSafe(serializedSessionFile, saveSilently);
                            if (fileSafety != PathSafetyEnum.SafeOrDoesNotExist)
                            {
                                if (!saveSilently)
                                {
                                    _logging.TraceError($"Failed to serialize session because file is not safe {fileSafety}", GetType(), nameof(Save));
                                }
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            if (!saveSilently)
                            {
                                _logging.TraceError($"Failed to serialize session because exception testing file safety", e, GetType(), nameof(Save));
                            }
                            return false;
                        }

                        // FileMode.Create replaces any existing content. The XmlWriter and the
                        // stream are closed before saved is set, so an error while writing is
                        // caught below and leaves _dirty set.
                        using (var f = new FileStream(serializedSessionFile, FileMode.Create))
                        {
                            using (XmlWriter writer = XmlWriter.Create(f, new XmlWriterSettings()))
                            {
                                DataContractSerializer serializer = new DataContractSerializer(typeof(Session));
                                serializer.WriteObject(writer, _session);
                            }
                        }
                        // saved becomes true only after the writer and stream closed without
                        // error, and the finally block clears _dirty only then; every early return
                        // and exception leaves the session dirty for the next call.
                        saved = true;
                        return true;
                    }
                    catch (Exception e)
                    {
                        _logging.TraceError("Failed to serialize session", e, GetType(), nameof(Save));
                        Telemetry.RecordException(e, GetType(), false, nameof(Save));
                        return false;
                    }
                    finally
                    {
                        if (saved)
                        {
                            _dirty = false;
                        }
                    }
                }
                else
                {
                    // Nothing changed since the last successful save, so nothing is written and
                    // the call counts as success.
                    return true;
                }
            }
        }

        /// <summary>
        /// Called from StartSession
        /// </summary>
        /// <returns></returns>
        internal async Task<OnStartResult> OnStart(ISettings settings, DetectedOperatingSystem detectedOperatingSystem)
        {
            ////////////////////////
            // Initial state
            ////////////////////////
            var initialSessionState = SessionState.StartingUp;
            // Startup sequence: load or create the session, open configuration data, look up the
            // OS for telemetry, then let StartActions populate. Returns NoInternet or
            // SessionNotStarted when no configuration data could be opened, otherwise whatever
            // StartActions returns. initialSessionState stays StartingUp unless a valid saved
            // session supplies its own state.
            bool invalidSession = false;
            bool noInternet = false;
            var cachedSettings = new CachedSettingsController(settings);
            var userLanguage = _localization.GetUserLanguageFromLanguageSetting(cachedSettings.GetLanguageSetting(), settings.GetSystemDefaultLanguage());
            // Load runs before any processor exists for this session, so no request can observe
            // the loaded object until RuntimeSetup below.
            if (Load(cachedSettings))
            {
                // There is a session to load from file
                string startupStateString;
                var reason = IsLoadedSessionValid(cachedSettings, detectedOperatingSystem, userLanguage, out startupStateString);
                if (reason == null)
                {
                    // The session is valid - capture the existing state of the session
                    ReadySessionStateDetail? ReadySessionStateDetailToIgnore;
                    ScanningSessionStateDetail? ScanningSessionStateDetailToIgnore;
                    // IsLoadedSessionValid has just accepted only Ready or WaitingForReboot, so
                    // one of those is captured here to choose the StartActions branch later.
                    initialSessionState = GetState(out ReadySessionStateDetailToIgnore, out ScanningSessionStateDetailToIgnore);
                    // Acknowledge we are starting up
                    SetStateStartingUp();
                    // The loaded session was put back into StartingUp and its old messages are
                    // dropped before the processor starts, so queued requests get Retry until
                    // StartActions sets the final state, and messages from the previous run do not
                    // reappear.
                    SetMessages(new ReadOnlyCollection<Message>(new List<Message>()));
                    // Only the valid-load path starts the processor here; the invalid path gets
                    // its processor from Create through CreateInternal.
                    RuntimeSetup();
                }
                else
                {
                    // The loaded session is not OK to use
                    invalidSession = true;
                    // Every reason except BadState is only logged as a warning. BadState is logged
                    // as an error and sent to telemetry together with the saved state text, such
                    // as Scanning or Error; details are not saved, so that text carries no suffix.
                    if (reason != InvalidSessionReason.BadState)
                    {
                        _logging.TraceWarning($"Invalid session on load: {reason}", GetType(), nameof(OnStart));
                    }
                    else
                    {
                        // Log an error with telemetry for the BadState reason.
                        _logging.TraceError($"Invalid session on load: {reason} ({startupStateString})", GetType(), nameof(OnStart));
                        Telemetry.RecordException(new SessionOnStartBadState((reason.ToString() + ':' + startupStateString)), GetType(), false, nameof(OnStart));
                    }
                }
            }
            else
            {
                // No session to load from file
                invalidSession = true;
            }
            // Create disposes any existing processor, builds a session in StartingUp and starts a
            // new processor, so both branches reach the code below with a running processor.
            if (invalidSession)
            {
                // Create a new session
                Create(userLanguage, cachedSettings, detectedOperatingSystem);
            }

            IConfigurationDataSource configurationDataSource = null;

            ////////////////////////
            // Get the config here.
            ////////////////////////
            Localization.SetThreadCulture(GetUserLanguage());
            string localizedStartupDate;
            string startupTime;
            GetFormattedDateAndTime(DateTime.Now, userLanguage, out localizedStartupDate, out startupTime);
            try
            {
                // Exceptions from here become messages rather than propagating: no internet, bad
                // data, a network error and any other failure each add their own category-Ninety
                // error, and configurationDataSource stays null.
                configurationDataSource = await InitializeConfigurationDataOnStartup(userLanguage, settings.GetSourceEnvironment());
            }
            catch (NoInternetException e)
            {
                // Remembered only to choose between the NoInternet and SessionNotStarted results
                // below.
                noInternet = true;
                _logging.TraceError("Initialize configuration data failed: no internet", e.InnerException, GetType(), nameof(OnStart));
                string noInternetDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataNoInternetStartup, localizedStartupDate, startupTime);
                AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataNoInternetStartup, Resources.SessionMessages.TitleNoConfigurationData, noInternetDescription);
            }
            catch (BadConfigurationDataException e)
            {
                _logging.TraceError("Initialize configuration data failed: bad configuration data", e.InnerException, GetType(), nameof(OnStart));
                Telemetry.RecordException(new SessionOnStartInitConfigDataFailed("BadConfigData:" + e.InnerException.Message), GetType(), false, nameof(OnStart));
                AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.InvalidConfigurationDataBadConfigStartup, Resources.SessionMessages.TitleInvalidConfigurationData, Resources.SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
            }
            catch (DownloadBinaryException e)
            {
                _logging.TraceError("Initialize configuration data failed: network error", e.InnerException, GetType(), nameof(OnStart));
                Telemetry.RecordException(new SessionOnStartInitConfigDataFailed("NetworkError:" + e.InnerException.Message), GetType(), false, nameof(OnStart));
                string networkErrorDescription = string.Format(Resources.SessionMessages.DescriptionNoConfigurationDataNetworkErrorStartup, localizedStartupDate, startupTime);
                AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.NoConfigurationDataNetworkErrorStartup, Resources.SessionMessages.TitleNoConfigurationData, networkErrorDescription);
            }
            catch (Exception e)
            {
                _logging.TraceError("Initialize configuration data failed", e, GetType(), nameof(OnStart));
                Telemetry.RecordException(new SessionOnStartInitConfigDataFailed(e.Message), GetType(), false, nameof(OnStart));
                AddOrReplaceSessionErrorMessage(MessageCategories.Ninety, MessageIds.ConfigurationDataFailure, Resources.SessionMessages.TitleNoConfigurationData, Resources.SessionMessages.DescriptionNoConfigurationData);
            }
            // No configuration data: Ready with no flags releases requests held by Retry during
            // StartingUp, the update list is cleared, the auto-check details are reset, and the
            // caller learns whether missing internet was the cause.
            if (configurationDataSource == null)
            {
                SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                SetUpdates(null);
                var autoCheckScanController = new AutoCheckScanController(settings);
                autoCheckScanController.SetAutoDetectDetails(-1, "");
                return noInternet ? OnStartResult.NoInternet : OnStartResult.SessionNotStarted;
            }

            ////////////////////////
            // Update OS details here, possibly using integration bridge-based detected OS
            ////////////////////////
            try
            {
                // The OS lookup only feeds telemetry. Every failure here is logged and recorded,
                // and startup continues to StartActions regardless.
                OsDetailsCollection dsaOperatingSystems = await configurationDataSource.GetOperatingSystems();

                DsaOperatingSystemController dsaOperatingSystemController = new DsaOperatingSystemController();

                // Matches the detected OS against the OS list from configuration data. A null
                // result means no entry matched or an input was missing, which the telemetry below
                // tries to tell apart.
                OsDetails computerDsaOperatingSystem = dsaOperatingSystemController.GetComputerDsaOperatingSystem(dsaOperatingSystems, detectedOperatingSystem);
                if (computerDsaOperatingSystem != null)
                {
                    Telemetry.SetOsId(computerDsaOperatingSystem.DsaId);
                }
                else
                {
                    _logging.TraceError("Failed to acquire computer DSA operating system", GetType(), nameof(OnStart));
                    try
                    {
                        if (dsaOperatingSystems == null)
                            Telemetry.RecordException(new SessionOsDetailsCollectionNullException(), GetType(), false, nameof(OnStart));

                        if (detectedOperatingSystem != null)
                            Telemetry.RecordException(new SessionGetComputerDsaOperatingSystemFailedException($"{detectedOperatingSystem.Version}, {detectedOperatingSystem.Build}, {detectedOperatingSystem.Is64Bit},{detectedOperatingSystem.IsServer}"), GetType(), false, nameof(OnStart));
                        else
                            Telemetry.RecordException(new SessionGetComputerDsaOperatingSystemFailedException("null detectedOs"), GetType(), false, nameof(OnStart));
                    }
                    catch (Exception os_ex)
                    {
                        Logging.TraceError("Error checking for null DsaOperatingSystems or DetectedOperatingSystem", os_ex, GetType(), nameof(OnStart));
                    }
                }
            }
            catch(Exception ex)
            {
                _logging.TraceError("Failed to get OS list from configuration data", ex, GetType(), nameof(OnStart));
                Telemetry.RecordException(new SessionOnStartOsDataError(ex.Message), GetType(), false, nameof(OnStart));
            }


            ////////////////////////
            // Run any needed state actions
            ////////////////////////
            return await StartActions(initialSessionState, settings, configurationDataSource);
        }

        /// <summary>
        /// Does an initialization of Configuration Data on start up by attempting to download the data followed by falling back to cache if available.
        /// </summary>
        /// <returns>The configuration data source to initialize the session with.</returns>
        internal async Task<IConfigurationDataSource> InitializeConfigurationDataOnStartup(UserLanguage userLanguage, SourceEnvironment sourceEnvironment)
        {
            // The URI is built from environment and language exactly as in Update and the refresh
            // paths, so the cache entry checked here is the one those paths use.
            var dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(sourceEnvironment, userLanguage);

            _logging.TraceInformation($"Initializing configuration data from {dataUri}", GetType(), nameof(InitializeConfigurationDataOnStartup));

            // True only when the bytes come from a cache read with no download error; only then is
            // a parse failure below answered with a fresh download.
            bool fromCacheWithoutError = false;
            var data = DsaApp.DownloadCache.GetBytes(dataUri);
            MemoryStream dataStream;
            // No cached copy: download and store in the cache. Download exceptions propagate to
            // OnStart, which turns them into messages.
            if (data == null)
            {
                dataStream = new MemoryStream(await DsaApp.Download.DownloadBinarySaveToCache(dataUri));
            }
            else if (DateTime.UtcNow.AddDays(-1.0) > data.LastRetrieved.DateTime)
            {
                // The cached copy was retrieved more than a day before DateTime.UtcNow: a fresh
                // copy is tried, and on a network failure the old bytes are kept with a
                // category-Sixty warning naming both the startup time and the cache time.
                string localizedStartupDate;
                string startupTime;
                GetFormattedDateAndTime(DateTime.Now, userLanguage, out localizedStartupDate, out startupTime);
                string localizedCachedDate;
                string cachedTime;
                GetFormattedDateAndTime(data.LastRetrieved.DateTime.ToLocalTime(), userLanguage, out localizedCachedDate, out cachedTime);

                try
                {
                    var wrapper = await DsaApp.Download.DownloadBinaryUsingCache(dataUri, true);
                    dataStream = new MemoryStream(wrapper.Content);
                    // wrapper.FromCache can still be true here; those bytes then count as a clean
                    // cache read for the retry rule below.
                    fromCacheWithoutError = wrapper.FromCache;
                }
                catch (NoInternetException e)
                {
                    _logging.TraceWarning("Failed to download fresh configuration data: no internet", e.InnerException, GetType(), nameof(InitializeConfigurationDataOnStartup));
                    string noInternetDescription = string.Format(Resources.SessionMessages.DescriptionStaleConfigurationDataNoInternetStartup, localizedStartupDate, startupTime, localizedCachedDate, cachedTime);
                    AddOrReplaceSessionWarningMessage(MessageCategories.Sixty, MessageIds.StaleConfigurationDataNoInternetStartup, Resources.SessionMessages.TitleStaleConfigurationData, noInternetDescription);
                    dataStream = new MemoryStream(data.Content);
                }
                catch (DownloadBinaryException e)
                {
                    _logging.TraceWarning("Failed to download fresh configuration data: network error", e.InnerException, GetType(), nameof(InitializeConfigurationDataOnStartup));
                    Telemetry.RecordException(new SessionOnStartInitConfigDataStaleFailed("NetworkError:" + e.InnerException.Message), GetType(), false, nameof(InitializeConfigurationDataOnStartup));
                    string networkErrorDescription = string.Format(Resources.SessionMessages.DescriptionStaleConfigurationDataNetworkErrorStartup, localizedStartupDate, startupTime, localizedCachedDate, cachedTime);
                    AddOrReplaceSessionWarningMessage(MessageCategories.Sixty, MessageIds.StaleConfigurationDataNetworkErrorStartup, Resources.SessionMessages.TitleStaleConfigurationData, networkErrorDescription);
                    dataStream = new MemoryStream(data.Content);
                }
            }
            else
            {
                // A cached copy younger than a day is used without any network call.
                dataStream = new MemoryStream(data.Content);
                fromCacheWithoutError = true;
            }
            IConfigurationDataSource configurationDataSource;
            try
            {
                configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);
            }
            catch (Exception e)
            {
                _logging.TraceError("Failed to create configuration data source", e, GetType(), nameof(InitializeConfigurationDataOnStartup));
                // A clean cache read that fails to parse gets one fresh download and a second
                // attempt. A second failure, or a failure on bytes that were just downloaded or
                // kept as a stale fallback, becomes BadConfigurationDataException, which OnStart
                // reports as invalid configuration data.
                if (fromCacheWithoutError)
                {
                    dataStream = new MemoryStream(await DsaApp.Download.DownloadBinarySaveToCache(dataUri));
                    try
                    {
                        configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);
                    }
                    catch (Exception ex)
                    {
                        throw new BadConfigurationDataException(null, ex);
                    }
                }
                else
                {
                    throw new BadConfigurationDataException(null, e);
                }
            }
            // Reached only with an opened source. LogMetadata swallows its own errors, but an
            // exception from GetSystemGatherTranslations propagates to OnStart's general catch.
            await LogMetadata(configurationDataSource);
            _template = configurationDataSource.GetSystemReportTemplate();
            _systemGatherTranslations = await configurationDataSource.GetSystemGatherTranslations();
            return configurationDataSource;
        }

        // Called from the DependencyAction Dispose() method
        public void OnStop()
        {
            // Stop the request processor thread so nothing tries to grab the _sessionSaveLock and do work.
            DisposeRequestProcessor();

            // This will stop _processRequestEvent from being signaled forever which might happen
            // if we're the last thing OnStop runs
            try
            {
                // The processor was stopped first, so no loop is waiting on the event when it is
                // disposed.
                _processRequestEvent?.Dispose();
            }
            catch
            {
            }

            // StopActions runs before the save so the file records a settled state: StartingUp or
            // Scanning becomes Error, an interrupted install becomes WaitingForReboot, and an
            // interrupted download becomes idle Ready. On the next start IsLoadedSessionValid
            // accepts the last two and rejects Error as BadState.
            StopActions();

            // Save the session state
            Save(new SettingsReadController());
        }

        /// <summary>
        /// Checks whether the session still matches the current settings
        /// </summary>
        /// <param name="userLanguage"></param>
        /// <returns></returns>
        internal InvalidSessionReason? IsSessionValidForSettings(UserLanguage userLanguage)
        {
            // Used by GetResults to decide whether cached results still match. Settings are read
            // fresh here instead of being passed in, and the checks run in a fixed order, so when
            // both language and environment differ the reason reported is WrongLanguage.
            var settings = new SettingsReadController();

            if (userLanguage != GetUserLanguage())
            {
                return InvalidSessionReason.WrongLanguage;
            }

            if (settings.GetSourceEnvironment() != GetSourceEnvironment())
            {
                return InvalidSessionReason.WrongSourceEnvironment;
            }

            if (settings.GetOverrideIntelDetection() != GetOverrideIntelDetection())
            {
                return InvalidSessionReason.WrongOverrideIntelDetection;
            }

            if (settings.GetBetaOptIn() != GetBetaOptIn())
            {
                return InvalidSessionReason.WrongBetaOptIn;
            }

            return null;
        }

        // Called from thhe session request processing thread
        internal InvalidSessionReason? IsLoadedSessionValid(ISettingsRead readOnlySettings, DetectedOperatingSystem detectedOperatingSystem, UserLanguage userLanguage, out string startupStateString)
        {
            // Checks a freshly loaded session in this order: program version, detected OS,
            // language, source environment, the detection override, then state. The first mismatch
            // is returned, and startupStateString is filled only for BadState.
            startupStateString = null;
            if (!IsSessionValidForRunningVersion())
            {
                return InvalidSessionReason.WrongSessionFileVersion;
            }

            if (detectedOperatingSystem != GetDetectedOperatingSystem())
            {
                return InvalidSessionReason.DifferentDetectedOS;
            }

            if (userLanguage != GetUserLanguage())
            {
                return InvalidSessionReason.WrongLanguage;
            }

            if (readOnlySettings.GetSourceEnvironment() != GetSourceEnvironment())
            {
                return InvalidSessionReason.WrongSourceEnvironment;
            }

            if (readOnlySettings.GetOverrideIntelDetection() != GetOverrideIntelDetection())
            {
                return InvalidSessionReason.WrongOverrideIntelDetection;
            }

            SessionState state;
            ReadySessionStateDetail? readySessionStateDetail;
            ScanningSessionStateDetail? scanningSessionStateDetails;
            state = GetState(out readySessionStateDetail, out scanningSessionStateDetails);

            // A saved Ready always passes, because Load resets its flags to None; a saved
            // WaitingForReboot passes too. A saved StartingUp, Scanning, SelfUpdating or Error
            // gives BadState with the plain state name, since details are not saved.
            if (((state == SessionState.Ready) && IsReadySessionStateDetailNone(readySessionStateDetail.Value)) || (state == SessionState.WaitingForReboot))
            {
                // Steady state ready, or waiting for a reboot after an install that was running when we stopped = OK
                return null;
            }
            else
            {
                // The deserialized session in an unknown state (because we will have Ready.None on a clean serialization)
                startupStateString = GetSessionStateString(state, readySessionStateDetail, scanningSessionStateDetails);
                return InvalidSessionReason.BadState;
            }
        }

        // Called from the session request processing thread
        internal async Task<OnStartResult> StartActions(SessionState initialSessionState, ISettings settings, IConfigurationDataSource configurationDataSource)
        {
            // Startup work for the captured state: delete leftover self-update installer files,
            // populate the session, build the tray report and update install history. Returns
            // SessionNotStarted when populate fails. The finally block sets Ready with no flags on
            // every path unless the session is SelfUpdating, and that releases the requests held
            // in Retry since OnStart.
            var state = initialSessionState;
            switch (state)
            {
                ////////////////////////
                // Delete self-update installer files left over from an earlier run, then populate the session.
                ////////////////////////
                case SessionState.StartingUp:
                case SessionState.Ready:
                case SessionState.WaitingForReboot:
                    var fileHelper = new FileSystemSafetyController(new FileSystemController());
                    // Clean up downloaded installer files
                    try
                    {
                        // Deletion errors are caught per file so one locked installer does not
                        // stop the rest; an error while listing the files skips the remaining
                        // cleanup but not the populate step.
                        var installers = SelfUpdateController.GetDownloadedInstallerFiles();
                        foreach (var installerFileInfo in installers)
                        {
                            try
                            {
                                if (fileHelper.SafeFileDelete(installerFileInfo.FullName))
                                {
                                    _logging.TraceInformation("Deleted " + installerFileInfo.FullName, GetType(), nameof(StartActions));
                                }
                            }
                            catch (Exception e)
                            {
                                _logging.TraceWarning("Failed to delete " + installerFileInfo.FullName, e, GetType(), nameof(StartActions));
                            }
                        }
                        // Clean up cached installer files
                        installers = SelfUpdateController.GetUpdateServiceInstallerFiles();
                        foreach (var installerFileInfo in installers)
                        {
                            try
                            {
                                if (fileHelper.SafeFileDelete(installerFileInfo.FullName))
                                {
                                    _logging.TraceInformation("Deleted " + installerFileInfo.FullName, GetType(), nameof(StartActions));
                                }
                            }
                            catch (Exception e)
                            {
                                _logging.TraceWarning("Failed to delete " + installerFileInfo.FullName, e, GetType(), nameof(StartActions));
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        _logging.TraceWarning("Failed to get downloaded installer files from %TEMP%", e, GetType(), nameof(StartActions));
                    }

                    ////////////////////////
                    // Try to populate the session.
                    ////////////////////////
                    try
                    {
                        // Populate runs for all three accepted states, so even a session resumed
                        // in WaitingForReboot is repopulated from the configuration data opened by
                        // OnStart.
                        var populateSessionController = new PopulateSessionController(this, _logging, false);
                        await populateSessionController.Initialize(configurationDataSource);
                        await populateSessionController.Populate(settings);

                        // Generate the report for persistent notifications and startup
                        var systemReportController = new SystemReportController(new SettingsReadController(), GetSystemGatherTranslations());
                        systemReportController.GenerateReport(GetScanResults(), GetUserLanguage(), GetSystemReportTemplate(), SystemReportOutputType.Tray);

                        // Startup and the after-install rescan use SetInstallationStatuses; the
                        // refresh path uses SetInstallationStatusesNoReboot instead.
                        DsaApp.InstallHistory.SetInstallationStatuses(GetScanResults());
                    }
                    catch (RulesEngineFailedToLoadException)
                    {
                        // Background data update itself failed
                        SetUpdates(null);
                        var autoCheckScanController = new AutoCheckScanController(settings);
                        autoCheckScanController.SetAutoDetectDetails(-1, "");
                        return OnStartResult.SessionNotStarted;
                    }
                    catch (Exception e)
                    {
                        // The exception is recorded and a category-Thirty scan-failure message
                        // added; the finally block still runs after the return value is chosen, so
                        // the state still becomes Ready.
                        _logging.TraceError("Failed to populate session", e, GetType(), nameof(StartActions));
                        Telemetry.RecordException(e, GetType(), false, nameof(StartActions));
                        AddOrReplaceSessionErrorMessage(MessageCategories.Thirty, MessageIds.ScanFailedStartup, Resources.SessionMessages.TitleScanFailure, Resources.SessionMessages.DescriptionScanFailure);

                        SetUpdates(null);
                        var autoCheckScanController = new AutoCheckScanController(settings);
                        autoCheckScanController.SetAutoDetectDetails(-1, "");
                        return OnStartResult.SessionNotStarted;
                    }
                    finally
                    {
                        ReadySessionStateDetail? stateDetailsToIgnore;
                        ScanningSessionStateDetail? scanDetailsToIgnore;
                        // Checked after populate, because self-update can start while populate
                        // runs and its state must not be overwritten.
                        if (GetState(out stateDetailsToIgnore, out scanDetailsToIgnore) != SessionState.SelfUpdating)
                        {
                            // Don't mess with the read state if we're self updating
                            SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                        }
                    }
                    break;
                // Only StartingUp, Ready and WaitingForReboot can come from OnStart; any other
                // state is recorded in telemetry, left unchanged, and still reported as
                // SessionStarted.
                default:
                    Telemetry.RecordException(new UnexpectedStartSessionState(initialSessionState.ToString()), GetType(), false, nameof(StartActions));
                    break;
            }
            return OnStartResult.SessionStarted;
        }

        /// <summary>
        /// Called from the session request processing thread
        /// </summary>
        internal void StopActions()
        {
            ReadySessionStateDetail? curStateDetail;
            ScanningSessionStateDetail? stateDetailsToIgnore;
            // Settles the state before OnStop saves it so the next start either resumes or
            // discards the session cleanly. SelfUpdating, WaitingForReboot and Error are left as
            // they are.
            SessionState curState = GetState(out curStateDetail, out stateDetailsToIgnore);

            switch (curState)
            {
                // We were in the middle of Scanning or Starting; just put us in an Error state.
                case SessionState.StartingUp:
                case SessionState.Scanning:
                    // An interrupted start or scan cannot be resumed, so Error is saved, which
                    // makes the next start build a new session.
                    SetStateError();
                    break;
                case SessionState.Ready:
                    // Installing takes priority over Downloading: with both flags set the session
                    // moves to WaitingForReboot and the downloading flag is dropped with the other
                    // details.
                    bool installing = IsReadySessionStateDetailInstalling(curStateDetail.Value);
                    if (installing)
                    {
                        // Set program state as waiting for reboot. We can leave all items installing -
                        // the flag will make sure the UI only shows waiting for reboot.
                        SetStateWaitingForReboot();

                        // Each install still marked Installing becomes Canceled and is added to
                        // the pending install history, which CreateInternal carries into later
                        // sessions.
                        UpdatePendingInstalls();
                    }
                    else
                    {
                        bool downloading = IsReadySessionStateDetailDownloading(curStateDetail.Value);
                        if (downloading)
                        {
                            // Download(s) failed due to service stop/reset.
                            // Reset ready detail to none.
                            SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The thread function. Only exits when _requestProcessorTask is canceled
        /// </summary>
        private void SessionRequestProcessor()
        {
            // Single consumer of _sessionRequests. Each pass snapshots the count, evaluates
            // requests from the front, and stops at the first one that gets a final verdict,
            // removing it and starting a new pass; requests answered Retry stay in place and are
            // evaluated again on every pass. A later request can therefore finish while an earlier
            // one is still held by Retry.
            while (true)
            {
                try
                {
                    // Checked at the top of each pass and after each Retry, so a cancel from
                    // DisposeRequestProcessor ends the loop within one pass or one 50 ms wait.
                    if (_requestProcessorCancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    // Do not hold _queueLock while processing or calls to SessionRequestWrapper will block/stall
                    // for the duration of that request. Or worse: deadlock!
                    int requestsCount;
                    lock (_queueLock)
                    {
                        // Only the count is read under the lock. New requests are appended at the
                        // end and only this loop removes entries, so indexes below the snapshot
                        // count stay valid after the lock is released.
                        requestsCount = _sessionRequests.Count;
                    }
                    for (int i = 0; i < requestsCount; i++)
                    {
                        // Accessing this without locking _queueLock is OK since we only enqueue at the end, and
                        // we only read from the worker thread.
                        var request = _sessionRequests[i];
                        // Sets ResultDetail and may change the session state, but the action
                        // itself runs later on the wrapper's task once CompletedEvent is set, so
                        // this loop moves on while the action is still running. The state changes
                        // made here, such as entering Scanning for a refresh, are what make later
                        // requests wait.
                        ProcessSessionRequest(request);
                        if (request.ResultDetail.ProcessingResult != SessionRequestProcessingResult.Retry)
                        {
                            // Dequeue the item, also when the processor is being disposed: the
                            // request's action (which may create a new session, and so dispose
                            // this processor) is already released, and a new processor must not
                            // run it again.
                            lock (_queueLock)
                            {
                                // The index still points at the same request, because nothing else
                                // removes entries while this loop runs.
                                _sessionRequests.RemoveAt(i);
                                _logging.TraceInformation($"Dequeued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestProcessor));
                            }
                            break;
                        }
                        // Allow us to exit quickly if the session request processor thread has been disposed between sessions requests.
                        if (_requestProcessorCancellationToken.IsCancellationRequested)
                        {
                            return;
                        }
                    }
                    bool retry;
                    bool pending;
                    lock (_queueLock)
                    {
                        // retry means some request is held and must be evaluated again soon.
                        // pending means a request arrived after the count snapshot or after the
                        // break and still has no ResultDetail; it is evaluated on the next pass
                        // without waiting.
                        retry = _sessionRequests.Any(r => r.ResultDetail?.ProcessingResult == SessionRequestProcessingResult.Retry);
                        // Requests that have not been processed yet are handled on the next pass
                        // without waiting.
                        pending = _sessionRequests.Any(r => r.ResultDetail == null);
                    }
                    if (pending)
                    {
                        continue;
                    }
                    // Held requests are polled every 50 ms, because a state change made by another
                    // thread does not set the event; otherwise the loop sleeps until a wrapper or
                    // DisposeRequestProcessor sets it.
                    if (retry)
                    {
                        // Try again shortly
                        _processRequestEvent.WaitOne(50);
                    }
                    else
                    {
                        // Wait for the thread to be given work
                        _processRequestEvent.WaitOne();
                    }
                }
                catch
                {
                }
            }
        }

        // Called from the session request processor thread
        private void ProcessSessionRequest(SessionRequest request)
        {
            // A request that already has ResultDetail was answered Retry on an earlier pass; this
            // flag keeps retries from logging on every 50 ms pass.
            bool isRetryPass = request.ResultDetail != null;

            try
            {
                ReadySessionStateDetail? stateDetailsDuringRequestProcessing;
                ScanningSessionStateDetail? scanningDetailsDuringRequestProcessing;
                // The state is captured once and stored in ResultDetail, so the Internal action
                // later sees the state as it was when the verdict was made, not the one set below.
                // A refresh therefore sees Ready, not Scanning.
                SessionState stateDuringRequestProcessing = GetState(out stateDetailsDuringRequestProcessing, out scanningDetailsDuringRequestProcessing);
                // A new detail object replaces the one from an earlier Retry pass, so
                // ProcessingResult starts from its default again on every pass.
                request.ResultDetail = new SessionRequestProcessingResultDetail
                {
                    StateDuringProcessing = stateDuringRequestProcessing,
                    ReadyStateDetailFlagsDuringProcessing = stateDetailsDuringRequestProcessing,
                    ScanningStateDetailDuringProcessing = scanningDetailsDuringRequestProcessing
                };
                if (isRetryPass == false)
                {
                    _logging.TraceInformation($"Processing request {request.Id} {request.Kind}. State = {GetSessionStateString(stateDuringRequestProcessing, stateDetailsDuringRequestProcessing, scanningDetailsDuringRequestProcessing)}", GetType(), nameof(ProcessSessionRequest));
                }
                // Use Retry to block until the session changes from StartingUp.
                if (stateDuringRequestProcessing == SessionState.StartingUp)
                {
                    // StartingUp holds every kind of request, progress queries and cancels
                    // included, until startup finishes.
                    request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                    return;
                }
                switch (request.Kind)
                {
                    // A background update runs only from idle Ready and moves the session to
                    // Scanning.GetNewConfigurationData before its action starts. While
                    // downloading, installing, scanning, waiting for reboot or self-updating it
                    // gets DoNotRun instead of Retry, so it is dropped rather than delayed.
                    case SessionRequestKind.BackgroundDataUpdate:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                                if (IsReadySessionStateDetailNone(stateDetailsDuringRequestProcessing.Value))
                                {
                                    SetStateScanning(ScanningSessionStateDetail.GetNewConfigurationData);
                                    request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                }
                                else
                                {
                                    request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.DoNotRun;
                                }
                                break;
                            case SessionState.Scanning:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.DoNotRun;
                                break;
                        }
                        break;
                    // Plain GetResults changes no state, so several can run at once; during a scan
                    // it waits through Retry.
                    case SessionRequestKind.GetResults:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                            case SessionState.Scanning:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                                break;
                        }
                        break;
                    // Every settings-change and refresh kind enters Scanning.None before its
                    // action runs, so other result, download and install requests wait until
                    // GetResultsRefreshInternal's finally block sets Ready again.
                    case SessionRequestKind.GetResultsBecauseOfLangChange:
                    case SessionRequestKind.GetResultsBecauseOfEnvChange:
                    case SessionRequestKind.GetResultsBecauseOfOverrideChange:
                    case SessionRequestKind.GetResultsRefresh:
                    case SessionRequestKind.GetResultsAfterInstallBecauseOfLangChange:
                    case SessionRequestKind.GetResultsBecauseOfBetaOptInChange:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                SetStateScanning(ScanningSessionStateDetail.None);
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                            case SessionState.Scanning:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                                break;
                        }
                        break;
                    case SessionRequestKind.GetResultsAfterInstall:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                // The after-install rescan enters Scanning with the
                                // GetNewConfigurationData detail, the same detail a background
                                // update uses.
                                SetStateScanning(ScanningSessionStateDetail.GetNewConfigurationData);
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                            case SessionState.Scanning:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                                break;
                        }
                        break;
                    case SessionRequestKind.StartDownloads:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                // Downloads and installs add their flag to Ready instead of
                                // replacing it, so one can start while the other runs. From
                                // WaitingForReboot or SelfUpdating this also moves the session
                                // back to Ready.
                                SetStateReadyAddFlag(ReadySessionStateDetail.Downloading);
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                            case SessionState.Scanning:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                                break;
                        }
                        break;
                    case SessionRequestKind.StartInstalls:
                         switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                SetStateReadyAddFlag(ReadySessionStateDetail.Installing);
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                            case SessionState.Scanning:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                                break;
                        }
                        break;
                    // Progress queries and cancels run in every state except StartingUp, Scanning
                    // included, so a cancel is not held up by a running scan.
                    case SessionRequestKind.ReportDownloadStatus:
                    case SessionRequestKind.CancelDownload:
                    case SessionRequestKind.GetInstallProgress:
                    case SessionRequestKind.CancelInstall:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.Scanning:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                        }
                        break;
                    // These read or report data without changing state and wait only while a scan
                    // runs.
                    case SessionRequestKind.GetResultsRefreshAfterUpgrade:
                    case SessionRequestKind.ReportInstallStatus:
                    case SessionRequestKind.GetComponentConfiguration:
                        switch (stateDuringRequestProcessing)
                        {
                            case SessionState.Ready:
                            case SessionState.WaitingForReboot:
                            case SessionState.SelfUpdating:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.RunImmediately;
                                break;
                            case SessionState.Scanning:
                                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Retry;
                                break;
                        }
                        break;

                }
            }
            catch (Exception e)
            {
                // The exception becomes an Error verdict and the request is still released below;
                // each Internal action then decides what Error means. Several throw
                // SessionRequestProcessingException, the result actions return cached results or
                // null, and the external-API progress actions ignore it.
                _logging.TraceError($"Failed to process request {request.Id} {request.Kind}", e, GetType(), nameof(ProcessSessionRequest));
                //
                // If processing a request threw, mark it as failed in case someone is waiting for the result.
                //
                request.ResultDetail.ProcessingResult = SessionRequestProcessingResult.Error;
                Telemetry.RecordException(e, GetType(), false, nameof(ProcessSessionRequest));
            }
            finally
            {
                // Only a final verdict sets CompletedEvent and lets the waiting task run the
                // action; a Retry keeps that task blocked.
                if (request.ResultDetail.ProcessingResult != SessionRequestProcessingResult.Retry)
                {
                    request.CompletedEvent.Set();
                }
                if ((request.ResultDetail.ProcessingResult != SessionRequestProcessingResult.Retry) || (isRetryPass == false))
                {
                    // If we're done then always log it. For retries, log only the first time and not on every retry.
                    _logging.TraceInformation($"Request {request.Id} {request.Kind} processed: {request.ResultDetail.ProcessingResult}", GetType(), nameof(ProcessSessionRequest));
                }
            }
        }

        ////////////////////////
        // Queue a request and return a task that runs the action once the request has been processed
        ////////////////////////

        private Task<TResult> SessionRequestWrapper<TResult, T1, T2, T3, T4, T5>(SessionRequestKind requestKind, Func<SessionRequestProcessingResultDetail, T1, T2, T3, T4, T5, TResult> requestAction, T1 parameter1, T2 parameter2, T3 parameter3, T4 parameter4, T5 parameter5)
        {
            // Queues a request and returns a task that blocks a thread-pool thread on
            // CompletedEvent, then runs requestAction with the verdict stored in ResultDetail.
            // CompletedEvent is an AutoResetEvent, so a Set that happens before the task reaches
            // WaitOne stays pending until it waits. Exceptions from the action fault the returned
            // task. The other overloads below repeat these steps for other argument counts and for
            // sync or async actions.
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(() =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    return requestAction(request.ResultDetail, parameter1, parameter2, parameter3, parameter4, parameter5);
                }
                finally
                {
                    // Disposed once the action returns or throws; the processor sets the event
                    // only once per request, before this point.
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            // This wakes the processor. AutoResetEvent stores one signal, so Sets that arrive
            // while the processor is busy wake it once; it takes every waiting request before it
            // waits again.
            _processRequestEvent.Set();
            return task;
        }

        /// <summary>
        /// Async form with four arguments, used by the result requests; the awaited action's result
        /// or exception flows into the returned task.
        /// </summary>
        private Task<TResult> SessionRequestWrapper<TResult, T1, T2, T3, T4>(SessionRequestKind requestKind, Func<SessionRequestProcessingResultDetail, T1, T2, T3, T4, Task<TResult>> requestAction, T1 parameter1, T2 parameter2, T3 parameter3, T4 parameter4)
        {
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(async () =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    return await requestAction(request.ResultDetail, parameter1, parameter2, parameter3, parameter4);
                }
                finally
                {
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            _processRequestEvent.Set();
            return task;
        }

        private Task<TResult> SessionRequestWrapper<TResult, T1, T2, T3>(SessionRequestKind requestKind, Func<SessionRequestProcessingResultDetail, T1, T2, T3, Task<TResult>> requestAction, T1 parameter1, T2 parameter2, T3 parameter3)
        {
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(async () =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    return await requestAction(request.ResultDetail, parameter1, parameter2, parameter3);
                }
                finally
                {
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            _processRequestEvent.Set();
            return task;
        }

        /// <summary>
        /// Async form with no arguments or result, used by BackgroundDataUpdate to queue
        /// _backgroundDataUpdateInternal.
        /// </summary>
        private Task SessionRequestWrapper(SessionRequestKind requestKind, Func<SessionRequestProcessingResultDetail, Task> requestAction)
        {
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(async () =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    await requestAction(request.ResultDetail);
                }
                finally
                {
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            _processRequestEvent.Set();
            return task;
        }

        /// <summary>
        /// Synchronous form with a result and no arguments, used by the download and install
        /// progress queries.
        /// </summary>
        private Task<TResult> SessionRequestWrapper<TResult>(SessionRequestKind requestKind, Func<SessionRequestProcessingResultDetail, TResult> requestAction)
        {
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(() =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    return requestAction(request.ResultDetail);
                }
                finally
                {
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            _processRequestEvent.Set();
            return task;
        }

        /// <summary>
        /// Single-argument action form, used by the cancel requests and StartInstalls.
        /// </summary>
        private Task SessionRequestWrapper<T1>(SessionRequestKind requestKind, Action<SessionRequestProcessingResultDetail, T1> requestAction, T1 parameter1)
        {
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(() =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    requestAction(request.ResultDetail, parameter1);
                }
                finally
                {
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            _processRequestEvent.Set();
            return task;
        }

        /// <summary>
        /// Two-argument action form, used by StartDownloads.
        /// </summary>
        private Task SessionRequestWrapper<T1, T2>(SessionRequestKind requestKind, Action<SessionRequestProcessingResultDetail, T1, T2> requestAction, T1 parameter1, T2 parameter2)
        {
            var request = new SessionRequest { Kind = requestKind, CompletedEvent = new AutoResetEvent(false) };
            var task = Task.Run(() =>
            {
                try
                {
                    request.CompletedEvent.WaitOne();
                    requestAction(request.ResultDetail, parameter1, parameter2);
                }
                finally
                {
                    request?.CompletedEvent?.Dispose();
                }
            });
            lock (_queueLock)
            {
                _sessionRequests.Add(request);
                _logging.TraceInformation($"Queued request {request.Id} {request.Kind}", GetType(), nameof(SessionRequestWrapper));
            }
            _processRequestEvent.Set();
            return task;
        }

        /// <summary>
        /// Worked case: cached data on an existing session with LastRun 30 hours ago gives true;
        /// LastRun 5 hours ago gives false. LastRun is compared with DateTime.UtcNow, so it has to
        /// be stored as UTC.
        /// </summary>
        internal static bool ShouldPopulate(bool fromCache, bool newSessionCreated, DateTime? lastRun)
        {
            if (!fromCache || newSessionCreated || !lastRun.HasValue)
            {
                return true;
            }
            // The session was already loaded from cached data - still re-check if the last run is more than a day old.
            return (lastRun.Value <= DateTime.UtcNow.AddHours(-24));
        }

        /// <summary>
        /// If we return false, we want to call BackgroundDataUpdate later but not right now.
        /// Wait at least 15 minutes in between runs to avoid a runaway refresh loop.
        /// </summary>
        public bool ReadyToRun(DateTime checkTimeUtc)
        {
            // Worked case at 10:20 UTC: a last check at 10:10 gives false, since 10:25 is later; a
            // last check at 10:00 with a last run at 10:06 gives false, since 10:21 is later; a
            // last check at 10:00 with a last run at 10:04 gives true. A null LastRun skips the
            // second test.
            if (GetBackgroundUpdateLastCheck().AddMinutes(15) > checkTimeUtc)
            {
                // You asked too recently
                return false;
            }

            var lastRun = GetLastRun();
            if (lastRun != null && lastRun.Value.AddMinutes(15) > checkTimeUtc)
            {
                // If we ran recently, don't run again
                return false;
            }
            // If it's already time to run again, run!
            return true;
        }

        /// <summary>
        /// Used before each forced download in RefreshAndRepopulate; a settings read failure gives
        /// 0 remaining and therefore false.
        /// </summary>
        public bool CanResultsRefresh(DateTime currentTime, ISettings settings, IBuildKind buildKind)
        {
            return GetRemainingRefreshes(currentTime, settings, buildKind) > 0;
        }

       /// <summary>
       /// Counts one forced refresh. Worked case: a stored refresh on an earlier day sets the count
       /// to 1; a stored refresh today with count 4 sets it to 5. The stored ticks are then set to
       /// currentTime, so GetRemainingRefreshes sees today's date next time.
       /// </summary>
       public void IncrementResultsRefreshStatus(DateTime currentTime, ISettings settings)
        {
            // Get the refresh date which may not be today.
            DateTime refreshDate = new DateTime(settings.GetResultsRefreshTicks()).Date;

            if (refreshDate != currentTime.Date)
            {
                // It's a new day, we reset the refresh count and set the counter to 1.
                settings.SetResultsRefreshCount(1);
            }
            else
            {
                // It's the same date, increment the refresh count.
                int refreshCount = settings.GetResultsRefreshCount();
                settings.SetResultsRefreshCount(refreshCount + 1);
            }
            // Update the registry to set the last refresh date to today.
            settings.SetResultsRefreshTicks(currentTime.Ticks);
        }



        #region Session requests

        ////////////////////////
        // Internal functions enqueued as session requests (to deal with changing session state)
        ////////////////////////

        // The request processor decides from the session state whether a request runs, is retried or is not run,
        // and the Internal function then acts on that processing result.

        internal async Task BackgroundDataUpdate()
        {
            // The state is checked here and again in the processor: this early check avoids
            // queuing work that would only be dropped, and the processor's check covers state
            // changes while the request waits in the queue.
            var startTime = DateTime.UtcNow;

            // Read this before deciding to queue a request since we may already be in the state and don't need to run the request.
            ReadySessionStateDetail? readyStateDetail;
            ScanningSessionStateDetail? scanStateDetailsToIgnore;
            SessionState state = GetState(out readyStateDetail, out scanStateDetailsToIgnore);
            // ReadyToRun applies the 15-minute gaps after the last check and after the last run,
            // both measured from startTime.
            if ((state == SessionState.Ready) && (readyStateDetail == ReadySessionStateDetail.None) && ReadyToRun(startTime))
            {
                // Awaits the action, so the caller's task completes only after Update has run or
                // been skipped, and exceptions from Update reach the caller.
                await SessionRequestWrapper(SessionRequestKind.BackgroundDataUpdate, _backgroundDataUpdateInternal);
            }
        }

        internal async Task BackgroundDataUpdateInternal(SessionRequestProcessingResultDetail requestResultDetail)
        {
            // A read-write SettingsController, because Update may write auto-check details through
            // AutoCheckScanController.
            ISettings settings = new SettingsController();

            // The processor releases the request in these cases too, so the action must return
            // without touching the session.
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.DoNotRun || requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                // The session was not Ready, or processing failed. Just ignore it
                return;
            }
            await Update(settings);
        }

        internal void DeleteOldDownloads()
        {
            // Prunes the downloads directory while the session is Ready, including Ready with
            // Downloading. Files whose names match a session update's FileName or its in-progress
            // name, ignoring case, are kept; every other file and every subdirectory is deleted.
            // Nothing is deleted when the folder is not reported Safe, and each delete failure is
            // only logged.
            var state = GetState(out _, out _);

            // Don't actively delete when the state is anything but ready, which means the session is basically idle
            if (state != SessionState.Ready)
            {
                return;
            }

            FileSystemSafetyController fsc = new FileSystemSafetyController(new FileSystemController());
            ISettingsRead settings = new SettingsReadController();
            string folder = settings.GetDownloadsDirectory();

            // Verify that the downloads folder is safe before touching its contents.
            if (PathSafetyEnum.Safe != fsc.IsDirectorySafe(folder, false))
            {
                return;
            }

            // Make an untrusted directory object
            DirectoryInfo di;
            try
            {
                // Any exception creating the DirectoryInfo ends the method without deleting.
                di = new DirectoryInfo(folder);
            }
            catch
            {
                return;
            }

            // Get all updates of the session
            ReadOnlyCollection<UpdateInstall> sessionUpdates;
            try
            {
                sessionUpdates = GetUpdatesForInstall();
            }
            catch
            {
                return;
            }
            // A null update list means the session was not populated; with no names to match,
            // every file would be deleted, so the method stops.
            if (sessionUpdates == null)
            {
                return;
            }
            // Delete files that aren't relevant
            foreach (var file in di.EnumerateFiles())
            {
                // Don't delete files that are in the session list, nor their in-progress downloads.
                if (sessionUpdates.Any(u => file.Name.Equals(u.FileName, StringComparison.OrdinalIgnoreCase)
                || file.Name.Equals(DownloadJobController.GetInProgressFilename(u.FileName), StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                // Fail silently on the delete
                try
                {
                    // Uses the controller's injected file-system safety object for files, while
                    // subdirectories below go through the locally created
                    // FileSystemSafetyController.
                    bool deleted = _fileSystemSafety.SafeFileDelete(file);
                    if (deleted)
                    {
                        Intel.DSA.CommonCore.Helpers.CrossSolutionCommon.SafeLogInfo("Deleted file: " + file.Name, GetType(), nameof(DeleteOldDownloads));
                    }
                    else
                    {
                        Intel.DSA.CommonCore.Helpers.CrossSolutionCommon.SafeLogInfo("Did not delete file: " + file.Name, GetType(), nameof(DeleteOldDownloads));
                    }
                }
                catch (Exception ex)
                {
                    Intel.DSA.CommonCore.Helpers.CrossSolutionCommon.SafeLogError($"Exception attempting to delete file: {file.Name}, {ex.ToString()}", GetType(), nameof(DeleteOldDownloads));
                }
            }

            // Delete directories
            foreach (var subDi in di.EnumerateDirectories())
            {
                try
                {
                    bool deleted = fsc.SafeDirectoryDelete(subDi, true);
                    if (deleted)
                    {
                        Intel.DSA.CommonCore.Helpers.CrossSolutionCommon.SafeLogInfo("Deleted dir: " + subDi.Name, GetType(), nameof(DeleteOldDownloads));
                    }
                    else
                    {
                        Intel.DSA.CommonCore.Helpers.CrossSolutionCommon.SafeLogInfo("Did not delete dir: " + subDi.Name, GetType(), nameof(DeleteOldDownloads));
                    }
                }
                catch (Exception ex)
                {
                    Intel.DSA.CommonCore.Helpers.CrossSolutionCommon.SafeLogError($"Exception attempting to delete dir: {subDi.Name}, {ex.ToString()}", GetType(), nameof(DeleteOldDownloads));
                }
            }
        }

        /// <summary>
        /// Chooses between cached results and a rebuild of the session. SelfUpdating skips the
        /// queue entirely. Otherwise IsSessionValidForSettings picks the request kind: a match
        /// queues GetResults, and a language, environment, override or beta mismatch is recorded in
        /// telemetry and queues a refresh of the matching kind; every refresh kind runs
        /// GetResultsRefreshInternal.
        /// </summary>
        internal async Task<ScanResults> GetResults(UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge, ISettings settings, bool autoInstallAllowed)
        {
            ReadySessionStateDetail? curStateDetail;
            ScanningSessionStateDetail? stateDetailsToIgnore;
            SessionState curState = GetState(out curStateDetail, out stateDetailsToIgnore);
            if (curState == SessionState.SelfUpdating)
            {
                // Just return cached data
                return GetScanResults(historyPageSize, true);
            }

            // A call to GetResults either matches the existing session (ie just return session data) or not
            // (ie refresh and repopulate the session).
            var invalidSessionReason = IsSessionValidForSettings(userLanguage);
            if (invalidSessionReason == null)
            {
                // autoInstallAllowed is passed only here; a refresh path never reports auto-start
                // installs.
                return await SessionRequestWrapper(SessionRequestKind.GetResults, GetResultsInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings, autoInstallAllowed);
            }
            else if (invalidSessionReason == InvalidSessionReason.WrongLanguage)
            {
                Telemetry.RecordException(new SessionWrongLanguageException(), GetType(), fromIntegrationBridge, nameof(GetResults));
                return await SessionRequestWrapper(SessionRequestKind.GetResultsBecauseOfLangChange, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
            else if (invalidSessionReason == InvalidSessionReason.WrongSourceEnvironment)
            {
                Telemetry.RecordException(new SessionWrongSourceEnvironmentException(), GetType(), fromIntegrationBridge, nameof(GetResults));
                return await SessionRequestWrapper(SessionRequestKind.GetResultsBecauseOfEnvChange, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
            else if (invalidSessionReason == InvalidSessionReason.WrongOverrideIntelDetection)
            {
                Telemetry.RecordException(new SessionWrongOverrideIntelDetectionException(), GetType(), fromIntegrationBridge, nameof(GetResults));
                return await SessionRequestWrapper(SessionRequestKind.GetResultsBecauseOfOverrideChange, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
            else if (invalidSessionReason == InvalidSessionReason.WrongBetaOptIn)
            {
                Telemetry.RecordException(new SessionWrongBetaOptInException(), GetType(), fromIntegrationBridge, nameof(GetResults));
                return await SessionRequestWrapper(SessionRequestKind.GetResultsBecauseOfBetaOptInChange, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
            else
            {
                // Any other reason is handled like a language change.
                return await SessionRequestWrapper(SessionRequestKind.GetResultsBecauseOfLangChange, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
        }

        /// <summary>
        /// Runs after a GetResults verdict and switches on the state captured when the verdict was
        /// made. Ready with download or install flags returns results as they stand; idle Ready
        /// first rechecks which updates are already on disk and only then may hand out the one-shot
        /// auto-start install. An Error verdict, or a state not listed, gives null.
        /// </summary>
        private ScanResults GetResultsInternal(SessionRequestProcessingResultDetail requestResultDetail, UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge, ISettings settings, bool autoInstallAllowed)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                // Processing the request failed
                return null;
            }
            switch (requestResultDetail.StateDuringProcessing)
            {
                case SessionState.Ready:
                    // Clear hidden status before sending these results so that the UI gets up to date data.
                    SetHiddenStatusAllUpdates();
                    SetHiddenStatusAllMessages();
                    // .Value is read without a null check because every Ready state carries a
                    // non-null flag set.
                    bool isInstalling = IsReadySessionStateDetailInstalling(requestResultDetail.ReadyStateDetailFlagsDuringProcessing.Value);
                    bool isDownloading = IsReadySessionStateDetailDownloading(requestResultDetail.ReadyStateDetailFlagsDuringProcessing.Value);
                    if (isInstalling && isDownloading)
                    {
                        return GetScanResults(historyPageSize, true);
                    }
                    else if (isInstalling)
                    {
                        return GetScanResults(historyPageSize, true);
                    }
                    else if (isDownloading)
                    {
                        return GetScanResults(historyPageSize, true);
                    }
                    else
                    {
                        // Not doing eg Install/Download, but we're in ready state with cached results, run IsDownloaded() on all updates
                        SetIsDownloadedAllUpdates(settings, fromIntegrationBridge);
                        // GetScanResultsAutoStartInstallAllowed reads and then clears the
                        // auto-start pair, so only the first idle GetResults after it was set
                        // reports it.
                        if (autoInstallAllowed)
                        {
                            return GetScanResultsAutoStartInstallAllowed(historyPageSize, true);
                        }
                        else
                        {
                            return GetScanResults(historyPageSize, true);
                        }
                    }
                // WaitingForReboot refreshes download and hidden status like idle Ready but never
                // offers auto-start.
                case SessionState.WaitingForReboot:
                    SetIsDownloadedAllUpdates(settings, fromIntegrationBridge);
                    SetHiddenStatusAllUpdates();
                    SetHiddenStatusAllMessages();
                    return GetScanResults(historyPageSize, true);
                case SessionState.SelfUpdating:
                    return GetScanResults(historyPageSize, true);
            }
            return null;
        }

        /// <summary>
        /// User-requested refresh. SelfUpdating returns cached results without queuing; otherwise
        /// the request is queued, and the daily budget in RefreshAndRepopulate decides whether new
        /// data is downloaded.
        /// </summary>
        internal async Task<ScanResults> GetResultsRefresh(UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge, ISettings settings)
        {
            ReadySessionStateDetail? readyStateDetailToIgnore;
            ScanningSessionStateDetail? scanStateDetailToIgnore;
            SessionState state = GetState(out readyStateDetailToIgnore, out scanStateDetailToIgnore);
            if (state == SessionState.SelfUpdating)
            {
                // Just return cached data
                return GetScanResults(historyPageSize, true);
            }
            return await SessionRequestWrapper(SessionRequestKind.GetResultsRefresh, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
        }

        /// <summary>
        /// Rebuilds the session and repopulates it. Every path returns results, falling back to the
        /// current, possibly empty, session on error. The finally block always returns the session
        /// to Ready with no flags and unblocks downloads, which also releases requests held by
        /// Retry during the rebuild.
        /// </summary>
        private async Task<ScanResults> GetResultsRefreshInternal(SessionRequestProcessingResultDetail requestResultDetail, UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge, ISettings settings)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                // Processing the request failed
                return GetScanResults(historyPageSize, true);
            }

            try
            {
                // Starts true, so results are reported as cached unless RefreshAndRepopulate
                // returns Completed.
                bool fromCache = true;
                // Blocks downloads and installs in DownloadManager while the update list is being
                // replaced.
                DownloadManager.GetInstance().WaitForPopulate = true;
                var cachedSettings = new CachedSettingsController(settings);
                // Runs on the request's task thread, not the processor's, so CreateInternal can
                // stop and restart the processor without waiting on itself. The new session keeps
                // the install flow, detected OS and pending install history.
                CreateSavingInstallState(userLanguage, cachedSettings, GetDetectedOperatingSystem(), GetInstallFlowController());

                try
                {
                    var refreshResult = await RefreshAndRepopulate(settings, userLanguage, fromIntegrationBridge);
                    // Failure is a return value, not an exception: the method continues with the
                    // new, still empty session and reports it as cached, carrying whatever error
                    // message RefreshAndRepopulate added.
                    fromCache = (refreshResult != RefreshResult.Completed);
                }
                catch (RulesEngineFailedToLoadException)
                {
                    SetUpdates(null);
                    var autoCheckScanController = new AutoCheckScanController(settings);
                    autoCheckScanController.SetAutoDetectDetails(-1, "");

                    return GetScanResults(historyPageSize, true);
                }
                catch (Exception e)
                {
                    _logging.TraceError("Failed to populate session", e, GetType(), nameof(GetResultsRefreshInternal));
                    Telemetry.RecordException(e, GetType(), false, nameof(GetResultsRefreshInternal));
                    AddOrReplaceSessionErrorMessage(MessageCategories.Thirty, MessageIds.ScanFailedRefresh, Resources.SessionMessages.TitleScanFailure, Resources.SessionMessages.DescriptionScanFailure);

                    SetUpdates(null);
                    var autoCheckScanController = new AutoCheckScanController(settings);
                    autoCheckScanController.SetAutoDetectDetails(-1, "");

                    return GetScanResults(historyPageSize, true);
                }

                ReadySessionStateDetail? curReadyStateDetail;
                ScanningSessionStateDetail? stateDetailsToIgnore;
                // Self-update may have begun during the refresh; the data is then returned without
                // touching install history or update flags.
                if (GetState(out curReadyStateDetail, out stateDetailsToIgnore) == SessionState.SelfUpdating)
                {
                    // Just return the data we have
                    return GetScanResults(historyPageSize, fromCache);
                }

                // Update install history from persisted action results.
                DsaApp.InstallHistory.SetInstallationStatusesNoReboot(GetScanResults());

                SetIsDownloadedAllUpdates(settings, fromIntegrationBridge);
                SetHiddenStatusAllUpdates();
                SetHiddenStatusAllMessages();

                return GetScanResults(historyPageSize, fromCache);
            }
            finally
            {
                // Runs on every path, including the early returns above, so a refresh never leaves
                // the new session in StartingUp.
                SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                // Re-enable install/download
                DownloadManager.GetInstance().WaitForPopulate = false;
            }
        }

        /// <summary>
        /// The same language rescans from the cached archive without downloading; a language change
        /// needs the full refresh under its own request kind.
        /// </summary>
        internal async Task<ScanResults> GetResultsAfterInstall(UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge, ISettings settings)
        {
            if (GetUserLanguage() == userLanguage)
            {
                return await SessionRequestWrapper(SessionRequestKind.GetResultsAfterInstall, GetResultsAfterInstallInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
            else
            {
                Telemetry.RecordException(new SessionWrongLanguageException(), GetType(), false, nameof(GetResultsAfterInstall));
                return await SessionRequestWrapper(SessionRequestKind.GetResultsAfterInstallBecauseOfLangChange, GetResultsRefreshInternal, userLanguage, historyPageSize, fromIntegrationBridge, settings);
            }
        }

        /// <summary>
        /// Rescans from the cached archive only. When the cache has no entry, data is null and
        /// reading data.Content throws, which the general catch turns into a ScanFailedAfterInstall
        /// message and cached results.
        /// </summary>
        private async Task<ScanResults> GetResultsAfterInstallInternal(SessionRequestProcessingResultDetail requestResultDetail, UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge, ISettings settings)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                // Processing the request failed
                return GetScanResults(historyPageSize, true);
            }

            try
            {
                // Redo the scan using the cached configuration data, ie don't try to re-download anything.
                var dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(), userLanguage);
                _logging.TraceInformation($"Getting cached configuration data for {dataUri}", GetType(), nameof(GetResultsAfterInstallInternal));
                var data = DsaApp.DownloadCache.GetBytes(dataUri);
                var dataStream = new MemoryStream(data.Content);
                var configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);

                // Reset all session messages
                SetMessages(new ReadOnlyCollection<Message>(new List<Message>()));

                // Populate session object
                var populateSessionController = new PopulateSessionController(this, _logging, fromIntegrationBridge);
                await populateSessionController.Initialize(configurationDataSource);
                await populateSessionController.Populate(settings);
            }
            catch (RulesEngineFailedToLoadException)
            {
                // Background data update itself failed
                SetUpdates(null);
                var autoCheckScanController = new AutoCheckScanController(settings);
                autoCheckScanController.SetAutoDetectDetails(-1, "");

                return GetScanResults(historyPageSize, true);
            }
            catch (Exception e)
            {
                _logging.TraceError("Failed to populate session", e, GetType(), nameof(GetResultsAfterInstallInternal));
                Telemetry.RecordException(e, GetType(), false, nameof(GetResultsAfterInstallInternal));
                AddOrReplaceSessionErrorMessage(MessageCategories.Thirty, MessageIds.ScanFailedAfterInstall, Resources.SessionMessages.TitleScanFailure, Resources.SessionMessages.DescriptionScanFailure);

                SetUpdates(null);
                var autoCheckScanController = new AutoCheckScanController(settings);
                autoCheckScanController.SetAutoDetectDetails(-1, "");

                return GetScanResults(historyPageSize, true);
            }
            // Update install history from persisted action results.
            DsaApp.InstallHistory.SetInstallationStatuses(GetScanResults());

            // After a successful rescan, install history, on-disk status and hidden status are
            // refreshed in that order before the results are built.
            SetIsDownloadedAllUpdates(settings, fromIntegrationBridge);
            SetHiddenStatusAllUpdates();
            SetHiddenStatusAllMessages();

            return GetScanResults(historyPageSize, true);
        }

        /// <summary>
        /// Checks every id against the session's update list before queuing anything. Any unknown
        /// id, or no update list at all, throws ArgumentException listing the unknown ids and
        /// queues nothing; otherwise the found updates are queued in the order given.
        /// </summary>
        internal async Task StartDownloads(IReadOnlyCollection<int> ids, bool fromIntegrationBridge)
        {
            var updates = GetUpdatesForDownload();
            var updatesToDownload = new List<UpdateDownload>(ids.Count);
            List<int> unknownIds = new List<int>();
            if (updates != null)
            {
                foreach (var id in ids)
                {
                    // The updates come from Cast over the stored list, so setting
                    // TelemetryDownloadAction below changes the session's own update objects.
                    var updateToDownload = updates.FirstOrDefault(u => u.Id == id);
                    if (updateToDownload != null)
                    {
                        if (fromIntegrationBridge)
                        {
                            updateToDownload.TelemetryDownloadAction = TelemetryEventUpdateAction.FromIntegrationBridge;
                        }
                        updatesToDownload.Add(updateToDownload);
                    }
                    else
                    {
                        unknownIds.Add(id);
                    }
                }
            }
            else
            {
                // No updates have been populated
                unknownIds.AddRange(ids);
            }
            if (unknownIds.Count != 0)
            {
                throw new ArgumentException("unknown ids: " + unknownIds.FlattenList(), nameof(ids));
            }
            // The processor adds the Downloading flag before the action runs; the returned task
            // completes once the downloads have been handed to DownloadManager.
            await SessionRequestWrapper(SessionRequestKind.StartDownloads, StartDownloadsInternal, updatesToDownload, fromIntegrationBridge);
        }

        private void StartDownloadsInternal(SessionRequestProcessingResultDetail requestResultDetail, List<UpdateDownload> updatesToDownload, bool fromIntegrationBridge)
        {
            // Throwing makes the caller's await fail rather than report success with nothing
            // started.
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                throw new SessionRequestProcessingException();
            }
            // Pushes LastRun 15 minutes forward, so a background update does not start a rescan
            // right after downloads begin.
            DelayBackgroundUpdate(new TimeSpan(0, 15, 0));
            DownloadManager.GetInstance().StartDownloads(new ReadOnlyCollection<UpdateDownload>(updatesToDownload), fromIntegrationBridge);
        }

        /// <summary>
        /// A null id means cancel every download and skips the check; a given id must be one
        /// DownloadManager is tracking.
        /// </summary>
        internal async Task CancelDownload(int? id)
        {
            // Note: We can't remove the download right away because the download code is asynchronous and actually removes it from the list after the cancel is done.
            if (id != null && !DownloadManager.GetInstance().GetManagedDownloads().ContainsKey((int)id))
            {
                throw new ArgumentException($"unknown id {id.Value}", nameof(id));
            }
            await SessionRequestWrapper(SessionRequestKind.CancelDownload, CancelDownloadInternal, id);
        }

        private void CancelDownloadInternal(SessionRequestProcessingResultDetail requestResultDetail, int? id)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                throw new SessionRequestProcessingException();
            }
            // If there's no ID, cancel all downloads
            DownloadManager.GetInstance().CancelDownload(id);
        }

        /// <summary>
        /// Queued, so it waits while the session starts up or a request ahead of it is being
        /// evaluated; an Error verdict makes the action throw.
        /// </summary>
        internal Task<AllDownloadsStatus> GetDownloadProgress()
        {
            return SessionRequestWrapper(SessionRequestKind.ReportDownloadStatus, GetDownloadProgressInternal);
        }

        private AllDownloadsStatus GetDownloadProgressInternal(SessionRequestProcessingResultDetail requestResultDetail)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                throw new SessionRequestProcessingException();
            }
            return new AllDownloadsStatus
            {
                Downloads = new List<DownloadStatus>(DownloadManager.GetInstance().GetDownloadProgress().Values)
            };
        }

        /// <summary>
        /// Called while building UI data, outside the queue; any failure yields null so results can
        /// still be built.
        /// </summary>
        private ReadOnlyCollection<DownloadStatus> GetDownloadProgressForUi()
        {
            try
            {
                var data = new List<DownloadStatus>(DownloadManager.GetInstance().GetDownloadProgress().Values);
                return new ReadOnlyCollection<DownloadStatus>(data);
            }
            catch
            {
            }
            return null;
        }

        internal Task<ReadOnlyDictionary<int, DownloadStatus>> GetDownloadProgressExternalApi()
        {
            return SessionRequestWrapper(SessionRequestKind.ReportDownloadStatus, GetDownloadProgressExternalApiInternal);
        }

        /// <summary>
        /// Ignores the verdict, so progress is returned even when processing the request failed.
        /// </summary>
        private ReadOnlyDictionary<int, DownloadStatus> GetDownloadProgressExternalApiInternal(SessionRequestProcessingResultDetail requestResultDetail)
        {
            return DownloadManager.GetInstance().GetDownloadProgress();
        }

        /// <summary>
        /// Marks one update downloaded by rebuilding the list: each update is copied into a
        /// MutableUpdate, the matching id is flagged, and new UpdateInstall objects replace the
        /// stored collection, which marks the session dirty. An unknown id leaves every update as
        /// it was.
        /// </summary>
        internal  void SetIsDownloaded(int id)
        {
            var updates = GetUpdatesForInstall();

            if (updates == null || updates.Count == 0)
            {
                _logging.TraceWarning("No updates", GetType(), nameof(SetIsDownloaded));
            }
            else
            {
                var mutableUpdates = new List<MutableUpdate>(updates.Count);
                foreach (var update in updates)
                {
                    var mutableUpdate = new MutableUpdate(update);

                    if (mutableUpdate.Id == id)
                    {
                        mutableUpdate.IsDownloaded = true;
                    }
                    mutableUpdates.Add(mutableUpdate);
                }
                SetUpdates(new ReadOnlyCollection<UpdateInstall>(mutableUpdates.Select(mu => new UpdateInstall(mu)).ToList()));
            }
        }

        private void SetHiddenStatusAllUpdates()
        {
            var updates = GetUpdates();

            if (updates == null || updates.Count == 0)
            {
                _logging.TraceInformation("No updates", GetType(), nameof(SetHiddenStatusAllUpdates));
            }
            else
            {
                var hiddenUpdatesController = new HiddenUpdatesController();
                // Hidden status depends on the user language passed to HiddenUpdatesController;
                // its categorized copies replace the stored list.
                var mutableUpdates = hiddenUpdatesController.CategorizeUpdatesByHiddenStatus(updates, GetUserLanguage());

                SetUpdates(new ReadOnlyCollection<UpdateInstall>(mutableUpdates.Select(mu => new UpdateInstall(mu)).ToList()));
            }
        }

        private void SetIsDownloadedAllUpdates(ISettingsRead readOnlySettings, bool fromIntegrationBridge)
        {
            var updates = GetUpdatesForInstall();

            if (updates == null || updates.Count == 0)
            {
                _logging.TraceInformation("No updates", GetType(), nameof(SetIsDownloadedAllUpdates));
            }
            else
            {
                string downloadDirectory = readOnlySettings.GetDownloadsDirectory();

                var mutableUpdates = new List<MutableUpdate>(updates.Count);
                foreach (var update in updates)
                {
                    var mutableUpdate = new MutableUpdate(update);

                    // DownloadManager decides per update, from id, file name, size and hash,
                    // whether a matching file is already in the downloads directory; the answer
                    // becomes IsDownloaded on the rebuilt copy.
                    mutableUpdate.IsDownloaded = DownloadManager.GetInstance().IsUpdateAlreadyDownloaded(mutableUpdate.Id, mutableUpdate.FileName, mutableUpdate.Size, mutableUpdate.Hash, downloadDirectory, fromIntegrationBridge);

                    mutableUpdates.Add(mutableUpdate);
                }
                SetUpdates(new ReadOnlyCollection<UpdateInstall>(mutableUpdates.Select(mu => new UpdateInstall(mu)).ToList()));
            }
        }




        private void SetInstallMode(IReadOnlyCollection<int> ids, InstallMode installMode)
        {
            var updates = GetUpdatesForInstall();

            if (updates == null || updates.Count == 0)
            {
                _logging.TraceWarning("No updates", GetType(), nameof(SetInstallMode));
            }
            else
            {
                var mutableUpdates = new List<MutableUpdate>(updates.Count);
                foreach (var update in updates)
                {
                    var mutableUpdate = new MutableUpdate(update);

                    // Only listed ids change. Worked case: Default requested for an update whose
                    // AllowSilentInstallation is false becomes Custom; Default on an update that
                    // allows silent installation, or any other mode, is applied as given.
                    if (ids.Contains(mutableUpdate.Id))
                    {
                        //following condition will handle case 'ErrorBecauseNoSilentInstall'
                        if ((installMode == InstallMode.Default) && (mutableUpdate.AllowSilentInstallation == false))
                        {
                            mutableUpdate.InstallMode = InstallMode.Custom;
                            _logging.TraceInformation($"Set {mutableUpdate.Id} install mode to: Custom", GetType(), nameof(SetInstallMode));
                        }
                        else
                        {
                            mutableUpdate.InstallMode = installMode;
                            _logging.TraceInformation($"Set {mutableUpdate.Id} install mode to: {installMode}", GetType(), nameof(SetInstallMode));
                        }

                    }
                    mutableUpdates.Add(mutableUpdate);
                }
                SetUpdates(new ReadOnlyCollection<UpdateInstall>(mutableUpdates.Select(mu => new UpdateInstall(mu)).ToList()));
            }
        }

        /// <summary>
        /// Sets install modes, checks ids, registers progress, and queues only installs that are
        /// not already running. Install modes are written before the id check, so they stay changed
        /// even when an unknown id makes the call throw.
        /// </summary>
        internal async Task StartInstalls(IReadOnlyCollection<int> ids, InstallMode installMode, bool fromIntegrationBridge)
        {
            SetInstallMode(ids, installMode);

            var updates = GetUpdatesForInstall();
            var updatesToInstall = new List<UpdateInstall>(ids.Count);
            List<int> knownIds = new List<int>();
            List<int> unknownIds = new List<int>();
            if (updates != null)
            {
                foreach (var id in ids)
                {
                    var updateToInstall = updates.FirstOrDefault(u => u.Id == id);
                    if (updateToInstall != null)
                    {
                        if (fromIntegrationBridge)
                        {
                            // Same Cast-based objects as in StartDownloads: the telemetry action
                            // is set on the session's own update.
                            updateToInstall.TelemetryInstallAction = TelemetryEventUpdateAction.FromIntegrationBridge;
                        }
                        updatesToInstall.Add(updateToInstall);
                        knownIds.Add(id);
                    }
                    else
                    {
                        unknownIds.Add(id);
                    }
                }
            }
            else
            {
                // No updates have been populated
                unknownIds.AddRange(ids);
            }
            InstallFlowController installFlowController = GetInstallFlowController();
            if (unknownIds.Count != 0)
            {
                // On an unknown id the known ids are passed to SetInstallsToCanceled before the
                // exception is thrown.
                installFlowController.SetInstallsToCanceled(knownIds);
                throw new ArgumentException("unknown ids: " + unknownIds.FlattenList(), nameof(ids));
            }
            // InitializeInstallProgress returns the ids that need a new install. Worked case: ids
            // 1 and 2 with 2 already in progress queue only update 1; when both are already
            // running no request is queued and the Installing flag is not set again.
            List<int> unstartedInstallIds = installFlowController.InitializeInstallProgress(ids);
            if(unstartedInstallIds.Count > 0)
            {
                var updatesToStartNewInstall = updatesToInstall.Where(u => unstartedInstallIds.Contains(u.Id)).ToList();

                await SessionRequestWrapper(SessionRequestKind.StartInstalls, StartInstallsInternal, updatesToStartNewInstall);
            }
        }

        private void StartInstallsInternal(SessionRequestProcessingResultDetail requestResultDetail, List<UpdateInstall> updatesToInstall)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                throw new SessionRequestProcessingException();
            }
            // Delays the background update exactly as StartDownloadsInternal does.
            DelayBackgroundUpdate(new TimeSpan(0, 15, 0));
            InstallFlowController flowController = GetInstallFlowController();
            flowController.AddUpdatesToInstallQueue(new ReadOnlyCollection<UpdateInstall>(updatesToInstall));
            // When every install is processing, a reboot is required
            if (flowController.InstallProgressById.Values.All(v => v.Status == InstallationStatus.Processing))
            {
                // The exception travels to the caller through the request task, after the installs
                // were already queued.
                throw new RebootRequiredException();
            }
        }

        internal async Task CancelInstall(int? id)
        {
            // A null id cancels every install; a given id must have an install progress entry.
            if (id.HasValue && !this.GetInstallFlowController().InstallProgressById.ContainsKey(id.Value))
            {
                throw new ArgumentException($"unknown id {id.Value}", nameof(id));
            }
            await SessionRequestWrapper(SessionRequestKind.CancelInstall, CancelInstallInternal, id);
        }

        private void CancelInstallInternal(SessionRequestProcessingResultDetail requestResultDetail, int? id)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                throw new SessionRequestProcessingException();
            }
            GetInstallFlowController().CancelInstall(id);
        }

        internal Task<Dictionary<string, object>> GetInstallProgress()
        {
            // Checked before queuing, so a missing progress table fails at once instead of after
            // the queue.
            if (GetInstallFlowController().InstallProgressById == null)
            {
                throw new SessionNoProgressAvailableException();
            }

            return SessionRequestWrapper(SessionRequestKind.GetInstallProgress, GetInstallProgressInternal);
        }

        private Dictionary<string, object> GetInstallProgressInternal(SessionRequestProcessingResultDetail requestResultDetail)
        {
            if (requestResultDetail.ProcessingResult == SessionRequestProcessingResult.Error)
            {
                throw new SessionRequestProcessingException();
            }
            var installs = new List<InstallStatus>(GetInstallFlowController().InstallProgressById.Values);
            return new Dictionary<string, object> { { "Installs", installs } };
        }

        private ReadOnlyCollection<InstallStatus> GetInstallProgressForUi()
        {
            try
            {
                if (GetInstallFlowController().InstallProgressById == null)
                {
                    return null;
                }
                var data = new List<InstallStatus>(GetInstallFlowController().InstallProgressById.Values);
                return new ReadOnlyCollection<InstallStatus>(data);
            }
            catch
            {
            }
            return null;
        }

        internal Task<Dictionary<int, InstallStatus>> GetInstallProgressExternalApi()
        {
            if (GetInstallFlowController().InstallProgressById == null)
            {
                throw new SessionNoProgressAvailableException();
            }
            return SessionRequestWrapper(SessionRequestKind.GetInstallProgress, GetInstallProgressExternalApiInternal);
        }

        private Dictionary<int, InstallStatus> GetInstallProgressExternalApiInternal(SessionRequestProcessingResultDetail requestResultDetail)
        {
            return GetInstallFlowController().InstallProgressById;
        }

        /// <summary>
        /// Builds installer details for one update. Returns null when there are no updates, the id
        /// is unknown, or anything throws.
        /// </summary>
        internal InstallDetail GetInstallDetail(int id)
        {
            try
            {
                var updates = GetUpdatesForInstall();

                if (updates == null)
                {
                    _logging.TraceWarning("No updates", GetType(), nameof(GetInstallDetail));
                    return null;
                }
                var update = updates.FirstOrDefault(u => u.Id == id);
                if (update == null)
                {
                    _logging.TraceWarning($"No update with id {id}", GetType(), nameof(GetInstallDetail));
                    return null;
                }

                var detail = new InstallDetail
                {
                    FileName = update.FileName,
                    FileSize = update.Size,
                    FileHash = update.Hash,
                    FileUrl = update.DownloadUrl,
                    InstallOptions = update.InstallOptions,
                    FromIntegrationBridge = update.TelemetryInstallAction == TelemetryEventUpdateAction.FromIntegrationBridge,
                };

                // Silent, Unattended and Custom replace the stored options with fixed strings;
                // Default, and any other mode, keep update.InstallOptions.
                switch (update.InstallMode)
                {
                    case InstallMode.Silent: detail.InstallOptions = "-s -f"; break;
                    case InstallMode.Unattended: detail.InstallOptions = "-s"; break;
                    case InstallMode.Custom: detail.InstallOptions = ""; break;
                }
                return detail;
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), nameof(GetInstallDetail));
            }
            return null;
        }

        /// <summary>
        /// Clearing only the Installing flag leaves a running download's Downloading flag in place.
        /// </summary>
        internal void InstallsComplete(ISettings settings)
        {
            // Installs are done, so clear the installing flag
            SetStateReadyClearFlag(ReadySessionStateDetail.Installing);

            ReadOnlyCollection<UpdateInstall> sessionUpdates = GetUpdatesForInstall();
            if (sessionUpdates == null)
            {
                _logging.TraceWarning("Unexpected null updates list", GetType(), nameof(InstallsComplete));
                return;
            }

            // Counts updates not marked NotApplicable. Worked case: 5 updates, 2 of them
            // NotApplicable, gives 3, which goes to the auto-check controller.
            int otherUpdatesNeedingInstall = sessionUpdates.Count - sessionUpdates.Count(u => u.InstallationStatus == InstallationStatus.NotApplicable);
            var autoCheckScanController = new AutoCheckScanController(settings);
            autoCheckScanController.SetAutoDetectDetails(otherUpdatesNeedingInstall, "");
        }

        #endregion
        #region ApiResult

        /// <summary>
        /// The defaults give a one-entry history page and mark the results as cached.
        /// </summary>
        internal ScanResults GetScanResults(int historyPageSize = 1, bool fromCache = true)
        {
            var scanResultsController = new ScanResultsController();
            return scanResultsController.GetResponse(GetUiData(), historyPageSize, fromCache);
        }

        internal ScanResults GetScanResultsAutoStartInstallAllowed(int historyPageSize, bool fromCache = true)
        {
            var scanResultsController = new ScanResultsController();
            return scanResultsController.GetResponse(GetUiDataAutoStartInstallAllowed(), historyPageSize, fromCache);
        }

        /// <summary>
        /// Builds an error-only result without touching _session, so it also works when startup
        /// produced no session.
        /// </summary>
        internal ScanResults GetNotStartedScanResults()
        {
            var apiUiData = new MutableUiData();
            apiUiData.Messages = new ReadOnlyCollection<Message>(new List<Message>
            {
                    new Message
                    {
                        Id = MessageIds.ScanFailedNotStarted,
                        Type = MessageTypes.ERROR,
                        CanBeHidden = false,
                        Title = Resources.SessionMessages.TitleScanFailure,
                        Description = Resources.SessionMessages.DescriptionScanFailure,
                    },
            });
            apiUiData.LastUpdatedDate = DateTime.Now;
            var scanResultsController = new ScanResultsController();
            return scanResultsController.GetStartupErrorResponse(new UiData(apiUiData));
        }

        /// <summary>
        /// Same construction as GetNotStartedScanResults, for a missing data directory.
        /// </summary>
        internal ScanResults GetNoDsaDirectoryScanResults()
        {
            var apiUiData = new MutableUiData();
            apiUiData.Messages = new ReadOnlyCollection<Message>(new List<Message>
            {
                    new Message
                    {
                        Id = MessageIds.NoConfigurationFolderError,
                        Type = MessageTypes.ERROR,
                        CanBeHidden = false,
                        Title = Resources.SessionMessages.TitleInvalidConfigurationFolder,
                        Description = Resources.SessionMessages.DescriptionInvalidConfigurationFolder,
                    },
            });
            apiUiData.LastUpdatedDate = DateTime.Now;
            var scanResultsController = new ScanResultsController();
            return scanResultsController.GetStartupErrorResponse(new UiData(apiUiData));
        }

        private UiData GetUiData()
        {
            if (_session == null)
            {
                // If the session has not been initialized, something is very wrong
                throw new NullReferenceException();
            }
            return new UiData(GetUiDataCommon());
        }

        private UiData GetUiDataAutoStartInstallAllowed()
        {
            if (_session == null)
            {
                // If the session has not been initialized, something is very wrong
                throw new NullReferenceException();
            }

            var mutableUiData = GetUiDataCommon();

            // Capture auto start install
            mutableUiData.AutoStartInstall = GetAutoStartInstall();
            // The auto-start values are read into this snapshot and then cleared in the session,
            // which marks it dirty; a second call returns false and null for them.
            mutableUiData.AutoStartUpdateIds = GetAutoStartUpdateIds();
            // Reset the two paired values
            SetAutoStartInstall(false);
            SetAutoStartUpdateIds(null);

            return new UiData(mutableUiData);
        }

        private MutableUiData GetUiDataCommon()
        {
            ReadySessionStateDetail? readySessionStateDetailFlagsToIgnore;
            ScanningSessionStateDetail? scanningSessionStateDetailToIgnore;
            // IsSelfUpdating and IsWaitingForReboot come from one state read, so at most one of
            // them is true.
            SessionState state = GetState(out readySessionStateDetailFlagsToIgnore, out scanningSessionStateDetailToIgnore);
            var uiData = new MutableUiData
            {
                Updates = GetUpdates(),
                Messages = GetMessages(),
                DownloadProgress = GetDownloadProgressForUi(),
                InstallProgress = GetInstallProgressForUi(),
                ComputerComponent = GetComputerComponent(),
                DeviceComponents = GetDeviceComponents(),
                SoftwareComponents = GetSoftwareComponents(),
                Manufacturer = GetManufacturer(),
                ManufacturerSupportUri = GetManufacturerSupportUri(),
                ManufacturerSoftwareUri = GetManufacturerSoftwareUri(),
                AnyApplicableSoftware = GetAnyApplicableSoftware(),
                LastUpdatedDate = GetLastDataUpdateDate(),
                IsSelfUpdating = (state == SessionState.SelfUpdating),
                IsWaitingForReboot = (state == SessionState.WaitingForReboot)
            };

            // A session that never recorded a data update date reports the current time instead of
            // DateTime.MinValue.
            if (uiData.LastUpdatedDate == DateTime.MinValue)
            {
                uiData.LastUpdatedDate = DateTime.Now;
            }

            return uiData;
        }

        internal bool GetAnyApplicableSoftware()
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }

            return _session.AnyApplicableSoftware;
        }
        internal void SetAnyApplicableSoftware(bool anyAvailableSoftware)
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.AnyApplicableSoftware = anyAvailableSoftware;
                _dirty = true;
            }
        }

        public ReadOnlyCollection<Update> GetUpdates()
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }

            if (_session.Updates == null)
            {
                return null;
            }
            // A new list of the same update objects viewed as Update, or null when the session has
            // no update list.
            return new ReadOnlyCollection<Update>(_session.Updates.Cast<Update>().ToList());
        }

        internal ReadOnlyCollection<UpdateDownload> GetUpdatesForDownload()
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }
            if (_session.Updates == null)
            {
                return null;
            }
            return new ReadOnlyCollection<UpdateDownload>(_session.Updates.Cast<UpdateDownload>().ToList());
        }

        /// <summary>
        /// Unlike GetUpdates, returns the stored collection itself, so changing an update object in
        /// place, as UpdatePendingInstalls does, changes the session directly without marking it
        /// dirty.
        /// </summary>
        internal ReadOnlyCollection<UpdateInstall> GetUpdatesForInstall()
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }
            return _session.Updates;
        }

        /// <summary>
        /// Replaces the whole collection. Null is allowed and means no updates are known; the start
        /// methods then treat every id as unknown and DeleteOldDownloads deletes nothing.
        /// </summary>
        internal void SetUpdates(ReadOnlyCollection<UpdateInstall> updates)
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.Updates = updates;
                _dirty = true;
            }
        }

        public ReadOnlyCollection<Message> GetMessages()
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }
            return _session.Messages;
        }

        /// <summary>
        /// Messages are always replaced as a whole; callers build a new list and pass it here.
        /// </summary>
        internal void SetMessages(ReadOnlyCollection<Message> messages)
        {
            if (_session == null)
            {
                // If the session has not been populated with updates, something is very wrong
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.Messages = messages;
                _dirty = true;
            }
        }

        // Add or update Session messages
        internal void AddOrReplaceSessionErrorMessage(MessageCategories msgCategory, MessageIds msgId, string title, string description)
        {
            AddOrReplaceSessionMessage(msgCategory, msgId, title, description, MessageTypes.ERROR);
        }

        internal void AddOrReplaceSessionWarningMessage(MessageCategories msgCategory, MessageIds msgId, string title, string description)
        {
            AddOrReplaceSessionMessage(msgCategory, msgId, title, description, MessageTypes.WARNING);
        }

        /// <summary>
        /// Removes only the update-time configuration and network ids plus the two
        /// bad-configuration ids; the startup and refresh variants stay. Any exception is ignored,
        /// so a missing session does not break the skipped-populate path.
        /// </summary>
        internal void ClearConfigurationDataNetworkMessages()
        {
            try
            {
                RemoveMessagesByIds(new List<MessageIds>()
                {
                    MessageIds.StaleConfigurationDataNoInternetUpdate,
                    MessageIds.StaleConfigurationDataNetworkErrorUpdate,
                    MessageIds.NoConfigurationDataNoInternetUpdate,
                    MessageIds.NoConfigurationDataNetworkErrorUpdate,
                    MessageIds.InvalidConfigurationDataBadConfig,
                    MessageIds.StaleConfigurationDataBadConfig
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Worked case: messages hold RefreshFailedNoInternet and ScanFailed, both category Thirty.
        /// Adding RefreshFailedNoInternet again removes both, because once the id is found the
        /// removal matches by category, then appends the new message. Adding
        /// RefreshFailedNetworkError, also Thirty, while its id is absent removes nothing and
        /// leaves two Thirty messages. Category Zero never removes anything.
        /// </summary>
        internal void AddOrReplaceSessionMessage (MessageCategories msgCategory, MessageIds msgId, string title, string description, MessageTypes type)
        {
            List<Message> messages = GetMessages()?.ToList();
            if (messages == null)
            {
                messages = new List<Message>();
            }

            if ((msgCategory != MessageCategories.Zero) && (messages.Any(m => m.Id == msgId)))
            {
                messages.RemoveAll(m => (m.Category == msgCategory));
            }
            messages.Add(new Message
            {
                Id = msgId,
                Category = msgCategory,
                Title = title,
                Description = description,
                Type = type,
                CanBeHidden = false, // Never hide these messages
            });
            SetMessages(new ReadOnlyCollection<Message>(messages));
        }

        /// <summary>
        /// A null message list is treated as empty, so the result stored is always a collection,
        /// possibly empty.
        /// </summary>
        internal void RemoveMessagesByIds(List<MessageIds> msgIds)
        {
            List<Message> messages = GetMessages()?.ToList();
            if (messages == null)
            {
                messages = new List<Message>();
            }

            messages.RemoveAll(m => (msgIds.Contains(m.Id)));
            SetMessages(new ReadOnlyCollection<Message>(messages));
        }

        private void SetHiddenStatusAllMessages()
        {
            var messages = GetMessages();

            if (messages == null || messages.Count == 0)
            {
                _logging.TraceInformation("No messages", GetType(), nameof(SetHiddenStatusAllMessages));
            }
            else
            {
                var HiddenMessagesController = new HiddenMessagesController();
                var mutableMessages = HiddenMessagesController.CategorizeMessagesByHiddenStatus(messages, GetUserLanguage());
                // A null result from the categorizer leaves the stored messages unchanged.
                if (mutableMessages != null)
                {
                    SetMessages(new ReadOnlyCollection<Message>(mutableMessages));
                }
            }
        }

        internal  ReadOnlyCollection<Notification> GetPersistentNotifications()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.PersistentNotifications;
        }

        internal void SetPersistentNotifications(ReadOnlyCollection<Notification> notifications)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.PersistentNotifications = notifications;
                _dirty = true;
            }
        }

        /// <summary>
        /// This fetches and removes all event notifications already sent.
        /// </summary>
        /// <returns>A read only collection of event notifications to be displayed to user</returns>
        internal ReadOnlyCollection<Notification> GetEventNotifications()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            List<Notification> eventNotifications = new List<Notification>();
            lock (_eventNotificationLock)
            {
                // DSA could have no event notifications present
                if (_session.EventNotifications != null)
                {
                    // The count is read once under the lock, so exactly the notifications present
                    // at that moment are drained, oldest first.
                    int count = _session.EventNotifications.Count;
                    for (int i = 0; i < count; i++)
                    {
                        eventNotifications.Add(_session.EventNotifications.Dequeue());
                    }
                }
            }
            return new ReadOnlyCollection<Notification>(eventNotifications);
        }

        /// <summary>
        /// This generically adds an event notification (new notification types must be added as needed).
        /// </summary>
        /// <param name="type">A type of event notification message</param>
        internal void AddEventNotification(EventNotificationTypes type)
        {
            // Instantiate, populate and enqueue the notification
            Notification notification = null;
            // Only the two listed types build a notification; any other type adds nothing.
            switch(type)
            {
                case EventNotificationTypes.CheckForUpdatesFailed:
                    notification = new Notification()
                    {
                        Title = Resources.EventNotifications.UnableToCheckForUpdatesTitle,
                        Body = Resources.EventNotifications.UnableToCheckForUpdatesBody,
                        PrimaryButtonText = Resources.EventNotifications.UnableToCheckForUpdatesButtonText,
                        PrimaryButtonLink = Resources.EventNotifications.UnableToCheckForUpdatesButtonLink,
                    };
                    break;
                case EventNotificationTypes.AutoUpdateFailed:
                    notification = new Notification()
                    {
                        Title = Resources.EventNotifications.AutomaticUpdateFailedTitle,
                        Body = Resources.EventNotifications.AutomaticUpdateFailedBody,
                        PrimaryButtonText = Resources.EventNotifications.AutomaticUpdateFailedButtonText,
                        PrimaryButtonLink = Resources.EventNotifications.AutomaticUpdateFailedButtonLink
                    };
                    break;

            }
            if(notification != null)
            {
                notification.TriggeredByMessageId = 0;
                notification.TriggeredByEvent = true;
                // add the event notification source to the deep links
                notification.PrimaryButtonLink = !string.IsNullOrEmpty(notification.PrimaryButtonLink) ? notification.PrimaryButtonLink + "?fromnotif" : string.Empty;
                // Each non-empty link gets ?fromnotif appended, and null or empty links become
                // empty strings. These notifications come from events rather than messages, which
                // is what TriggeredByMessageId 0 and TriggeredByEvent true record.
                notification.SecondaryButtonLink = !string.IsNullOrEmpty(notification.SecondaryButtonLink) ? notification.SecondaryButtonLink + "?fromnotif" : string.Empty;

                lock (_eventNotificationLock)
                {
                    // avoids a crash if event notifications queue is null at the time of the post-install scan!
                    _session.EventNotifications = _session.EventNotifications ?? new Queue<Notification>();
                    _session.EventNotifications.Enqueue(notification);
                }
            }
        }
        /// <summary>
        /// The component, device and inventory accessors below share one pattern: getters throw
        /// without a session and return the stored value, possibly null; setters replace it under
        /// _sessionSaveLock and mark the session dirty for the next Save.
        /// </summary>
        public ReadOnlyCollection<SystemComponent> GetSoftwareComponents()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.SoftwareComponents;
        }
        public void SetSoftwareComponents(ReadOnlyCollection<SystemComponent> softwareComponents)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.SoftwareComponents = softwareComponents;
                _dirty = true;
            }
        }

        public ReadOnlyCollection<DeviceComponent> GetDeviceComponents()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.DeviceComponents;
        }
        public void SetDeviceComponents(ReadOnlyCollection<DeviceComponent> deviceComponents)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.DeviceComponents = deviceComponents;
                _dirty = true;
            }
        }

        public SystemComponent GetComputerComponent()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.ComputerComponent;
        }
        public void SetComputerComponent(SystemComponent computerComponent)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.ComputerComponent = computerComponent;
                _dirty = true;
            }
        }

        public ReadOnlyCollection<Application> GetApplications()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.Applications;
        }
        public void SetApplications(ReadOnlyCollection<Application> applications)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.Applications = applications;
                _dirty = true;
            }
        }

        public ReadOnlyCollection<Device> GetDevices()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.Devices;
        }

        public ReadOnlyCollection<Device> GetStorageDevices()
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            return _session.StorageDevices;
        }
        public void SetDevices(ReadOnlyCollection<Device> devices)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.Devices = devices;
                _dirty = true;
            }
        }

        public void SetStorageDevices(ReadOnlyCollection<Device> storageDevices)
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.StorageDevices = storageDevices;
                _dirty = true;
            }
        }

        public SystemInventory GetSystemInventory()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.SystemInventory;
        }
        public void SetSystemInventory(SystemInventory systemInventory)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.SystemInventory = systemInventory;
                _dirty = true;
            }
        }

        internal String GetManufacturer()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.Manufacturer;
        }
        internal void SetManufacturer(string manufacturer)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.Manufacturer = manufacturer;
                _dirty = true;
            }
        }

        internal Uri GetManufacturerSupportUri()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.ManufacturerSupportUri;
        }
        internal void SetManufacturerSupportUri(Uri manufacturerSupportUri)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.ManufacturerSupportUri = manufacturerSupportUri;
                _dirty = true;
            }
        }

        internal Uri GetManufacturerSoftwareUri()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.ManufacturerSoftwareUri;
        }
        internal void SetManufacturerSoftwareUri(Uri manufacturerSoftwareUri)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.ManufacturerSoftwareUri = manufacturerSoftwareUri;
                _dirty = true;
            }
        }

        /// <summary>
        /// The configuration getters return null until populate sets them, including right after
        /// Create, since a new session starts empty.
        /// </summary>
        public ReadOnlyCollection<SoftwareConfiguration> GetDriverConfigurations()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.DriverConfigurations;
        }
        public ReadOnlyCollection<SoftwareConfiguration> GetProgramConfigurations()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.ProgramConfigurations;
        }
        public ReadOnlyCollection<SoftwareConfiguration> GetCustomConfigurations()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.CustomConfigurations;
        }
        public ReadOnlyCollection<SoftwareConfiguration> GetRegistryConfigurations()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.RegistryConfigurations;
        }
        public SoftwareConfiguration GetBiosConfiguration()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.BiosConfiguration;
        }
        public void SetDriverConfigurations(ReadOnlyCollection<SoftwareConfiguration> driverConfigurations)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.DriverConfigurations = driverConfigurations;
                _dirty = true;
            }
        }
        public void SetProgramConfigurations(ReadOnlyCollection<SoftwareConfiguration> programConfigurations)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.ProgramConfigurations = programConfigurations;
                _dirty = true;
            }
        }
        public void SetCustomConfigurations(ReadOnlyCollection<SoftwareConfiguration> customConfigurations)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.CustomConfigurations = customConfigurations;
                _dirty = true;
            }
        }
        public void SetRegistryConfigurations(ReadOnlyCollection<SoftwareConfiguration> registryConfigurations)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.RegistryConfigurations = registryConfigurations;
                _dirty = true;
            }
        }
        public void SetBiosConfiguration(SoftwareConfiguration biosConfiguration)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.BiosConfiguration = biosConfiguration;
                _dirty = true;
            }
        }
        /// <summary>
        /// The OS matched from configuration data, kept for telemetry; it is separate from
        /// DetectedOperatingSystem, which IsLoadedSessionValid compares on load.
        /// </summary>
        public OsDetails GetTelemetryOperatingSystem()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.OperatingSystem;
        }
        public void SetTelemetryOperatingSystem(OsDetails operatingSystem)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.OperatingSystem = operatingSystem;
                _dirty = true;
            }
        }
        /// <summary>
        /// Passed into new sessions by Update and the refresh path, and compared on load so a
        /// changed OS discards the saved session.
        /// </summary>
        public DetectedOperatingSystem GetDetectedOperatingSystem()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.DetectedOperatingSystem;
        }
        public void SetDetectedOperatingSystem(DetectedOperatingSystem detectedOperatingSystem)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.DetectedOperatingSystem = detectedOperatingSystem;
                _dirty = true;
            }
        }

        #endregion
        #region State

        /// <summary>
        /// Returns the state and fills at most one detail: the Ready flags only in Ready, the
        /// scanning detail only in Scanning, and null for both otherwise. It takes only _stateLock.
        /// </summary>
        internal SessionState GetState(out ReadySessionStateDetail? readySessionStateDetailFlags, out ScanningSessionStateDetail? scanningSessionStateDetail)
        {
            if (_session == null)
            {
                // We must initialize before calling GetState
                throw new NullReferenceException();
            }
            readySessionStateDetailFlags = null;
            scanningSessionStateDetail = null;
            lock (_stateLock)
            {
                if (_session.State == SessionState.Ready)
                {
                    readySessionStateDetailFlags = _session.ReadySessionStateDetail;
                }
                else if (_session.State == SessionState.Scanning)
                {
                    scanningSessionStateDetail = _session.ScanningSessionStateDetail;
                }
                return _session.State;
            }
        }

        /// <summary>
        /// Exact comparison: true only when no flag at all is set.
        /// </summary>
        internal static bool IsReadySessionStateDetailNone(ReadySessionStateDetail readySessionStateDetail)
        {
            return readySessionStateDetail == ReadySessionStateDetail.None;
        }

        internal static bool IsReadySessionStateDetailDownloading(ReadySessionStateDetail readySessionStateDetail)
        {
            // Don't use == here because this is a bit vector, not discrete values that the enum enumerates - user can do Ready.Downloading|Installing for example.
            return (readySessionStateDetail & ReadySessionStateDetail.Downloading)!=0;
        }

        internal static bool IsReadySessionStateDetailInstalling(ReadySessionStateDetail readySessionStateDetail)
        {
            // Don't use == here because this is a bit vector, not discrete values that the enum enumerates - user can do Ready.Downloading|Installing for example.
            return (readySessionStateDetail & ReadySessionStateDetail.Installing) != 0;
        }

        /// <summary>
        /// ORs one flag into Ready. Worked case: Ready.None plus Downloading gives Downloading, and
        /// adding Installing then gives Downloading and Installing together. From any other state
        /// the state becomes Ready, and since no flags were stored it holds just this flag.
        /// </summary>
        internal void SetStateReadyAddFlag(ReadySessionStateDetail readySessionStateDetailFlag)
        {
            if (_session == null)
            {
                // We must initialize before calling SetState
                throw new NullReferenceException();
            }

            SessionState oldState;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;
            ReadySessionStateDetail newReadySessionStateDetailFlags;

            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state details before overwriting them
                    oldState = _session.State;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;

                    _session.State = SessionState.Ready;

                    if (_session.ReadySessionStateDetail != null)
                    {
                        _session.ReadySessionStateDetail = _session.ReadySessionStateDetail | readySessionStateDetailFlag;
                    }
                    else
                    {
                        _session.ReadySessionStateDetail = readySessionStateDetailFlag;
                    }
                    newReadySessionStateDetailFlags = _session.ReadySessionStateDetail.Value;

                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }

            string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);

            // The log test compares the old flags with the added flag, not with the result: adding
            // Downloading to Ready.Downloading logs nothing, while adding Installing to
            // Ready.Downloading logs the change.
            if ((oldState != SessionState.Ready) || (oldReadySessionStateDetailFlags != readySessionStateDetailFlag))
            {
                _logging.TraceInformation($"Changed session state from {oldStateString} to Ready.{newReadySessionStateDetailFlags}", GetType(), nameof(SetStateReadyAddFlag));
            }
        }

        /// <summary>
        /// Sets ready state SessionState and overwrites all ready flags with readySessionStateDetailFlags
        /// </summary>
        /// <param name="readySessionStateDetailFlags"></param>
        internal void SetStateReadyOverwriteFlags(ReadySessionStateDetail readySessionStateDetailFlags)
        {
            // The usual way back to idle Ready from any state; most failure and completion paths
            // in this class end Scanning or StartingUp through this method with None.
            if (_session == null)
            {
                // We must initialize before calling SetState
                throw new NullReferenceException();
            }
            SessionState oldState;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;
            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state before overwriting it
                    oldState = _session.State;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;

                    _session.State = SessionState.Ready;
                    _session.ReadySessionStateDetail = readySessionStateDetailFlags;
                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }

            string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);

            if ((oldState != SessionState.Ready) || (oldReadySessionStateDetailFlags != readySessionStateDetailFlags))
            {
                _logging.TraceInformation($"Changed session state from {oldStateString} to Ready.{readySessionStateDetailFlags}", GetType(), nameof(SetStateReadyOverwriteFlags));
            }
        }

        /// <summary>
        /// Worked case: Downloading and Installing with Installing cleared gives Downloading.
        /// Clearing from a non-Ready state, where no flags are stored, gives Ready.None. Clearing
        /// None is rejected.
        /// </summary>
        internal void SetStateReadyClearFlag(ReadySessionStateDetail readySessionStateDetailFlag)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }

            if (readySessionStateDetailFlag == ReadySessionStateDetail.None)
            {
                throw new ArgumentOutOfRangeException(nameof(readySessionStateDetailFlag), readySessionStateDetailFlag, "Can't clear ReadySessionStateDetail.None");
            }

            SessionState oldState;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;
            ReadySessionStateDetail newReadySessionStateDetailFlags;

            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state before overwriting it
                    oldState = _session.State;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;

                    _session.State = SessionState.Ready;

                    if (_session.ReadySessionStateDetail != null)
                    {
                        _session.ReadySessionStateDetail = _session.ReadySessionStateDetail & (~readySessionStateDetailFlag);
                    }
                    else
                    {
                        _session.ReadySessionStateDetail = ReadySessionStateDetail.None;
                    }
                    newReadySessionStateDetailFlags = _session.ReadySessionStateDetail.Value;

                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }

            string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);

            // Logs when either the state or the resulting flags changed.
            if ((oldState != SessionState.Ready) || (oldReadySessionStateDetailFlags != newReadySessionStateDetailFlags))
            {
                _logging.TraceInformation($"Changed session state from {oldStateString} to Ready.{newReadySessionStateDetailFlags}", GetType(), nameof(SetStateReadyClearFlag));
            }
        }

       internal void SetStateScanning(ScanningSessionStateDetail scanningSessionStateDetail)
        {
            if (_session == null)
            {
                // We must initialize before calling SetState
                throw new NullReferenceException();
            }

            SessionState oldState;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;

            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state before overwriting it
                    oldState = _session.State;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;

                    _session.State = SessionState.Scanning;
                    // Entering Scanning drops the Ready flags; a later SetStateReadyOverwriteFlags
                    // or add or clear call starts the flags afresh.
                    _session.ScanningSessionStateDetail = scanningSessionStateDetail;
                    _session.ReadySessionStateDetail = null;
                }
                _dirty = true;
            }

            string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);

            if ((oldState != SessionState.Scanning) || (oldScanningSessionStateDetail != scanningSessionStateDetail))
            {
                _logging.TraceInformation($"Changed session state from {oldStateString} to Scanning.{scanningSessionStateDetail}", GetType(), nameof(SetStateScanning));
            }
        }

        /// <summary>
        /// Used by StopActions for an interrupted install; WaitingForReboot is one of the two
        /// states a loaded session may be in.
        /// </summary>
        internal void SetStateWaitingForReboot()
        {
            if (_session == null)
            {
                // We must initialize before calling SetState
                throw new NullReferenceException();
            }

            SessionState oldState;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;

            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state before overwriting it
                    oldState = _session.State;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;

                    _session.State = SessionState.WaitingForReboot;
                    _session.ReadySessionStateDetail = null;
                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }

            if (oldState != SessionState.WaitingForReboot)
            {
                string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);
                _logging.TraceInformation($"Changed session state from {oldStateString} to WaitingForReboot", GetType(), nameof(SetStateWaitingForReboot));
            }
        }

        internal void SetStateSelfUpdating()
        {
            // The only state setter that accepts a missing session, returning without change
            // instead of throwing.
            if (_session == null)
            {
                // This can be called before the session has been initialized, so don't throw
                return;
            }

            SessionState oldState;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;

            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state before overwriting it
                    oldState = _session.State;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;

                    _session.State = SessionState.SelfUpdating;
                    _session.ReadySessionStateDetail = null;
                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }

            if (oldState != SessionState.SelfUpdating)
            {
                string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);
                _logging.TraceInformation($"Changed session state from {oldStateString} to SelfUpdating", GetType(), nameof(SetStateSelfUpdating));
            }
        }

        /// <summary>
        /// Set by StopActions for an interrupted start or scan; a saved Error makes the next load
        /// fail as BadState.
        /// </summary>
        internal void SetStateError()
        {
            if (_session == null)
            {
                // We must initialize before calling SetState
                throw new NullReferenceException();
            }

            SessionState oldState;
            ScanningSessionStateDetail? oldScanningSessionStateDetail;
            ReadySessionStateDetail? oldReadySessionStateDetailFlags;

            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    // Capture old state before overwriting it
                    oldState = _session.State;
                    oldScanningSessionStateDetail = _session.ScanningSessionStateDetail;
                    oldReadySessionStateDetailFlags = _session.ReadySessionStateDetail;

                    _session.State = SessionState.Error;
                    _session.ReadySessionStateDetail = null;
                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }

            if (oldState != SessionState.Error)
            {
                string oldStateString = GetSessionStateString(oldState, oldReadySessionStateDetailFlags, oldScanningSessionStateDetail);
                _logging.TraceInformation($"Changed session state from {oldStateString} to Error", GetType(), nameof(SetStateError));
            }
        }

        /// <summary>
        /// Unlike the other state setters it writes no log; OnStart uses it on a loaded session
        /// before the processor starts.
        /// </summary>
        private void SetStateStartingUp()
        {
            if (_session == null)
            {
                // We must initialize before calling SetState
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                lock (_stateLock)
                {
                    _session.State = SessionState.StartingUp;
                    _session.ReadySessionStateDetail = null;
                    _session.ScanningSessionStateDetail = null;
                }
                _dirty = true;
            }
        }

        /// <summary>
        /// For each progress entry still Installing, marks the matching update Canceled in place
        /// and records it in pending install history; an id with no matching update is only
        /// reported to telemetry. Exceptions are logged and recorded instead of thrown, so
        /// StopActions and the save in OnStop still run.
        /// </summary>
        internal void UpdatePendingInstalls()
        {
            try
            {
                InstallFlowController flowController = GetInstallFlowController();

                if (flowController.InstallProgressById != null && flowController.InstallProgressById.Count > 0)
                {
                    var updates = GetUpdatesForInstall();

                    foreach (var installProgress in flowController.InstallProgressById.Where(i => i.Value.Status == InstallationStatus.Installing))
                    {
                        var update = updates.FirstOrDefault(u => u.Id == installProgress.Key);
                        if (update == null)
                        {
                            Telemetry.RecordException(new UpdatePendingInstallsIdMismatchException(), GetType(), false, nameof(UpdatePendingInstalls));
                        }
                        else
                        {
                            update.InstallationStatus = InstallationStatus.Canceled;

                            // Keep the interrupted install in the install history
                            DsaApp.InstallHistory.AddOrUpdatePendingStatusInstallHistoryEntry(update);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logging.TraceError(e, this.GetType(), nameof(UpdatePendingInstalls));
                Telemetry.RecordException(e, GetType(), false, nameof(UpdatePendingInstalls));
            }
        }

        #endregion
        #region Singletons

        internal DateTime? GetLastRun()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.LastRun;
        }

        internal void SetLastRun(DateTime? lastRun)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.LastRun = lastRun;
                _dirty = true;
            }
        }

        /// <summary>
        /// Fixed when the session is created; every path that sees a different language builds a
        /// new session.
        /// </summary>
        internal UserLanguage GetUserLanguage()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.UserLanguage;
        }

        internal SourceEnvironment GetSourceEnvironment()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.SourceEnvironment;
        }

        internal bool GetOverrideIntelDetection()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.OverrideIntelDetection;
        }

        internal bool GetBetaOptIn()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.BetaOptIn;
        }

        /// <summary>
        /// Not tied to the session and may be null before any configuration data has been opened.
        /// </summary>
        internal string GetSystemReportTemplate()
        {
            return _template;
        }

        internal Dictionary<string, string> GetSystemGatherTranslations()
        {
            return _systemGatherTranslations;
        }

        internal DateTime GetLastDataUpdateDate()
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            return _session.LastDataUpdateDate;
        }
        /// <summary>
        /// Unlike most setters, takes no lock and does not set _dirty; the value is written with
        /// the next save caused by another change.
        /// </summary>
        internal void SetLastDataUpdateDate(DateTime lastDataUpdateDate) {
            if (_session == null) {
                throw new NullReferenceException();
            }
            _session.LastDataUpdateDate = lastDataUpdateDate;
        }

        internal DateTime GetBackgroundUpdateLastNotified()
        {
            // DateTime.MinValue without a session, which ReadyToRun treats as no earlier
            // notification or check.
            return _session?.BackgroundUpdateLastNotified ?? DateTime.MinValue;
        }
        internal void SetBackgroundUpdateLastNotified(DateTime lastNotifiedDate)
        {
            if (_session != null) 
            {
                _session.BackgroundUpdateLastNotified = lastNotifiedDate;
            }
        }

        internal DateTime GetBackgroundUpdateLastCheck()
        {
            return _session?.BackgroundUpdateLastCheck ?? DateTime.MinValue;
        }
        /// <summary>
        /// Ignored when no session exists; like SetLastDataUpdateDate, it does not mark the session
        /// dirty.
        /// </summary>
        internal void SetBackgroundUpdateLastCheck(DateTime lastCheckDate)
        {
            if (_session != null)
            {
                _session.BackgroundUpdateLastCheck = lastCheckDate;
            }
        }

        private Version GetAssociatedIdsaVersion()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.AssociatedIdsaVersion;
        }

        internal bool GetAutoStartInstall()
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            return _session.AutoStartInstall;
        }

        internal void SetAutoStartInstall(bool autoStartInstall)
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.AutoStartInstall = autoStartInstall;
                _dirty = true;
            }
        }

        internal ReadOnlyCollection<int> GetAutoStartUpdateIds()
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            return _session.AutoStartUpdateIds;
        }
        internal void SetAutoStartUpdateIds(ReadOnlyCollection<int> autoStartUpdateIds)
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.AutoStartUpdateIds = autoStartUpdateIds;
                _dirty = true;
            }
        }

        internal ReadOnlyCollection<PendingStatusInstallHistoryEntry> GetPendingStatusInstallHistory()
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            return _session.PendingStatusInstallHistory;
        }

        internal void SetPendingStatusInstallHistory(ReadOnlyCollection<PendingStatusInstallHistoryEntry> pendingStatusInstallHistory)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            lock (_sessionSaveLock)
            {
                _session.PendingStatusInstallHistory = pendingStatusInstallHistory;
                _dirty = true;
            }
        }

        // Add if ID not present, overwrite if ID present
        internal void AddOrUpdatePendingStatusInstallHistory(PendingStatusInstallHistoryEntry pendingStatusInstallHistoryEntry)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            List<PendingStatusInstallHistoryEntry> list;
            // Worked case: history holds ids 7 and 9; adding an entry with id 9 removes the old 9
            // and appends the new one, giving 7 then 9. The list is built outside the lock and
            // only the store happens under it.
            var pendingStatusInstallHistory= GetPendingStatusInstallHistory();
            if (pendingStatusInstallHistory == null)
            {
                list = new List<PendingStatusInstallHistoryEntry>();
            }
            else
            {
                list = new List<PendingStatusInstallHistoryEntry>(pendingStatusInstallHistory);
            }
            list.RemoveAll(e => e.Id == pendingStatusInstallHistoryEntry.Id);
            list.Add(pendingStatusInstallHistoryEntry);
            lock (_sessionSaveLock)
            {
                _session.PendingStatusInstallHistory = new ReadOnlyCollection<PendingStatusInstallHistoryEntry>(list);
                _dirty = true;
            }
        }

        internal void RemovePendingStatusInstallHistoryEntry(uint updateId)
        {
            if (_session == null)
            {
                throw new NullReferenceException();
            }
            List<PendingStatusInstallHistoryEntry> list;
            var pendingStatusInstallHistory = GetPendingStatusInstallHistory();
            // A null history is left null; no new list is created.
            if (pendingStatusInstallHistory != null)
            {
                list = new List<PendingStatusInstallHistoryEntry>(pendingStatusInstallHistory);
                // Every entry with a matching id is removed, not just the first.
                list.RemoveAll(e => e.Id == updateId);
                lock (_sessionSaveLock)
                {
                    _session.PendingStatusInstallHistory = new ReadOnlyCollection<PendingStatusInstallHistoryEntry>(list);
                    _dirty = true;
                }
            }
        }

        private InstallFlowController GetInstallFlowController()
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            return _session.InstallFlowController;
        }

        internal void SetInstallFlowController(InstallFlowController installFlowController)
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            // Not saved and not marked dirty; each session gets its controller from
            // CreateInternal's argument or from RuntimeSetup.
            _session.InstallFlowController = installFlowController;
        }

        /// <summary>
        /// False without a session, so callers can ask before startup finishes.
        /// </summary>
        internal bool IsFirstScanCompleted()
        {
            if (_session == null) {
                // Not initialized yet
                return false;
            }
            return _session.IsFirstScanCompleted;
        }
        internal void SetIsFirstScanCompleted()
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            _session.IsFirstScanCompleted = true;
        }
        internal bool IsConfigurationDataFresh()
        {
            // Also false before startup; SetIsConfigurationDataFresh is the only writer shown, and
            // the value is not saved.
            if (_session == null) {
                // This bool should be false if we aren't initialized.
                return false;
            }
            return _session.IsConfigurationDataFresh;
        }
        internal void SetIsConfigurationDataFresh(bool isFresh)
        {
            if (_session == null) {
                throw new NullReferenceException();
            }
            _session.IsConfigurationDataFresh = isFresh;
        }


        // No locking, read-write this without holding _sessionSaveLock
        internal void SetLastFailedSave(DateTime dateTime)
        {
            // ShouldSaveFailSilently reads this on every Save; Save itself does not write it.
            _lastFailedSave = dateTime;
        }

        /// <summary>
        /// Given a DateTime and user language, return two strings representing date and time, properly formatted.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="userLanguage"></param>
        /// <param name="date">In the language and format appropriate for the current user</param>
        /// <param name="time"></param>
        private void GetFormattedDateAndTime(DateTime dateTime, UserLanguage userLanguage, out string date, out string time)
        {
            // Use the long date pattern of the user language, cleaned of any time parts.
            string localizedDatePattern = _localization.CleanLongDatePattern(userLanguage);
            // Worked case: 14:05 local time gives the time string 14:05 in every language, while
            // the date follows the user language's long date pattern after CleanLongDatePattern.
            date = dateTime.ToString(localizedDatePattern);
            time = dateTime.ToString("HH:mm");
        }

        // A saved session is only valid for the version that saved it.
        private bool IsSessionValidForRunningVersion()
        {
            // Exact equality: any difference in the Version makes the saved session invalid.
            return GetAssociatedIdsaVersion() == _currentDsaVersion;
        }

        private bool ShouldSaveFailSilently()
        {
            try
            {
                // Another process may hold the session file so that saving fails repeatedly. In that case, don't
                // log the same failure at the rate Save is called; fail silently within an hour of the last failed save.
                // A failure at 09:30 UTC keeps saves silent until 10:30 UTC. _lastFailedSave
                // starts at MinValue, so until a failure is recorded, every save logs.
                return _lastFailedSave > DateTime.UtcNow.AddHours(-1.0);
            }
            catch
            {
            }
            // If anything fails in this method, just log every time
            return false;
        }

        // No locking, we read and write this value from session request processor thread only
        private void DelayBackgroundUpdate(TimeSpan delay)
        {
            // This needs to be set to something so that we don't immediately run BackgroundDataUpdate on the next pass.

            var oldLastRun = GetLastRun();
            // Worked case: LastRun 09:00 with a 15-minute delay becomes 09:15, so ReadyToRun
            // refuses until 09:30. A null LastRun stays null, so before the first run no delay
            // applies.
            if (oldLastRun != null)
            {
                SetLastRun(oldLastRun.Value.Add(delay));
            }
        }
        /// <summary>
        /// Log metadata to help with troubleshooting.
        /// </summary>
        private async Task LogMetadata(IConfigurationDataSource configurationDataSource)
        {
            try
            {
                // Any failure is swallowed, because this step only writes a log line.
                var metadata = await configurationDataSource.GetConfigurationMetadataAsync();
                _logging.TraceInformation($"Configuration Metadata - Data Version: {metadata.DataVersion}, Created: {metadata.Created} UTC, Source Environment: {metadata.SourceEnvironment}, AppName: {metadata.AppName}, Location: {metadata.Location}, DB Version: {metadata.DataBuilderVersion}", GetType(), nameof(LogMetadata));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Worked case: Ready with Downloading gives Ready.Downloading, Scanning with
        /// GetNewConfigurationData gives Scanning.GetNewConfigurationData, and WaitingForReboot
        /// gives just WaitingForReboot. The scanning detail is used when both details are present.
        /// </summary>
        private static string GetSessionStateString(SessionState state, ReadySessionStateDetail? readySessionStateDetail, ScanningSessionStateDetail? scanningSessionStateDetail)
        {
            string value = state.ToString();
            if (scanningSessionStateDetail != null)
            {
                value += $".{scanningSessionStateDetail}";
            }
            else if (readySessionStateDetail != null)
            {
                value += $".{readySessionStateDetail}";
            }
            return value;
        }

        #endregion

        public void Dispose()
        {
            DisposeRequestProcessor();
        }

        /// <summary>
        /// Stops the current loop and releases its resources. It also runs when no processor
        /// exists, because each step uses a null-conditional call inside its own try.
        /// </summary>
        private void DisposeRequestProcessor()
        {
            // Stop the thread
            try
            {
                // Force loop to exit the next time it runs
                _requestProcessorTokenSource?.Cancel();
            }
            catch
            {
            }

            // This is to kick the loop out of the Wait() call
            try
            {
                // A loop blocked in WaitOne wakes, sees the cancelled token and returns.
                _processRequestEvent?.Set();
            }
            catch
            {
            }

            // Wait for the thread to exit, so a new request processor can't run alongside the old one
            try
            {
                // Waits up to 10 seconds for the loop to end, so the next RuntimeSetup does not
                // start a second loop over the same queue while this one still runs.
                _requestProcessorTask?.Wait(10000);
            }
            catch
            {
            }

            // Free the thread
            try
            {
                // Task.Dispose throws on a task that has not completed; that exception is ignored.
                _requestProcessorTask?.Dispose();
            }
            catch
            {
            }

            // Clean up the token source after the task is done
            try
            {
                _requestProcessorTokenSource?.Dispose();
            }
            catch
            {
            }
        }
    }
}
