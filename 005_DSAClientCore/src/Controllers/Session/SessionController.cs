/*
 * Holds one update session, saves it to and loads it from an XML file, and rebuilds it from
 * downloaded configuration data. Creating a session stops the background request processor, swaps
 * in a new Session under _sessionSaveLock while keeping pending install history and optionally the
 * install flow controller, then restarts the processor. RefreshAndRepopulate and Update both fetch
 * a zipped configuration package, fall back to the download cache or record error and warning
 * messages, and then hand the parsed data to PopulateSessionController. Load and Save check path
 * safety before reading or writing with DataContractSerializer. Save writes only while _dirty is
 * set and clears it only after a successful write.
 */
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Flow;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using global::DSAClientCore.Resources;
using Intel.DSA.Common.Helpers;
using Intel.DSA.Common.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime;
using DSAClientCore.Common.Interfaces;
#nullable enable

namespace DSAClientCore.Controllers.Session
{
    public partial class SessionController : IDisposable
    {
        /// <summary>
        /// Set from the configuration data source in RefreshAndRepopulate, and in Update only when
        /// the download was not served from the cache, so a cached download keeps the template from
        /// an earlier parse.
        /// </summary>
        private string _template;
        /// <summary>
        /// Filled together with _template from the same configuration data source and kept between
        /// calls in the same way.
        /// </summary>
        private Dictionary<string, string> _systemGatherTranslations;

        /// <summary>
        /// Replaces the handler stored in _backgroundDataUpdateInternal, which the constructor
        /// first sets to BackgroundDataUpdateInternal.
        /// </summary>
        public void SetGetBackgroundDataUpdate(Func<SessionRequestProcessingResultDetail, Task> backgroundDataUpdateInternal)
        {
            _backgroundDataUpdateInternal = backgroundDataUpdateInternal;
        }

        /// <summary>
        /// Never null after construction, because the constructor always assigns a default handler.
        /// </summary>
        private Func<SessionRequestProcessingResultDetail, Task> _backgroundDataUpdateInternal;

        // lock for any logic that saves the session object
        private readonly object _sessionSaveLock = new object();
        /// <summary>
        /// Null until Create or a successful Load, and reset to null by every failed Load;
        /// RefreshAndRepopulate throws if it is still null, while Update creates a new session
        /// instead.
        /// </summary>
        private Session? _session = null;
        /// <summary>
        /// Set each time the session object is replaced; Save returns early while it is false and
        /// clears it only after a write succeeds, so a failed or refused save leaves it set for the
        /// next attempt.
        /// </summary>
        private bool _dirty = false;
        /// <summary>
        /// DateTime.MinValue means no failed save has been recorded.
        /// </summary>
        private DateTime _lastFailedSave = DateTime.MinValue;

        // queue of session requests and all requires state
        private readonly List<SessionRequest> _sessionRequests = new();
        /// <summary>
        /// Guards _sessionRequests, a plain List that is not thread-safe by itself.
        /// </summary>
        private readonly object _queueLock = new();
        /// <summary>
        /// Starts unsignaled; as an AutoResetEvent, each Set releases a single waiting thread and
        /// then resets on its own.
        /// </summary>
        private readonly AutoResetEvent _processRequestEvent = new AutoResetEvent(false);
        private readonly object _stateLock = new();
        private readonly object _eventNotificationLock = new();

        /// <summary>
        /// Passed into every Session built by CreateInternal.
        /// </summary>
        private readonly Version _currentDsaVersion;
        private readonly ILogging _logging;
        private readonly ILocalization _localization;
        private readonly IFileSystemSafety _fileSystemSafety;

        /// <summary>
        /// The processor task, its token source and the token copied from it are created together
        /// in RuntimeSetup on every session creation.
        /// </summary>
        private Task? _requestProcessorTask = null;
        private CancellationTokenSource? _requestProcessorTokenSource = null;
        private CancellationToken _requestProcessorCancellationToken;

        /// <summary>
        /// Joined to the DSA data directory by both Load and Save, so both always use the same
        /// file.
        /// </summary>
        private const string SESSION_FILENAME = "session.xml";
        /// <summary>
        /// Daily refresh cap that appears in the warning RefreshAndRepopulate logs when
        /// CanResultsRefresh refuses a download.
        /// </summary>
        private const int MAX_RESULTS_REFRESH_COUNT = 10;
        private const int TEST_MAX_RESULTS_REFRESH_COUNT = 50;

        /// <summary>
        /// Only stores its dependencies; no session exists and no processor runs until Create,
        /// CreateSavingInstallState or Update builds one.
        /// </summary>
        public SessionController(Version currentDsaVersion, IFileSystemSafety fileSystemSafetyController, ILocalization localizationController, ILogging loggingController)
        {
            _currentDsaVersion = currentDsaVersion;
            _logging = loggingController;
            _localization = localizationController;
            _fileSystemSafety = fileSystemSafetyController;

            _lastFailedSave = DateTime.MinValue;

            // Default background update handler, which SetGetBackgroundDataUpdate can replace
            // later.
            _backgroundDataUpdateInternal = BackgroundDataUpdateInternal;
        }

        /// <summary>
        /// Passes a null install flow controller, so RuntimeSetup then creates a fresh one for the
        /// new session.
        /// </summary>
        public void Create(UserLanguage userLanguage, CachedSettingsController cachedSettings, DetectedOperatingSystem detectedOperatingSystem)
        {
            CreateInternal(userLanguage, cachedSettings, detectedOperatingSystem, null);
        }

        /// <summary>
        /// Carries the given install flow controller into the new session; Update uses this to keep
        /// install progress when the language changes.
        /// </summary>
        public void CreateSavingInstallState(UserLanguage userLanguage, CachedSettingsController cachedSettings, DetectedOperatingSystem detectedOperatingSystem, Controllers.Flow.InstallFlowController? installFlowController)
        {
            CreateInternal(userLanguage, cachedSettings, detectedOperatingSystem, installFlowController);
        }

        /// <summary>
        /// Stops the request processor, replaces the session and restarts the processor, so the
        /// processor is not running while _session is swapped.
        /// </summary>
        private void CreateInternal(UserLanguage userLanguage, CachedSettingsController cachedSettings, DetectedOperatingSystem detectedOperatingSystem, Controllers.Flow.InstallFlowController? installFlowController)
        {
            // stop all running tasks
            DisposeRequestProcessor();

            // Logged after DisposeRequestProcessor returns, once queue processing has stopped.
            _logging.TraceInformation("Stopped session request queue processing", GetType(), nameof(CreateInternal));

            // Pending install history is read from the old session before it is replaced; with no
            // previous session an empty read-only collection is used, so the Session constructor
            // always gets a non-null collection.
            ReadOnlyCollection<PendingStatusInstallHistoryEntry> pendingStatusInstallHistory = _session?.PendingStatusInstallHistory ?? new ReadOnlyCollection<PendingStatusInstallHistoryEntry>(new List<PendingStatusInstallHistoryEntry>());
            // Taken so Save, which holds the same lock, never serializes while _session and _dirty
            // are being replaced.
            lock (_sessionSaveLock)
            {
                _session = new Session(_currentDsaVersion, userLanguage, cachedSettings.GetSourceEnvironment(), cachedSettings.GetOverrideIntelDetection(),
                    cachedSettings.GetBetaOptIn(), cachedSettings.GetGraphicsDriverType(), detectedOperatingSystem, installFlowController, pendingStatusInstallHistory);
                // Marks the new session so the next Save writes it even if nothing else changes.
                _dirty = true;
            }

            // Installs an install flow controller if needed and restarts the processor that was
            // stopped at the top of this method.
            RuntimeSetup();
        }

        /// <summary>
        /// Called at the end of CreateInternal after the new session is in place; it first
        /// guarantees an install flow controller, then starts the request processor.
        /// </summary>
        private void RuntimeSetup()
        {
            // if the install flow controller is still null, e.g. new object or failed to deserialize
            if (GetInstallFlowController() == null)
            {
                // we need a install flow
                InstallFlowController installFlowController = new();

                // set the new install flow
                SetInstallFlowController(installFlowController); 
            }

            // A new token source is made on each call, replacing the one from the previous
            // processor run.
            _requestProcessorTokenSource = new CancellationTokenSource();
            _requestProcessorCancellationToken = _requestProcessorTokenSource.Token;
            _logging.TraceInformation("Starting session request queue processing", GetType(), nameof(RuntimeSetup));
            // SessionRequestProcessor runs on the thread pool; the same token is kept in
            // _requestProcessorCancellationToken so the processor can check for cancellation.
            _requestProcessorTask = Task.Run(SessionRequestProcessor, _requestProcessorCancellationToken);
        }

        /// <summary>
        /// Returns RefreshAndRepopulate after a fresh download, Repopulate when cached bytes were
        /// used, and Error when no usable data exists or the package cannot be parsed; populating
        /// happens only for the first two results.
        /// </summary>
        private async Task<RefreshResult> RefreshAndRepopulate(ISettings settings, UserLanguage userLanguage, bool fromIntegrationBridge)
        {
            // Stays Repopulate unless a download succeeds, so every cache fallback path returns
            // Repopulate.
            RefreshResult result = RefreshResult.Repopulate;

            // Precondition: a session must already exist before a refresh.
            if (_session == null)
                throw new NullReferenceException();

            // The URI depends on source environment and language, so changing either points at a
            // different package and a different cache entry.
            Uri dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(), userLanguage);
            _logging.TraceInformation($"Getting configuration data from {dataUri}", GetType(), nameof(RefreshAndRepopulate));

            // Cached bytes are read before any download so they can serve as a fallback; this is
            // null when the cache holds no entry for the URI.
            byte[] cachedData = DsaApp.DownloadCache.GetBytes(dataUri)?.Content!;

            // The date and time are formatted once and reused by every error description below.
            GetFormattedDateAndTime(DateTime.Now, userLanguage, out string localizedRefreshDate, out string refreshTime);

            // clear globalized message to always populate. This will be added back in
            SetMessages(new ReadOnlyCollection<Message>(new List<Message>()));

            byte[] data;
            // CanResultsRefresh applies the daily limit at the current time; if it refuses, the
            // else branch uses the cache only.
            if (CanResultsRefresh(DateTime.Now, settings, new BuildKindController()))
            {
                try
                {
                    // Passes false as the second argument, whereas Update passes true.
                    DownloadWrapper download = await DsaApp.Download.DownloadBinaryUsingCache(dataUri, false);
                    data = download.Content;
                    // The refresh counter is incremented only after a download succeeds, so failed
                    // attempts do not count against the daily limit.
                    IncrementResultsRefreshStatus(DateTime.Now, settings);
                    result = RefreshResult.RefreshAndRepopulate;
                }
                catch (NoInternetException ex)
                {
                    // Both branches below use this description; only the message id, category and
                    // title differ.
                    string noInternetDescription = string.Format(SessionMessages.DescriptionNoConfigurationDataNoInternetRefresh, localizedRefreshDate, refreshTime);

                    // With no cached copy there is nothing to populate from, so an error message
                    // is recorded and Error is returned before any data source is built.
                    if (cachedData == null)
                    {
                        _logging.TraceError("No internet and no fallback", ex.InnerException, GetType(), nameof(RefreshAndRepopulate));
                        AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotAvailableNoInternetOnModuleRefreshNoCache, SessionMessages.TitleNoConfigurationData, noInternetDescription);
                        return RefreshResult.Error;
                    }
                    else
                    {
                        // With a cached copy the refresh is reported as failed but the method goes
                        // on to populate from stale data and returns Repopulate.
                        _logging.TraceError("No internet", ex.InnerException, GetType(), nameof(RefreshAndRepopulate));
                        AddOrReplaceSessionErrorMessage(MessageCategories.RequestFailed, MessageIds.StaleConfigurationDataNoInternetOnModuleRefreshNoCache, SessionMessages.TitleRefreshFailure, noInternetDescription);
                        // result is left at Repopulate because the bytes come from the cache.
                        data = cachedData;
                    }
                }
                catch (DownloadBinaryException ex)
                {
                    // Network errors follow the same fallback rules as missing internet but also
                    // record telemetry.
                    string networkErrorDescription = string.Format(SessionMessages.DescriptionNoConfigurationDataNetworkErrorRefresh, localizedRefreshDate, refreshTime);

                    if (cachedData == null)
                    {
                        _logging.TraceError("Network error and no fallback", ex.InnerException, GetType(), nameof(RefreshAndRepopulate));
                        // Assumes the DownloadBinaryException carries an inner exception, whose
                        // message is placed in the telemetry record.
                        Telemetry.RecordException(new NetworkRefreshFailedNoFallback($"NetworkError:{ex.InnerException!.Message}"), GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                        AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotAvailableNetworkErrorOnModuleRefreshNoCache, SessionMessages.TitleNoConfigurationData, networkErrorDescription);
                        return RefreshResult.Error;
                    }
                    else
                    {
                        _logging.TraceError("Network error", ex.InnerException, GetType(), nameof(RefreshAndRepopulate));
                        Telemetry.RecordException(new NetworkRefreshFailed($"NetworkError:{ex.InnerException!.Message}"), GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                        AddOrReplaceSessionErrorMessage(MessageCategories.RequestFailed, MessageIds.StaleConfigurationDataNetworkErrorOnModuleRefreshNoCache, SessionMessages.TitleRefreshFailure, networkErrorDescription);
                        data = cachedData;
                    }
                }
            }
            else
            {
                // Reached when the daily refresh limit applies; no download is attempted at all.
                string consoleMessage = $"Configuration data will not be refreshed, maximum daily limit ({MAX_RESULTS_REFRESH_COUNT}) has been reached";

                _logging.TraceWarning(consoleMessage, GetType(), nameof(RefreshAndRepopulate));

                if (cachedData == null)
                {
                    _logging.TraceError("Refresh limit hit and no fallback", GetType(), nameof(RefreshAndRepopulate));

                    // The description names the environment and language, since no refresh time is
                    // relevant here.
                    string noConfigurationDataDescription = string.Format(SessionMessages.DescriptionNoConfigurationDataForEnvironment, settings.GetSourceEnvironment().GetDescription(), userLanguage.GetDescription());

                    AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotAvailableOnModuleRefreshLimitReachedNoCache, SessionMessages.TitleNoConfigurationData, noConfigurationDataDescription);
                    Telemetry.RecordException(new RefreshLimitNoFallback(), GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));
                    return RefreshResult.Error;
                }
                else
                {
                    // Limit reached but cached bytes exist: populate from the cache and return
                    // Repopulate.
                    data = cachedData;
                }
            }

            IConfigurationDataSource configurationDataSource;
            // data is null only if a download or cache entry returned null content.
            if (data != null)
            {
                MemoryStream dataStream = new MemoryStream(data);
                try
                {
                    // The bytes are read as a zip archive; a corrupt or non-zip payload throws
                    // here and is handled by the catch below.
                    configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);

                    // Metadata is logged only after the archive has been opened.
                    await LogMetadata(configurationDataSource);

                    //We get the template from the server file for SBOM (in fallback case we have sample data)
                    _template = configurationDataSource.GetSystemReportTemplate();

                    //The system gather translations here once we read the SBOM file
                    _systemGatherTranslations = await configurationDataSource.GetSystemGatherTranslations();
                }
                catch (Exception ex)
                {
                    // Any failure while reading the package produces an invalid configuration
                    // error and stops before population.
                    _logging.TraceError("Failed to create configuration data source", ex, GetType(), nameof(RefreshAndRepopulate));
                    Telemetry.RecordException(ex, GetType(), fromIntegrationBridge, nameof(RefreshAndRepopulate));

                    AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotValidOnModuleRefresh, SessionMessages.TitleInvalidConfigurationData, SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
                    return RefreshResult.Error;
                }
            }
            else
            {
                // had no cached data and got no new data => error
                _logging.TraceError("Cannot create configuration data source: no data", GetType(), nameof(RefreshAndRepopulate));
                // Returns without recording a session message, only a trace entry.
                return RefreshResult.Error;
            }

            // Initialize must finish before Populate, which works from the initialized data source
            // and the current settings.
            PopulateSessionController populateSessionController = new(this, _logging, fromIntegrationBridge);
            await populateSessionController.Initialize(configurationDataSource);
            await populateSessionController.Populate(settings);

            // Reached only after populating succeeded; the value tells the caller whether fresh or
            // cached data was used.
            return result;
        }

        /// <summary>
        /// Runs a full scan update: it may create a new session, downloads configuration data,
        /// rebuilds results when ShouldPopulate allows it, and rethrows failures after recording
        /// messages and resetting the ready state.
        /// </summary>
        private async Task Update(ISettings settings)
        {
            try
            {
                // Raised for the whole update and cleared in the finally block whether the update
                // succeeds or throws.
                DownloadManager.GetInstance().WaitForPopulate = true;

                bool newSessionCreated = false;
                // The session language comes from the language setting, falling back to the system
                // default language.
                UserLanguage userLanguage = Localization.GetUserLanguageFromLanguageSetting(
                    settings.GetLanguageSetting(), settings.GetSystemDefaultLanguage());

                // A missing session or a changed language forces a new session; for example,
                // switching languages discards current results but keeps install state.
                if (_session == null || !(GetUserLanguage() == userLanguage))
                {
                    // create a new session (clears all current session data)
                    // save the detected operating system, previous install flow controller state, install history and language from settings
                    CachedSettingsController cachedSettings = new(settings);
                    // GetDetectedOperatingSystem and GetInstallFlowController are evaluated before
                    // the call, so they read the old session before it is replaced.
                    CreateSavingInstallState(userLanguage, cachedSettings, GetDetectedOperatingSystem(), GetInstallFlowController());

                    // update the thread culture if it's needed
                    Localization.SetThreadCulture(userLanguage);

                    // Makes the failure paths below treat this run as having no earlier results.
                    newSessionCreated = true;
                }

                // Used in every failure description below as the time of this attempt.
                GetFormattedDateAndTime(DateTime.Now, userLanguage, out string localizedUpdateDate, out string updateTime);

                Uri dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(),
                    userLanguage);

                _logging.TraceInformation($"Getting configuration data from {dataUri}", GetType(), nameof(Update));

                DownloadWrapper wrapper;
                try
                {
                    // Any exception other than the two caught below propagates straight to the
                    // finally block.
                    wrapper = await DsaApp.Download.DownloadBinaryUsingCache(dataUri, true);
                }
                catch (NoInternetException)
                {
                    // Without an earlier run there are no results to fall back to, so an error is
                    // shown; otherwise a stale-data warning quotes both this attempt and the last
                    // run.
                    if (newSessionCreated || GetLastRun() == null)
                    {
                        string noInternetDescription = string.Format(SessionMessages.DescriptionNoConfigurationDataNoInternetUpdate, localizedUpdateDate, updateTime);
                        AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotAvailableNoInternetOnScan, SessionMessages.TitleNoConfigurationData, noInternetDescription);
                    }
                    else
                    {
                        // The last run value is converted with ToLocalTime before it is formatted
                        // for the message.
                        GetFormattedDateAndTime(GetLastRun()!.Value.ToLocalTime(), userLanguage, out string localizedLastRunDate, out string lastRunTime);

                        string noInternetDescription = string.Format(SessionMessages.DescriptionStaleConfigurationDataNoInternetUpdate, localizedUpdateDate, updateTime, localizedLastRunDate, lastRunTime);
                        AddOrReplaceSessionWarningMessage(MessageCategories.StaleConfigurationData, MessageIds.StaleConfigurationDataNoInternetOnScan, SessionMessages.TitleStaleConfigurationData, noInternetDescription);
                    }

                    // The ready state flags are reset before rethrowing, so the caller still sees
                    // the original exception.
                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    throw;
                }
                catch (DownloadBinaryException)
                {
                    if (newSessionCreated || GetLastRun() == null)
                    {
                        string networkErrorDescription = string.Format(SessionMessages.DescriptionNoConfigurationDataNetworkErrorUpdate, localizedUpdateDate, updateTime);
                        AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotAvailableNetworkErrorOnScan, SessionMessages.TitleNoConfigurationData, networkErrorDescription);
                    }
                    else
                    {
                        GetFormattedDateAndTime(GetLastRun()!.Value.ToLocalTime(), userLanguage, out string localizedLastRunDate, out string lastRunTime);

                        string networkErrorDescription = string.Format(SessionMessages.DescriptionStaleConfigurationDataNetworkErrorUpdate, localizedUpdateDate, updateTime, localizedLastRunDate, lastRunTime);
                        AddOrReplaceSessionWarningMessage(MessageCategories.StaleConfigurationData, MessageIds.StaleConfigurationDataNetworkErrorOnScan, SessionMessages.TitleStaleConfigurationData, networkErrorDescription);
                    }

                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    // throw keeps the original exception and stack trace for the caller.
                    throw;
                }

                IConfigurationDataSource configurationDataSource;
                try
                {
                    // wrapper.Content may come from the network or from the cache; both are parsed
                    // the same way.
                    MemoryStream dataStream = new MemoryStream(wrapper.Content);

                    configurationDataSource = new ConfigurationDataSourceController(new ZipController(dataStream), dataUri);

                    // only check for new info if needed
                    if (!wrapper.FromCache)
                    {
                        // Metadata, template and translations are reread only for fresh downloads;
                        // cached downloads reuse the values from an earlier parse.
                        await LogMetadata(configurationDataSource);

                        // We get the template from the server file for SBOM (in fallback case we have sample data)
                        _template = configurationDataSource.GetSystemReportTemplate();

                        // The system gather translations here once we read the SBOM file
                        _systemGatherTranslations = await configurationDataSource.GetSystemGatherTranslations();
                    }
                }
                catch (Exception ex)
                {
                    // attempt to clear bad data that was stored in the downloadcache
                    try
                    {
                        // The bad package is removed from the download cache so a later update
                        // does not parse the same bytes again; a failure to remove it is ignored.
                        DsaApp.DownloadCache.RemoveEntry(dataUri);
                    }
                    catch
                    {
                        // well, I guess it didn't want to exist in the first place
                    }

                    // The same choice between error and stale warning as for download failures,
                    // based on whether an earlier run exists.
                    if (newSessionCreated || GetLastRun() == null)
                    {
                        // clear updates because we don't know what products that were previously update x86 aren't anymore
                        SetUpdates(null);

                        // disable auto check to mirror browser behavior
                        AutoCheckScanController autoCheckScanController = new(settings);
                        autoCheckScanController.SetAutoDetectDetails(-1, "");

                        AddOrReplaceSessionErrorMessage(MessageCategories.ConfigurationDataNotAvailable, MessageIds.ConfigurationDataNotValidOnScan, SessionMessages.TitleInvalidConfigurationData, SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
                    }
                    else
                    {
                        GetFormattedDateAndTime(GetLastRun()!.Value.ToLocalTime(), userLanguage, out string localizedLastRunDate, out string lastRunTime);

                        string invalidConfigurationDataDescription = string.Format(SessionMessages.DescriptionStaleConfigurationDataBadConfigUpdate, localizedUpdateDate, updateTime, localizedLastRunDate, lastRunTime);
                        AddOrReplaceSessionWarningMessage(MessageCategories.StaleConfigurationData, MessageIds.StaleConfigurationDataNotValidOnScan, SessionMessages.TitleStaleConfigurationData, invalidConfigurationDataDescription);
                    }

                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    // The parse failure is wrapped as BadConfigurationDataException with the
                    // original exception as its inner exception.
                    throw new BadConfigurationDataException(null, ex);
                }

                try
                {
                    // ShouldPopulate decides from whether the data came from the cache, whether
                    // the session is new and when it last ran; the else branch keeps existing
                    // results.
                    if (ShouldPopulate(wrapper.FromCache, newSessionCreated, GetLastRun()))
                    {
                        // rebuild the updates and update results
                        SetMessages(new ReadOnlyCollection<Message>(new List<Message>()));

                        // false here marks a population that does not come from the integration
                        // bridge, unlike RefreshAndRepopulate, which passes its argument through.
                        PopulateSessionController populateSessionController = new(this, _logging, false);
                        await populateSessionController.Initialize(configurationDataSource);
                        await populateSessionController.Populate(settings);

                        // create the system report controller with the system gather translations
                        SystemReportController systemReportController = new SystemReportController(new SettingsReadController(), GetSystemGatherTranslations());

                        //With this controller we call the GenerateReport method to create a file that has the same info as the terminal result
                        systemReportController.GenerateReport(GetScanResults(1, true), GetUserLanguage(), GetSystemReportTemplate(), SystemReportOutputType.Html);
                    }
                    else
                    {
                        // Skipping keeps the existing results; the log records the three inputs
                        // ShouldPopulate used.
                        _logging.TraceInformation($"Skipped populate - fromCache: {wrapper.FromCache}, newSession: {newSessionCreated}, lastRun (UTC): {GetLastRun()}", GetType(), nameof(Update));
                        // Network messages from earlier attempts are cleared because the
                        // configuration data is usable again.
                        ClearConfigurationDataNetworkMessages();
                        SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    }
                }
                catch (RulesEngineFailedToLoadException)
                {
                    // Rules engine failures clear updates and turn off auto check but add no scan
                    // failure message, unlike the general catch below; this catch must stay before
                    // catch (Exception) for that to happen.
                    SetUpdates(null);

                    // disable auto check to mirror browser behavior
                    AutoCheckScanController autoCheckScanController = new(settings);
                    autoCheckScanController.SetAutoDetectDetails(-1, "");

                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    throw;
                }
                catch (Exception)
                {
                    // Any other population or report failure is recorded as a failed scan before
                    // updates are cleared.
                    AddOrReplaceSessionErrorMessage(MessageCategories.RequestFailed, MessageIds.ScanResultsNotAvaliableOnScan, SessionMessages.TitleScanFailure, SessionMessages.DescriptionScanFailure);

                    SetUpdates(null);

                    // disable auto check to mirror browser behavior
                    AutoCheckScanController autoCheckScanController = new(settings);
                    autoCheckScanController.SetAutoDetectDetails(-1, "");

                    SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
                    throw;
                }
            }
            finally
            {
                // The last check time is recorded whether or not the update succeeded, and errors
                // here are swallowed so they never replace the exception being thrown.
                try
                {
                    // log the time that the background check was last run
                    SetBackgroundUpdateLastCheck(DateTime.UtcNow);
                }
                catch
                {
                    // ignored - this is non-critical
                }

                try
                {
                    // Cleared in its own try so a failure here cannot hide the original exception.
                    DownloadManager.GetInstance().WaitForPopulate = false;
                }
                catch
                {
                    //ignore
                }
            }
        }

        /// <summary>
        /// Returns true only when the file passes the safety check, exists and deserializes; every
        /// failure logs, sets _session to null and returns false instead of throwing.
        /// </summary>
        public bool Load(ISettingsRead readOnlySettings)
        {
            try
            {
                string dataDirectory = readOnlySettings.GetDsaDataDirectory();
                string filename = Path.Combine(dataDirectory, SESSION_FILENAME);

                try
                {
                    // ensure the file is safe
                    PathSafetyEnum safety = _fileSystemSafety.IsFileSafe(filename, false);
                    // Any result other than SafeFile refuses the load; false is passed as
                    // failSilent, so safety problems are not silenced.
                    if (safety != PathSafetyEnum.SafeFile)
                    {
                        _logging.TraceError($"Failed to deserialize session because {filename} is not safe {safety}", GetType(), nameof(Load));
                        _session = null;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to deserialize session because exception testing file safety", ex, GetType(), nameof(Load));
                    _session = null;
                    return false;
                }

                // A missing file is logged as a warning, not an error, for example on the first
                // run.
                if (!File.Exists(filename))
                {
                    _logging.TraceWarning($"Failed to deserialize session because {filename} does not exist", GetType(), nameof(Load));
                    _session = null;
                    return false;
                }

                // Opened read-only with FileMode.Open; the existence check above means this
                // normally finds the file.
                using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                {
                    // Limits each string in the XML to 32768 characters; a longer string makes
                    // ReadObject throw, which the outer catch turns into a failed load.
                    XmlDictionaryReaderQuotas readerQuotas = new XmlDictionaryReaderQuotas
                    {
                        MaxStringContentLength = 32768
                    };
                    using (XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(fileStream, readerQuotas))
                    {
                        DataContractSerializer ser = new DataContractSerializer(typeof(Session));

                        // verifyObjectName is true, so the root element must match the Session
                        // data contract or the read fails.
                        _session = (Session)ser.ReadObject(reader, true);

                        // fix bad serialized object
                        if (_session.State == SessionState.Ready)
                        {
                            // A session saved in the Ready state has its ReadySessionStateDetail
                            // reset to None after loading.
                            _session.ReadySessionStateDetail = ReadySessionStateDetail.None;
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to deserialize session", ex, GetType(), nameof(Load));
                Telemetry.RecordException(ex, GetType(), false, nameof(Load));
                _session = null;
                return false;
            }
        }

        /// <summary>
        /// Writes the session only when it has changed; returns true for a clean session or a
        /// successful write, and false for unsafe paths or exceptions, leaving _dirty set in every
        /// false case.
        /// </summary>
        public bool Save(ISettingsRead readOnlySettings)
        {
            // Held for the whole save so CreateInternal cannot replace the session midway through
            // serialization.
            lock (_sessionSaveLock)
            {
                // Nothing changed since the last successful write, so the file is left untouched.
                if (!_dirty)
                {
                    return true;
                }

                string? fileName = null;
                bool success = false;
                try
                {
                    // failSilent only suppresses logging of safety and directory failures; the
                    // outer catch still logs and records telemetry.
                    bool failSilent = ShouldSaveFailSilently();

                    // ensure the directory is safe
                    string dataDirectory = readOnlySettings.GetDsaDataDirectory();
                    // Any result other than SafeDirectory refuses the save before anything is
                    // created or written.
                    PathSafetyEnum directorySafety = _fileSystemSafety.IsDirectorySafe(dataDirectory, failSilent);
                    if (directorySafety != PathSafetyEnum.SafeDirectory)
                    {
                        if (!failSilent)
                        {
                            _logging.TraceError($"Failed to serialize session because data directory is not safe {directorySafety}", GetType(), nameof(Save));
                        }
                        return false;
                    }
                    // Directories are created only when missing; because of the short-circuit, an
                    // existing directory skips CreateOrVerifyDsaDirectoriesAndFiles.
                    if (!Directory.Exists(dataDirectory) && !_fileSystemSafety.CreateOrVerifyDsaDirectoriesAndFiles(readOnlySettings, failSilent))
                    {
                        if (!failSilent)
                        {
                            _logging.TraceError("Failed to serialize session because data directory does not exist and cannot be created", GetType(), nameof(Save));
                        }
                        return false;
                    }

                    fileName = Path.Combine(dataDirectory, SESSION_FILENAME);

                    try
                    {
                        // ensure the file is safe
                        PathSafetyEnum fileSafety = _fileSystemSafety.IsFileSafe(fileName, failSilent);
                        // The file is checked separately from its directory; any result other than
                        // SafeFile refuses the save.
                        if (fileSafety != PathSafetyEnum.SafeFile)
                        {
                            if (!failSilent)
                            {
                                _logging.TraceError($"Failed to serialize session because file is not safe {fileSafety}", GetType(), nameof(Save));
                            }
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (!failSilent)
                        {
                            _logging.TraceError("Failed to serialize session because exception testing file safety", ex, GetType(), nameof(Save));
                        }
                        return false;
                    }

                    // FileMode.Create truncates an existing file, so an exception during
                    // WriteObject can leave a partial file on disk.
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                    {
                        // The writer is disposed before the stream, which flushes the XML into the
                        // file before the file is closed.
                        using (XmlWriter writer = XmlWriter.Create(fileStream, new XmlWriterSettings()))
                        {
                            DataContractSerializer ser = new DataContractSerializer(typeof(Session));

                            // serialize the object
                            ser.WriteObject(writer, _session);
                        }
                    }

                    // Set just before return so the finally block clears _dirty only for a
                    // completed write.
                    success = true;
                    return true;
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to serialize session", ex, GetType(), nameof(Save));
                    Telemetry.RecordException(ex, GetType(), false, nameof(Save));

                    return false;
                }
                finally
                {
                    // Early returns and exceptions leave success false, so the session stays dirty
                    // and the next Save tries again.
                    if (success)
                    {
                        _dirty = false;
                    }
                }
            }
        }
    }
}
