/*
 * Runs one scan of the computer and fills the session with devices, system inventory, matched
 * software configurations, update offers, report components, messages and notifications.
 * Initialize must run first to build the rules engine from the configuration data source. Populate
 * then resolves the DSA operating system, loads and filters configurations, runs three scans in
 * parallel (devices, storage devices, inventory), stores their data, and hands over to
 * CalculateResults and StoreResults. Driver updates come from hardware id matching, two per-device
 * conflict filters and version comparison. Program, BIOS, custom-detection and registry updates
 * each have their own path, and MergeUpdates joins them all. The rules engine is asked at many
 * points and can exclude matches, replace drivers, override update decisions and edit created
 * objects, while most shared state lives in the SessionController.
 */
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Flow;
using DSAClientCore.Controllers.Execution.RulesEngines;
using DSAClientCore.Controllers.Programs;
using DSAClientCore.Helpers;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Helpers;
using Intel.DSA.Common.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Rules;
using Intel.DSA.CommonCore.Rules.Controllers.Configuration;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using Intel.DSA.CommonCore.Translations;
using Intel.DSA.CommonCore.Controllers.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Threading.Tasks;
using System.IO;
using System.Collections.ObjectModel;
using Intel.DSA.CommonCore;

namespace DSAClientCore.Controllers.Session
{
    /// <summary>
    /// Derives from LoggingBaseClass, which supplies the TraceMethodStart and TraceMethodEnd calls
    /// used in MatchDevicesAndDriverConfigurations. Only the public constructor creates
    /// SystemInformation, Devices and VersionDetection. With the two internal constructors these
    /// stay null until they are assigned through the properties, so any step that reads them needs
    /// that assignment first.
    /// </summary>
    public class PopulateSessionController : LoggingBaseClass
    {
        /// <summary>
        /// These category names are compared against node.Category in GetMutableDeviceComponents,
        /// next to the ComponentCategory constants. The storage name also limits which components
        /// SetParentForStorageMutableDeviceComponents may nest.
        /// </summary>
        private const string PROCESSOR_DEVICE_COMPONENT_CATEGORY = "Processor";
        private const string STORAGE_DEVICE_COMPONENT_CATEGORY = "Storage";

        /// <summary>
        /// Holds the scan state read and written here. Steps pass data to each other through it,
        /// for example SetComputerData stores devices that CalculateResults reads later.
        /// </summary>
        private readonly SessionController _sessionController;
        /// <summary>
        /// Keys copied under the DriverDetails category by SetDriverProperties. The attributes are
        /// added in this list order.
        /// </summary>
        private readonly List<string> _driverPropertyResourceKeys = new()
        {
            ResourceKeys.DriverProviderName,
            ResourceKeys.DriverName,
            ResourceKeys.DriverVersion,
            ResourceKeys.DriverDate
        };
        /// <summary>
        /// The single key copied under FirmwareDetails by SetFirmwareProperties.
        /// </summary>
        private readonly List<string> _firmwareResourceKeys = new()
        {
            ResourceKeys.StorageFirmwareRevision
        };
        /// <summary>
        /// Keys read inside volume children by SetDiskDriveProperties. The first entry, the file
        /// system key, decides whether a child counts as a volume at all, so reordering this list
        /// changes which children are picked up.
        /// </summary>
        private readonly List<string> _diskDriveResourceKeyList = new()
        {
            ResourceKeys.StorageFileSystem,
            ResourceKeys.StorageCompressed,
            ResourceKeys.StorageSize,
            ResourceKeys.StorageFreeSpace
        };
        /// <summary>
        /// Keys that SetDeviceProperties leaves out of DeviceDetails. It holds the same keys as the
        /// driver and firmware lists. A key added to either of those lists but not here is copied a
        /// second time, under DeviceDetails.
        /// </summary>
        private readonly List<string> _nonDevicePropertyResourceKeys = new()
        {
            ResourceKeys.DriverProviderName,
            ResourceKeys.DriverName,
            ResourceKeys.DriverVersion,
            ResourceKeys.DriverDate,
            ResourceKeys.StorageFirmwareRevision,
        };
        private readonly Intel.DSA.CommonCore.Interfaces.ILogging _logging;
        /// <summary>
        /// _invoked makes Populate a one-time call. _initialized becomes true only after Initialize
        /// has built the rules engine and ArcDetect without throwing.
        /// </summary>
        private bool _invoked;
        private bool _initialized;
        /// <summary>
        /// Forwarded to telemetry, download checks and the OEM lookup. It does not change the order
        /// or branching of the scan in this class.
        /// </summary>
        private bool _fromIntegrationBridge;
        /// <summary>
        /// These hold the results of the three parallel subtasks. They are null until
        /// GetComputerData assigns them, and Populate and SetComputerData read their Data without a
        /// null check afterwards.
        /// </summary>
        private PopulateSessionSubtaskResult _populateDevicesResult = null;
        private PopulateSessionSubtaskResult _populateStorageDevicesResult = null;
        private PopulateSessionSubtaskResult _populateSystemInventoryResult = null;
        /// <summary>
        /// Set by Initialize. Translations, the system gather XML, registry files, the OS list, OEM
        /// data and install history links are all read through it during Populate.
        /// </summary>
        private IConfigurationDataSource _configurationDataSource = null;
        /// <summary>
        /// This is an EmptyRulesEngine from the internal constructors or the RulesEngine built in
        /// Initialize. The public constructor leaves it null until Initialize runs.
        /// </summary>
        private BaseRulesEngine _rulesEngine;
        /// <summary>
        /// Suppresses offers for updates already installed at the same display-masked version, and
        /// is refreshed at the end of Populate.
        /// </summary>
        private InstallHistoryController _installHistory;

        /// <summary>
        /// Only this constructor creates the concrete system information, device and version
        /// detection controllers. The install history comes from the application-wide DsaApp
        /// instance rather than from the caller.
        /// </summary>
        public PopulateSessionController(SessionController sessionController, Intel.DSA.CommonCore.Interfaces.ILogging logging, bool fromIntegrationBridge)
        {
            _sessionController = sessionController;
            _logging = logging;
            _fromIntegrationBridge = fromIntegrationBridge;
            SystemInformation = new Computer.SystemInformationController();
            Devices = new Computer.DeviceController();
            VersionDetection = new Intel.DSA.CommonCore.Controllers.Computer.VersionDetectionController(_logging, Global.Registry);
            _installHistory = DsaApp.InstallHistory;
        }

        /// <summary>
        /// Methods that use only _logging and _rulesEngine, such as DoAnyHardwareIdsMatchDevice or
        /// OneConfigurationPerDevice, can run on an instance built this way. _initialized stays
        /// false, so Populate throws on it.
        /// </summary>
        internal PopulateSessionController(Intel.DSA.CommonCore.Interfaces.ILogging logging)
        {
            _logging = logging;
            // This constructor sets no session or history. It uses an empty rules engine so the
            // matching helpers can run alone.
            _rulesEngine = new EmptyRulesEngine();
        }

        /// <summary>
        /// This takes the session and install history from the caller instead of DsaApp.
        /// _configurationDataSource stays null, so paths that read it, such as GetRegistryUpdates
        /// or the inventory translations, need Initialize first. Initialize replaces the empty
        /// rules engine with the real one.
        /// </summary>
        internal PopulateSessionController(SessionController sessionController, Intel.DSA.CommonCore.Interfaces.ILogging logging, InstallHistoryController installHistoryController)
        {
            _sessionController = sessionController;
            _logging = logging;
            _rulesEngine = new EmptyRulesEngine();
            _installHistory = installHistoryController;
        }

        /// <summary>
        /// A load failure is logged, sent to telemetry and added to the session as an error
        /// message. It is then rethrown wrapped in RulesEngineFailedToLoadException, which leaves
        /// _initialized false so Populate refuses to run.
        /// </summary>
        public async Task Initialize(IConfigurationDataSource configurationDataSource)
        {
            // The data source is stored before the try, so it is kept even if the rules engine
            // fails to build.
            _configurationDataSource = configurationDataSource;

            try
            {
                // Only the translations are awaited. The rules and the configuration files are
                // read synchronously before the engine is built.
                var translations = await _configurationDataSource.GetRulesTranslations();
                var configurationFiles = _configurationDataSource.GetRulesConfigurationFiles();
                _rulesEngine = new RulesEngine(_configurationDataSource.GetRules(), _logging, Global.Telemetry, Global.Localization, translations, configurationFiles, Global.Registry);
            }
            catch (Exception ex)
            {
                _logging.TraceError("Rules Engine failed to load", ex, GetType(), nameof(Initialize));
                Global.Telemetry.RecordException(ex, GetType(), _fromIntegrationBridge, nameof(Initialize));
                _sessionController.AddOrReplaceSessionErrorMessage(MessageCategories.Info, MessageIds.InvalidConfigurationData, Resources.SessionMessages.TitleInvalidConfigurationData, Resources.SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
                // The original failure travels as the inner exception. Callers see only the
                // wrapping type.
                throw new RulesEngineFailedToLoadException(null, ex);
            }

            // ArcDetect is created only after the rules engine was built, so a failed load leaves
            // it unset. Later, GetAndSetArcData passes its JSON output into this same engine.
            ArcDetect = new ArcDetectController(_configurationDataSource, _logging);
            // This is set last, so a throw anywhere above leaves the instance unusable for
            // Populate.
            _initialized = true;
        }

        /// <summary>
        /// Runs the scan in a fixed order: OS resolution, rules engine setup, configuration loading
        /// and beta filtering, system type detection, parallel hardware scans, session device data,
        /// OEM details, ArcDetect output, configuration filtering, result calculation, auto-check
        /// details, a background telemetry snapshot, timestamps and the install history refresh.
        /// Several sub-steps catch and log their own failures, so a scan often finishes with
        /// partial or stale data instead of throwing.
        /// </summary>
        public async Task Populate(ISettings settings)
        {
            // Initialize must complete first, because it builds the rules engine and the Arc
            // detection controller. Each instance scans once, so a new controller is needed for
            // each scan.
            if (!this._initialized)
            {
                throw new Exception("PopulateSessionController not initialized");
            }

            // This is checked after _initialized, so a second call throws before any session state
            // is touched.
            if (_invoked)
            {
                throw new Exception("Can only call Populate once");
            }

            // _invoked is set before the scanning state changes. A call that fails later still
            // counts as the one allowed call.
            _invoked = true;
            // Scanning state is always reset to ready in the finally block, even when a step
            // throws.
            _sessionController.SetStateScanning(ScanningSessionStateDetail.Populating);

            try
            {
                // The thread culture follows the session's user language, so resource strings read
                // on this thread match it. The inventory subtask sets the culture again on its own
                // thread.
                Global.Localization.SetThreadCulture(_sessionController.GetUserLanguage());
                // A failed OS list load is only logged. dsaOperatingSystems then stays null and is
                // passed on as null.
                OsDetailsCollection dsaOperatingSystems = null;
                try
                {
                    dsaOperatingSystems = await _configurationDataSource.GetOperatingSystems();
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to get OS list", ex, GetType(), nameof(Populate));
                }
                var dsaOperatingSystemController = new DsaOperatingSystemController();
                // The DSA OS is picked from the loaded list using the detected OS. A null result
                // clears all configurations in GetAndSetSoftwareConfigurations and skips custom
                // detection in CalculateResults.
                OsDetails computerDsaOperatingSystem = dsaOperatingSystemController.GetComputerDsaOperatingSystem(dsaOperatingSystems, _sessionController.GetDetectedOperatingSystem());
                // Telemetry receives the resolved OS even when it is null. Only the OS id and the
                // trace line below need a non-null value.
                _sessionController.SetTelemetryOperatingSystem(computerDsaOperatingSystem);
                if (computerDsaOperatingSystem != null)
                {
                    Global.Telemetry.SetOsId(computerDsaOperatingSystem.DsaId);
                    _logging.TraceInformation($"DSA OS: {computerDsaOperatingSystem.Name} ({computerDsaOperatingSystem.DsaId})", GetType(), "Populate");
                }

                // The rules engine is initialized here on every scan, after the OS is known and
                // before any rule hook such as AfterDeviceScan runs.
                _rulesEngine.Initialize();
                // This stays null if loading throws. Later, null triggers the stale-configuration
                // fallback in GetAndSetSoftwareConfigurations. It does not mean an empty
                // configuration set.
                List<SoftwareConfiguration> softwareConfigurations = null;
                try
                {
                    softwareConfigurations = _configurationDataSource.GetSoftwareConfigurations();
                    // Beta configurations are removed here unless the user opted in. Later steps
                    // never see them.
                    if (!settings.GetBetaOptIn())
                        softwareConfigurations = softwareConfigurations.Where(c => !c.IsBeta).ToList();
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to get software configurations", ex, GetType(), "Populate");
                    // Telemetry records a NoSoftwareConfigurations marker rather than the caught
                    // exception. The original exception appears only in the trace log.
                    Global.Telemetry.RecordException(new NoSoftwareConfigurations(), GetType(), _fromIntegrationBridge, nameof(Populate));
                    _sessionController.AddOrReplaceSessionErrorMessage(MessageCategories.Info, MessageIds.NoSoftwareConfigurations, Resources.SessionMessages.TitleInvalidConfigurationData, Resources.SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
                }

                // Board model and manufacturer come from the live system information controller.
                // The inventory scan has not run yet at this point.
                string boardNumber = SystemInformation.GetMotherboardModel();
                string boardManufacturer = SystemInformation.GetMotherboardManufacturer();
                // Built with the DSA OS (possibly null), the IsOsLtsc flag and the source
                // environment from settings. The same controller later filters configurations and
                // returns the filtered sets in GetAndSetSoftwareConfigurations.
                ISoftwareConfiguration softwareConfigurationController = new SoftwareConfigurationController(computerDsaOperatingSystem, SystemInformation.IsOsLtsc(), settings.GetSourceEnvironment(), _logging);
                bool isIntelSystem;
                // The override forces the non-Intel path even on Intel boards.
                if (settings.GetOverrideIntelDetection())
                {
                    isIntelSystem = false;
                    _logging.TraceInformation($"Overrode Intel system detection for {boardManufacturer} {boardNumber}", GetType(), "Populate");
                }
                else
                {
                    // The beta filter has already run, so detection only sees configurations this
                    // user can receive.
                    isIntelSystem = softwareConfigurationController.IsIntelSystem(boardManufacturer, boardNumber, softwareConfigurations);
                    _logging.TraceInformation($"{boardManufacturer} {boardNumber} is {(isIntelSystem ? "" : "not ")}an Intel system", GetType(), "Populate");
                }
                
                // The device, storage and inventory scans run in parallel and block until all
                // finish. The result fields are set even on failure, so the Data reads below do
                // not hit a null result.
                GetComputerData(isIntelSystem);

                // Rules may adjust scanned devices before they are turned into immutable session
                // devices in SetComputerData.
                _rulesEngine.AfterDeviceScan(_populateDevicesResult.Data as List<MutableDevice>);
                // Both lists go through AfterDeviceScan. A failed subtask has null Data, and the
                // as cast turns that into null, so the rule receives null for that list.
                _rulesEngine.AfterDeviceScan(_populateStorageDevicesResult.Data as List<MutableDevice>);

                // After this, the session holds this scan's devices, storage devices and
                // inventory, or the previous ones where a subtask failed.
                SetComputerData();

                // OEM details must be in the session before the Arc and result steps, which read
                // the manufacturer.
                await SetOemSupportDetails(isIntelSystem);

                // The manufacturer here is the OEM name stored by SetOemSupportDetails. It is null
                // on the isIntelSystem path and for unknown OEMs.
                GetAndSetArcData(_sessionController.GetManufacturer());

                // This sets the driver, program, custom, BIOS and registry configurations that
                // CalculateResults reads next. It runs after device data is stored, so the device
                // lists and configurations in the session come from the same scan whenever both
                // succeeded.
                GetAndSetSoftwareConfigurations(computerDsaOperatingSystem, softwareConfigurations, boardNumber, softwareConfigurationController, isIntelSystem);

                // The graphics DCH flag is read once and passed to both result calculation and the
                // telemetry snapshot, so both see the same value.
                bool isDch = SystemInformation.IsGraphicsDch();

                // PopulateResults calculates every update and component from session state and
                // then writes them back to the session.
                await PopulateResults(settings, computerDsaOperatingSystem, isIntelSystem, isDch);

                // This reads the merged session updates, so it has to run after PopulateResults.
                UpdateAutoDetectDetails(settings);

                // The snapshot runs in the background and is not awaited. Its errors are only
                // logged.
                LogDevicesDriversTelemetrySnapshot(isIntelSystem, isDch);

                // These lines run only if every step above returned normally. A throw skips them,
                // and the finally block still resets the state.
                _sessionController.SetIsFirstScanCompleted();
                _sessionController.SetLastRun(DateTime.UtcNow);
                // LastRun is in UTC, while the data-update date uses local time.
                _sessionController.SetLastDataUpdateDate(DateTime.Now);
                // The install history refresh runs last and is awaited. Its failures are only
                // logged.
                await RefreshInstallHistory();
            }
            finally
            {
                // This runs on success and on failure. Any exception from the try still propagates
                // after it.
                _sessionController.SetStateReadyOverwriteFlags(ReadySessionStateDetail.None);
            }
        }

        /// <summary>
        /// There are three outcomes. With a DSA OS and a loaded list, the list is filtered, stored
        /// and marked fresh. With a DSA OS but no list, the previous configurations are kept if
        /// they fit the system type, or cleared, and then marked not fresh. With no DSA OS,
        /// everything is cleared and an error message is added, and the freshness flag keeps its
        /// previous value.
        /// </summary>
        private void GetAndSetSoftwareConfigurations(OsDetails computerDsaOperatingSystem, List<SoftwareConfiguration> softwareConfigurations, string boardNumber, ISoftwareConfiguration softwareConfigurationController, bool isIntelSystem)
        {
            if (computerDsaOperatingSystem != null)
            {
                if (softwareConfigurations != null)
                {
                    if (isIntelSystem)
                    {
                        // The board number narrows the configurations to this board. The same
                        // controller then returns the BIOS and registry sets produced by that
                        // filter.
                        softwareConfigurationController.FilterIntelSystemConfigurations(softwareConfigurations, boardNumber);
                        _sessionController.SetBiosConfiguration(softwareConfigurationController.GetBiosConfiguration());
                        _sessionController.SetRegistryConfigurations(softwareConfigurationController.GetRegistryConfigurations());
                    }
                    else
                    {
                        softwareConfigurationController.FilterConfigurations(softwareConfigurations);
                        // Non-Intel systems get no BIOS or registry configurations.
                        _sessionController.SetBiosConfiguration(null);
                        _sessionController.SetRegistryConfigurations(null);
                    }

                    // Driver, program and custom configurations are read from the controller after
                    // whichever filter ran above, so they share one filtering pass.
                    _sessionController.SetDriverConfigurations(softwareConfigurationController.GetDriverConfigurations());
                    _sessionController.SetProgramConfigurations(softwareConfigurationController.GetProgramConfigurations());
                    _sessionController.SetCustomConfigurations(softwareConfigurationController.GetCustomConfigurations());

                    _sessionController.SetIsConfigurationDataFresh(true);
                }
                else
                {
                    // Stale configurations are reused only if they are complete and their shape
                    // fits this system type. Intel needs BIOS and registry. Non-Intel needs
                    // neither. Otherwise everything is cleared so no mix of old and new is used.
                    if (_sessionController.GetDriverConfigurations() != null
                        && _sessionController.GetProgramConfigurations() != null
                        && _sessionController.GetCustomConfigurations() != null
                        && (
                            (isIntelSystem && _sessionController.GetBiosConfiguration() != null && _sessionController.GetRegistryConfigurations() != null)
                            || (!isIntelSystem && _sessionController.GetBiosConfiguration() == null && _sessionController.GetRegistryConfigurations() == null)
                        )
                    )
                    {
                        // Reuse is reported as an exception type in telemetry and as a warning
                        // message, but nothing is reassigned. The session simply keeps the old
                        // lists.
                        Global.Telemetry.RecordException(new StaleSoftwareConfigurationsFallback(), this.GetType(), false);
                        _logging.TraceWarning("Fell back to stale software configurations", this.GetType());
                        _sessionController.AddOrReplaceSessionWarningMessage(MessageCategories.Update, MessageIds.StaleUpdateData, Resources.SessionMessages.TitleStaleUpdateData, Resources.SessionMessages.DescriptionStaleUpdateData);
                    }
                    else
                    {
                        _sessionController.SetDriverConfigurations(null);
                        _sessionController.SetProgramConfigurations(null);
                        _sessionController.SetCustomConfigurations(null);
                        _sessionController.SetRegistryConfigurations(null);
                        _sessionController.SetBiosConfiguration(null);
                    }
                    // Both the reuse branch and the clear branch mark the data as not fresh.
                    _sessionController.SetIsConfigurationDataFresh(false);
                }
            }
            else
            {
                // Without a DSA OS no configuration can be filtered, so none are kept, including
                // ones from an earlier scan.
                _sessionController.SetDriverConfigurations(null);
                _sessionController.SetProgramConfigurations(null);
                _sessionController.SetCustomConfigurations(null);
                _sessionController.SetRegistryConfigurations(null);
                _sessionController.SetBiosConfiguration(null);

                Global.Telemetry.RecordException(new SessionNoDsaOs(), this.GetType(), false);
                _logging.TraceError("No DSA OS. Can't filter software configurations for this computer", this.GetType());
                _sessionController.AddOrReplaceSessionErrorMessage(MessageCategories.Info, MessageIds.NoDsaOperatingSystem, Resources.SessionMessages.TitleInvalidConfigurationData, Resources.SessionMessages.DescriptionInvalidConfigurationDataBadConfig);
            }
        }

        /// <summary>
        /// Hands the applicable-update count and the joined ids to an auto-check controller built
        /// from the current settings.
        /// </summary>
        private void UpdateAutoDetectDetails(ISettings settings)
        {
            var autoCheckScanController = new AutoCheckScanController(settings);
            // GetUpdates returns what StoreResults set. That is null when no update source
            // produced a list, otherwise the merged list. An empty merged list gives count 0 and
            // an empty id string, which is different from the -1 case.
            var applicableUpdates = _sessionController.GetUpdates();
            if (applicableUpdates == null)
            {
                // -1 marks "no update list" to the auto-check, as opposed to a count of 0.
                autoCheckScanController.SetAutoDetectDetails(-1, string.Empty);
            }
            else
            {
                string ids = string.Empty;
                foreach (var update in applicableUpdates)
                {
                    // The ids are joined with ';' and the trailing separator is trimmed. For
                    // example, Ids 12 and 34 give "12;34".
                    ids += $"{update.Id};";
                }
                ids = ids.TrimEnd(';');
                autoCheckScanController.SetAutoDetectDetails(applicableUpdates.Count, ids);
            }
        }

        /// <summary>
        /// The work runs on a discarded thread-pool task. It reads the session's devices, storage
        /// devices, applications and inventory when the task runs, which can be after Populate has
        /// moved on or finished.
        /// </summary>
        private void LogDevicesDriversTelemetrySnapshot(bool isIntelSystem, bool isDch)
        {
            _ = Task.Run(() =>
            {
                // Devices and storage devices are put into one list. If reading them throws,
                // whatever was added so far is still used.
                List<Device> allDevices = new List<Device>();
                try
                {
                    if (_sessionController.GetDevices() != null)
                    {
                        allDevices.AddRange(_sessionController.GetDevices());
                    }
                    if (_sessionController.GetStorageDevices() != null)
                    {
                        allDevices.AddRange(_sessionController.GetStorageDevices());
                    }
                }
                catch (Exception ex)
                {
                    _logging.TraceError(ex, GetType(), nameof(LogDevicesDriversTelemetrySnapshot));
                }

                // LogDevices is skipped for an empty list, but the snapshot below is recorded
                // either way.
                if (allDevices.Count > 0)
                {
                    try
                    {
                        DeviceController.LogDevices(allDevices);
                    }
                    catch (Exception ex)
                    {
                        _logging.TraceError(ex, GetType(), nameof(LogDevicesDriversTelemetrySnapshot));
                    }
                }

                try
                {
                    // The snapshot takes the applications that StoreResults stored, so it reflects
                    // this scan's program and custom detection results.
                    RecordScanSnapshot(allDevices, _sessionController.GetApplications(), _sessionController.GetSystemInventory(), isIntelSystem, _sessionController.GetUserLanguage(), isDch);
                }
                catch (Exception ex)
                {
                    _logging.TraceError(ex, GetType(), nameof(LogDevicesDriversTelemetrySnapshot));
                }
            });
        }

        /// <summary>
        /// Wraps the device scan in Task.Run, so it runs on the thread pool next to the other two
        /// scans started in GetComputerData.
        /// </summary>
        internal Task<PopulateSessionSubtaskResult> StartPopulateDevicesTask(IDevices deviceController)
        {
            return
                Task.Run(async () => await PopulateDevices(deviceController));
        }

        /// <summary>
        /// This never throws. Every failure becomes a result with Success false and null Data, and
        /// SetComputerData reads that as no new device list.
        /// </summary>
        private async Task<PopulateSessionSubtaskResult> PopulateDevices(IDevices deviceController)
        {
            // The prefix is joined with the method name from GetExceptionLocation to form the
            // telemetry location.
            string telemetryExceptionLocation = "S:GD:";
            try
            {
                List<MutableDevice> devices = await deviceController.GetDevices();
                return new PopulateSessionSubtaskResult() { Data = devices, Success = true };
            }
            catch (AggregateException aex)
            {
                // Telemetry locations starting with "M:" mark a failure with more than one inner
                // exception. Those starting with "S:" mark a single one.
                if (aex.InnerExceptions.Count > 1)
                {
                    telemetryExceptionLocation = "M:GD:";
                }

                int i = 1;
                foreach (var ex in aex.InnerExceptions)
                {
                    _logging.TraceError($"Failed to populate device data ({i++})", ex, GetType(), nameof(PopulateDevices));
                    // GetExceptionLocation finds the method and type each inner exception came
                    // from. Telemetry uses these as the source instead of this method.
                    Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateDevices));
                    Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, telemetryExceptionLocation + methodName);
                    i++;
                }

                // Data stays null, which is what SetComputerData checks.
                return new PopulateSessionSubtaskResult() { Success = false };
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to populate device data", ex, GetType(), nameof(PopulateDevices));
                Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateDevices));
                string exceptionLocation = telemetryExceptionLocation + methodName;
                if (ex is System.IO.FileLoadException)
                {
                    // A FileLoadException is tagged with the runtime library version so load
                    // failures can be grouped by it.
                    Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, Intel.DSA.CommonCore.Helpers.Common.GetMsvcVersion() + ":" + exceptionLocation);
                }
                else
                {
                    Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, exceptionLocation);
                }
                return new PopulateSessionSubtaskResult() { Success = false };
            }
        }

        /// <summary>
        /// Wraps the storage scan in Task.Run with the detected OS captured at start time.
        /// </summary>
        internal Task<PopulateSessionSubtaskResult> StartPopulateStorageDevicesTask(IDevices deviceController, DetectedOperatingSystem os)
        {
            return Task.Run(async () => await PopulateStorageDevices(deviceController, os));
        }

        /// <summary>
        /// The failure handling matches PopulateDevices. It never throws and returns Success false
        /// with null Data.
        /// </summary>
        private async Task<PopulateSessionSubtaskResult> PopulateStorageDevices(IDevices deviceController, DetectedOperatingSystem os)
        {
            string telemetryExceptionLocation = "S:GSD:";
            try
            {
                // Storage scanning depends on the OS check for Windows 7, so it cannot run without
                // a detected OS.
                if (os == null)
                {
                    _logging.TraceError("Cannot populate storage device data without valid DetectedOperatingSystem", GetType(), nameof(PopulateStorageDevices));
                    return new PopulateSessionSubtaskResult() { Success = false };
                }
                // Only the Windows 7 flag from the detected OS reaches the storage scan.
                List<MutableDevice> devices = await deviceController.GetStorageDevices(DetectedOperatingSystem.IsWindows7(os));
                return new PopulateSessionSubtaskResult() { Data = devices, Success = true };
            }
            catch (AggregateException aex)
            {
                if (aex.InnerExceptions.Count > 1)
                {
                    telemetryExceptionLocation = "M:GSD:";
                }

                int i = 1;
                foreach (var ex in aex.InnerExceptions)
                {
                    _logging.TraceError($"Failed to populate storage device data ({i++})", ex, GetType(), nameof(PopulateStorageDevices));
                    Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateStorageDevices));
                    Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, telemetryExceptionLocation + methodName);
                    i++;
                }
                return new PopulateSessionSubtaskResult() { Success = false };
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to populate storage device data", ex, GetType(), nameof(PopulateStorageDevices));
                Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateStorageDevices));
                string exceptionLocation = telemetryExceptionLocation + methodName;
                Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, exceptionLocation);
                return new PopulateSessionSubtaskResult() { Success = false };
            }
        }

        /// <summary>
        /// Runs the inventory scan on the thread pool and passes the user language so that thread
        /// can set its culture.
        /// </summary>
        internal Task<PopulateSessionSubtaskResult> StartPopulateSystemInventoryTask(bool isIntelSystem, ISystemInformation systemInformation, UserLanguage userLanguage)
        {
            return Task.Run(async () => await PopulateSystemInventory(isIntelSystem, SystemInformation, userLanguage));
        }

        /// <summary>
        /// Builds and fills a SystemInventoryController in guarded stages: thread culture,
        /// translations, system gather XML, controller initialize, then inventory population. Each
        /// stage that fails returns Success false. The outer catch turns any remaining exception
        /// into the same result, so the task itself does not fault.
        /// </summary>
        private async Task<PopulateSessionSubtaskResult> PopulateSystemInventory(bool isIntelSystem, ISystemInformation systemInformation, UserLanguage userLanguage)
        {
            try
            {
                try
                {
                    Global.Localization.SetThreadCulture(userLanguage);
                }
                catch
                {
                    // if we can't set the thread locale, something is fundamentally wrong. don't directly fail to scan, but gather telemetry in case something is failing in the GetTranslations step next.
                }
                // Translations are required here. Unlike CalculateResults, a failure ends the
                // inventory scan.
                Dictionary<string, string> translations = null;
                try
                {
                    translations = await _configurationDataSource.GetSystemGatherTranslations();
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to get translations", ex, GetType(), nameof(PopulateSystemInventory));
                    // The wrapper exception carries the original type and message as text. The
                    // original exception object is not sent.
                    Global.Telemetry.RecordException(new SystemInventoryFailedTranslations($"{ex.GetType()}:{ex.Message}"), GetType(), _fromIntegrationBridge, nameof(PopulateSystemInventory));
                    return new PopulateSessionSubtaskResult() { Success = false };
                }

                XmlDocument xmlDoc = null;
                try
                {
                    // Without the gather XML the controller has nothing to initialize from, so the
                    // scan stops.
                    xmlDoc = _configurationDataSource.GetSystemGather();
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to get System Gather XML", ex, GetType(), nameof(PopulateSystemInventory));
                    Global.Telemetry.RecordException(new SystemInventoryFailedXmlDocument($"{ex.GetType()}:{ex.Message}"), GetType(), _fromIntegrationBridge, nameof(PopulateSystemInventory));
                    return new PopulateSessionSubtaskResult() { Success = false };
                }

                // This prefix is for failures while constructing or initializing the controller.
                // It is changed to the M: form when an AggregateException has several inner
                // exceptions.
                string telemetryExceptionLocation = "S:I:CF:";
                SystemInventoryController systemInventoryController = null;
                try
                {
                    systemInventoryController = new SystemInventoryController(systemInformation, translations, isIntelSystem, _logging);
                    // Initialize returning true with exceptions means partial success. Those
                    // exceptions are recorded, and the scan continues.
                    if (systemInventoryController.Initialize(xmlDoc, out List<Exception> initializeExceptions))
                    {
                        if (initializeExceptions.Count > 0)
                        {
                            foreach (var ex in initializeExceptions)
                            {
                                Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateSystemInventory));
                                // Partial initialize failures always use the fixed M:I:PF: prefix,
                                // whatever their count.
                                Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, "M:I:PF:" + methodName);
                            }
                        }
                    }
                    else
                    {
                        // When Initialize returns false, the scan ends with a failed result. No
                        // telemetry is sent for that case here.
                        return new PopulateSessionSubtaskResult() { Success = false };
                    }
                }
                catch (AggregateException aex)
                {
                    if (aex.InnerExceptions.Count > 1)
                    {
                        telemetryExceptionLocation = "M:I:CF:";
                    }

                    int i = 1;
                    foreach (var ex in aex.InnerExceptions)
                    {
                        _logging.TraceError($"Failed to initialize system inventory ({i++})", ex, GetType(), nameof(PopulateSystemInventory));
                        Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateSystemInventory));
                        Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, telemetryExceptionLocation + methodName);
                        i++;
                    }
                    return new PopulateSessionSubtaskResult() { Success = false };
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to initialize system inventory", ex, GetType(), nameof(PopulateSystemInventory));
                    Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateSystemInventory));
                    Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, telemetryExceptionLocation + methodName);
                    return new PopulateSessionSubtaskResult() { Success = false };
                }

                // The prefix changes, so telemetry can tell population failures apart from
                // initialize failures.
                telemetryExceptionLocation = "S:P:";
                try
                {
                    systemInventoryController.PopulateInventory();
                }
                catch (AggregateException aex)
                {
                    if (aex.InnerExceptions.Count > 1)
                    {
                        telemetryExceptionLocation = "M:P:";
                    }

                    int i = 1;
                    foreach (var ex in aex.InnerExceptions)
                    {
                        _logging.TraceError($"Failed to populate inventory ({i++})", ex, GetType(), nameof(PopulateSystemInventory));
                        Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateSystemInventory));
                        Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, telemetryExceptionLocation + methodName);
                        i++;
                    }

                    return new PopulateSessionSubtaskResult() { Success = false };
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to populate inventory", ex, GetType(), nameof(PopulateSystemInventory));
                    Global.Telemetry.GetExceptionLocation(ex, GetType(), out string methodName, out Type typeOfExceptionSource, nameof(PopulateSystemInventory));
                    Global.Telemetry.RecordException(ex, typeOfExceptionSource, _fromIntegrationBridge, telemetryExceptionLocation + methodName);
                    return new PopulateSessionSubtaskResult() { Success = false };
                }

                // The controller itself is returned so SetComputerData can take its
                // SystemInventory.
                return new PopulateSessionSubtaskResult() { Data = systemInventoryController, Success = true };
            }
            catch (Exception ex)
            {
                // This catches anything the inner stages did not handle. It is only traced, and no
                // telemetry is recorded for it.
                _logging.TraceError("Failed to populate system inventory data", ex, GetType(), nameof(PopulateSystemInventory));
                return new PopulateSessionSubtaskResult() { Success = false };
            }
        }

        /// <summary>
        /// CalculateResults calls no session setter. StoreResults is the step that writes the
        /// calculated results into the session.
        /// </summary>
        internal async Task PopulateResults(Intel.DSA.CommonCore.Interfaces.ISettingsRead readOnlySettings, OsDetails computerDsaOperatingSystem, bool isIntelSystem, bool isDch)
        {
            Results results = await CalculateResults(readOnlySettings, computerDsaOperatingSystem, isIntelSystem, isDch);
            StoreResults(results);
        }

        /// <summary>
        /// Builds Results in this order: driver matching and updates, program matches, an inventory
        /// controller with fresh translations, rule-based custom detection, BIOS, registry, the
        /// computer component, device components, then messages and notifications. A source left
        /// null means it was not computed, which StoreResults treats differently from an empty
        /// list. anyApplicableSoftware is ORed across sources, apart from the rule override below.
        /// </summary>
        internal async Task<Results> CalculateResults(Intel.DSA.CommonCore.Interfaces.ISettingsRead readOnlySettings, OsDetails computerDsaOperatingSystem, bool isIntelSystem, bool isDch)
        {
            var results = new Results();
            bool anyApplicableSoftware = false;
            // This stays null when devices or driver configurations are missing from the session.
            results.Updates.DriverUpdates = null;
            // The pair list is also used for device components further down. When it stays null,
            // component creation skips driver linking and backfill.
            List<DeviceDriverConfigurationPair> matchedDriverConfigPairs = null;
            if (_sessionController.GetDevices() != null && _sessionController.GetDriverConfigurations() != null)
            {
                // Pairs go through two filters that edit the list in place. The first works by how
                // widely each configuration matches, the second by version. At most one pair per
                // device remains.
                matchedDriverConfigPairs = MatchDevicesAndDriverConfigurations(_sessionController.GetDevices(), _sessionController.GetDriverConfigurations(), isDch);
                MultipleSoftwareConfigsPerDeviceFilter(matchedDriverConfigPairs);
                OneConfigurationPerDevice(matchedDriverConfigPairs);
                // This is checked after both filters, so it counts the surviving pairs, whether or
                // not any of them is an update.
                anyApplicableSoftware = matchedDriverConfigPairs.Count > 0;
                // The rule can only narrow the result. It is combined with AND, so it cannot turn
                // "no matches" into applicable software.
                bool eventImplemented = _rulesEngine.DeviceAnyApplicableSoftwareOverride(matchedDriverConfigPairs, isIntelSystem, isDch, out bool rulesEngineAnyApplicableSoftware);
                if (eventImplemented)
                {
                    anyApplicableSoftware &= rulesEngineAnyApplicableSoftware;
                }
                // GetDriverUpdates also sets IsAnUpdate on the pairs. The device components built
                // later in this method read that flag.
                List<MutableUpdate> driverMutableUpdates = GetDriverUpdates(matchedDriverConfigPairs, readOnlySettings.GetDownloadsDirectory(), isIntelSystem, isDch);
                _rulesEngine.AfterGetDriverUpdates(driverMutableUpdates, matchedDriverConfigPairs);
                // Mutable updates become UpdateInstall objects only after the rules engine had its
                // chance to edit them.
                results.Updates.DriverUpdates = driverMutableUpdates.Select(mu => new UpdateInstall(mu)).ToList();
            }

            // TelemetryApplications starts empty, so it is not null when StoreResults wraps it.
            results.TelemetryApplications = new();
            results.Updates.ProgramUpdates = null;
            results.Components.ProgramComponents = null;
            // With no program configurations, program updates and program components both stay
            // null.
            if (_sessionController.GetProgramConfigurations() != null)
            {
                List<ProgramProgramConfigurationPair> matchedProgramConfigPairs = MatchProgramsAndProgramConfigurations(_sessionController.GetProgramConfigurations());
                // Any detected program counts as applicable, at any installed version, not only
                // programs with an update.
                anyApplicableSoftware = anyApplicableSoftware || matchedProgramConfigPairs.Count > 0;
                results.Updates.ProgramUpdates = GetProgramUpdates(matchedProgramConfigPairs, readOnlySettings.GetDownloadsDirectory());
                results.Components.ProgramComponents = GetProgramComponents(matchedProgramConfigPairs);
                foreach (var program in matchedProgramConfigPairs)
                {
                    // The first detection value has to parse as a GUID, because new Guid throws on
                    // any other text.
                    var application = new Application
                    {
                        Description = program.Configuration.Name,
                        Guid = new Guid(program.MatchedComponent.DetectionValues.First()),
                        InstallDate = null,
                        Version = program.InstalledVersion
                    };
                    results.TelemetryApplications.Add(application);
                }
            }

            // The inventory controller is rebuilt from the stored inventory with fresh
            // translations. Without translations, BIOS matching, the computer component and device
            // components are all skipped.
            SystemInventoryController systemInventoryController = null;
            if (_sessionController.GetSystemInventory() != null)
            {
                Dictionary<string, string> translations = null;
                try
                {
                    // Translations are loaded again here. A failure is recorded, and the method
                    // continues without an inventory controller.
                    translations = await _configurationDataSource.GetSystemGatherTranslations();
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to get system gather translations", ex, GetType(), nameof(CalculateResults));
                    Global.Telemetry.RecordException(new SystemInventoryFailedTranslations($"{ex.GetType()}:{ex.Message}"), GetType(), _fromIntegrationBridge, nameof(CalculateResults));
                }

                if (translations != null)
                {
                    // This overload wraps the stored SystemInventory together with the
                    // translations instead of reading gather XML.
                    systemInventoryController = new SystemInventoryController(_sessionController.GetSystemInventory(), translations, _logging);
                }
            }

            results.Updates.CustomDetectionUpdates = null;
            results.Components.CustomDetectionProgramComponents = null;
            // Custom detection needs the inventory, both device lists, the configurations and a
            // known DSA OS. If any one is missing, the whole step is skipped.
            if (_sessionController.GetSystemInventory() != null && _sessionController.GetDevices() != null && _sessionController.GetStorageDevices() != null && _sessionController.GetCustomConfigurations() != null && computerDsaOperatingSystem != null)
            {
                // The out dictionary is discarded. The rule returns telemetry applications,
                // updates, program components and its own applicability flag.
                bool customDetectionImplemented = _rulesEngine.CustomUpdateDetermination(_sessionController.GetUserLanguage(), _sessionController.GetSystemInventory(), _sessionController.GetDevices(), _sessionController.GetStorageDevices(), _sessionController.GetCustomConfigurations(), computerDsaOperatingSystem.DsaId, out List<Application> customDetectionApplicationsForTelemetrySnapshot, out List<UpdateInstall> customDetectionUpdates, out List<SystemComponent> customDetectionProgramComponents, out bool anyApplicableSoftwareFromCustomDetection, out Dictionary<string, string> _);

                // When the rule set does not implement custom detection, these results stay null.
                if (customDetectionImplemented)
                {
                    foreach (var customDetectionUpdate in customDetectionUpdates)
                    {
                        try
                        {
                            // A failed download check for one custom update is logged and leaves
                            // its IsDownloaded value unchanged. It does not drop the update.
                            customDetectionUpdate.IsDownloaded = DownloadManager.GetInstance().IsUpdateAlreadyDownloaded(customDetectionUpdate.Id, customDetectionUpdate.Name, customDetectionUpdate.Size, customDetectionUpdate.Hash, readOnlySettings.GetDownloadsDirectory(), _fromIntegrationBridge);
                        }
                        catch (Exception ex)
                        {
                            _logging.TraceError($"Failed to set download status for custom update {customDetectionUpdate.Id}", ex, GetType(), nameof(CalculateResults));
                        }
                    }

                    results.TelemetryApplications.AddRange(customDetectionApplicationsForTelemetrySnapshot);
                    results.Updates.CustomDetectionUpdates = customDetectionUpdates;
                    results.Components.CustomDetectionProgramComponents = customDetectionProgramComponents;
                    anyApplicableSoftware = anyApplicableSoftware || anyApplicableSoftwareFromCustomDetection;
                }
            }

            ProgramProgramConfigurationPair matchedBiosConfigPair = null;
            results.Updates.BiosUpdate = null;
            // BIOS matching needs the isIntelSystem path, a BIOS configuration and the inventory
            // controller. Without any one of them, BiosUpdate stays null.
            if (isIntelSystem && _sessionController.GetBiosConfiguration() != null && systemInventoryController != null)
            {
                matchedBiosConfigPair = MatchBiosConfiguration(_sessionController.GetBiosConfiguration(), systemInventoryController);
                // MatchBiosConfiguration only returns null for a null configuration, which the
                // condition above excludes. So any BIOS configuration makes software applicable
                // here, even when the BIOS is current.
                anyApplicableSoftware = anyApplicableSoftware || matchedBiosConfigPair != null;
                results.Updates.BiosUpdate = GetBiosUpdate(matchedBiosConfigPair, readOnlySettings.GetDownloadsDirectory());
            }

            var registryConfigurations = _sessionController.GetRegistryConfigurations();
            var regConfigsCount = registryConfigurations?.Count;
            // Any registry configuration counts as applicable software, even one whose changes are
            // already applied.
            anyApplicableSoftware = anyApplicableSoftware || regConfigsCount is > 0;
            // This runs even for a null list. GetRegistryUpdates then returns null.
            results.Updates.RegistryUpdates = GetRegistryUpdates(registryConfigurations, Global.Registry);

            results.Components.ComputerComponent = null;
            if (systemInventoryController != null)
            {
                // The BIOS pair is passed in, so the computer component shows the matching version
                // key and update status.
                results.Components.ComputerComponent = GetComputerComponent(matchedBiosConfigPair, systemInventoryController);
            }

            results.Components.DeviceComponents = null;
            if (systemInventoryController != null)
            {
                // Built from the OEM details stored earlier by SetOemSupportDetails. It is null
                // when no manufacturer is known.
                var oemSupportContactInfo = CreateOemSupportContactInfo();
                var mutableDeviceComponents = GetMutableDeviceComponents(matchedDriverConfigPairs, systemInventoryController, isIntelSystem, isDch, oemSupportContactInfo);
                // Rules can edit the full component list here, after the per-component hooks have
                // run and storage components have been nested.
                _rulesEngine.AfterGetDeviceComponents(mutableDeviceComponents);
                results.Components.DeviceComponents = new();
                foreach (MutableDeviceComponent mutableDeviceComponent in mutableDeviceComponents)
                {
                    results.Components.DeviceComponents.Add(new DeviceComponent(mutableDeviceComponent));
                }
            }

            results.Messages = new();

            // Messages and notifications default to empty lists. They are replaced only when the
            // rule set implements the event. Notifications are derived from the final message
            // list.
            bool getMessagesImplemented = _rulesEngine.GetMessages(_sessionController.GetManufacturer(), _sessionController.GetManufacturerSupportUri()?.ToString(), out List<Message> messagesFromRuleSet);
            if (getMessagesImplemented)
            {
                results.Messages = messagesFromRuleSet;
            }

            results.Notifications = new();

            bool getNotificationsImplemented = _rulesEngine.GetNotifications(results.Messages, out List<Notification> notificationsFromRuleSet);
            if (getNotificationsImplemented)
            {
                results.Notifications = notificationsFromRuleSet;
            }

            // Stored as computed. StoreResults may still force it to false.
            results.AnyApplicableSoftware = anyApplicableSoftware;

            return results;
        }

        /// <summary>
        /// Writes updates, components, applications, messages and persistent notifications into the
        /// session, wrapping lists in ReadOnlyCollection. Messages are appended to those already in
        /// the session, and every other value replaces what was stored.
        /// </summary>
        internal void StoreResults(Results results)
        {
            // When no update source produced a list, updates are cleared and AnyApplicableSoftware
            // is forced to false, whatever the calculation said.
            if (AnyUpdatesPopulated(results.Updates))
            {
                _sessionController.SetAnyApplicableSoftware(results.AnyApplicableSoftware);
                var updates = MergeUpdates(results.Updates);
                _sessionController.SetUpdates(updates);
            }
            else
            {
                _sessionController.SetAnyApplicableSoftware(false);
                _sessionController.SetUpdates(null);
            }

            // A null computer component clears the stored one.
            _sessionController.SetComputerComponent(results.Components.ComputerComponent);
            if (results.Components.DeviceComponents != null)
            {
                _sessionController.SetDeviceComponents(new ReadOnlyCollection<DeviceComponent>(results.Components.DeviceComponents));
            }
            else
            {
                _sessionController.SetDeviceComponents(null);
            }

            // Software components are set to null only when neither programs nor custom detection
            // produced a list. If either ran, an empty list can be stored.
            if (results.Updates.ProgramUpdates != null || results.Components.CustomDetectionProgramComponents != null)
            {
                List<SystemComponent> systemComponents = new();

                // This is gated on ProgramUpdates, but it adds ProgramComponents. Both are set
                // together in CalculateResults, so they are null or non-null as a pair.
                if (results.Updates.ProgramUpdates != null)
                {
                    systemComponents.AddRange(results.Components.ProgramComponents);
                }

                if (results.Components.CustomDetectionProgramComponents != null)
                {
                    systemComponents.AddRange(results.Components.CustomDetectionProgramComponents);
                }

                _sessionController.SetSoftwareComponents(new ReadOnlyCollection<SystemComponent>(systemComponents));
            }
            else
            {
                _sessionController.SetSoftwareComponents(null);
            }

            // For Results built by CalculateResults this list is never null, because it is created
            // before any source runs.
            _sessionController.SetApplications(new ReadOnlyCollection<Application>(results.TelemetryApplications));

            var sessionMessages = _sessionController.GetMessages();
            // Messages already in the session, such as stale-data warnings added during this scan,
            // are kept. Rule messages are appended after them.
            if (sessionMessages is null || sessionMessages.Count == 0)
            {
                _sessionController.SetMessages(new ReadOnlyCollection<Message>(results.Messages));
            }
            else
            {
                List<Message> mergedMessages = new(sessionMessages);
                // KLUDGE, this means that messages don't get updated.
                mergedMessages.AddRange(results.Messages);
                _sessionController.SetMessages(new ReadOnlyCollection<Message>(mergedMessages));
            }

            // Notifications replace the stored ones outright, unlike messages.
            _sessionController.SetPersistentNotifications(new ReadOnlyCollection<Notification>(results.Notifications));
        }

        /// <summary>
        /// Returns true when at least one source produced a list, even an empty one. Only all-null
        /// gives false, which StoreResults uses to store null updates.
        /// </summary>
        private static bool AnyUpdatesPopulated(Updates updates)
        {
            return updates.DriverUpdates != null
                || updates.ProgramUpdates != null
                || updates.CustomDetectionUpdates != null
                || updates.BiosUpdate != null
                || updates.RegistryUpdates != null;
        }

        /// <summary>
        /// Combines all update sources into one read-only list. Ids shared by the driver and
        /// program lists are resolved, so each shared Id comes from the driver side.
        /// </summary>
        internal static ReadOnlyCollection<UpdateInstall> MergeUpdates(Updates updates)
        {
            List<UpdateInstall> mergedUpdates = [];
            if (updates.DriverUpdates != null)
            {
                // Driver updates whose Id also appears among program updates are held back here.
                // They are added again further down, so each shared Id ends up in the merged list
                // once, not twice.
                mergedUpdates.AddRange(updates.DriverUpdates.Where(du => updates.ProgramUpdates == null || updates.ProgramUpdates.All(pu => pu.Id != du.Id)));
            }

            if (updates.ProgramUpdates != null)
            {
                // Program updates are added only when no driver update has the same Id. When an Id
                // is shared, the driver side is kept and the program copy is dropped.
                mergedUpdates.AddRange(updates.ProgramUpdates.Where(pu => updates.DriverUpdates == null || updates.DriverUpdates.All(du => du.Id != pu.Id)));
            }

            // For an Id present in both lists, the driver update is kept. If the program update
            // reports a different Version or VersionNoMask, the driver update is rebuilt with both
            // set to its ConfigurationVersion. For example, a driver with Version 1.2 matched
            // against a program with 1.3 is stored with ConfigurationVersion in both fields.
            if (updates.DriverUpdates != null && updates.ProgramUpdates != null)
            {
                // A driver update whose version and unmasked version equal those of its program
                // counterpart is added unchanged.
                var driverUpdatesToMerge = updates.DriverUpdates.Where(du => updates.ProgramUpdates.Any(pu => pu.Id == du.Id && pu.Version == du.Version && pu.VersionNoMask == du.VersionNoMask)).ToList();
                mergedUpdates.AddRange(driverUpdatesToMerge);
                var driverUpdatesToChange = updates.DriverUpdates.Where(du => updates.ProgramUpdates.Any(pu => pu.Id == du.Id && (pu.Version != du.Version || pu.VersionNoMask != du.VersionNoMask))).ToList();
                foreach (UpdateInstall driverUpdateToChange in driverUpdatesToChange)
                {
                    MutableUpdate mutableDriverUpdateToChange = new MutableUpdate(driverUpdateToChange);
                    mutableDriverUpdateToChange.Version = mutableDriverUpdateToChange.VersionNoMask = driverUpdateToChange.ConfigurationVersion;
                    mergedUpdates.Add(new UpdateInstall(mutableDriverUpdateToChange));
                }
            }

            // No Id check is made for custom, BIOS or registry updates. They are added as given.
            if (updates.CustomDetectionUpdates != null)
            {
                mergedUpdates.AddRange(updates.CustomDetectionUpdates);
            }

            if (updates.BiosUpdate != null)
            {
                mergedUpdates.Add(updates.BiosUpdate);
            }

            if (updates.RegistryUpdates != null)
            {
                mergedUpdates.AddRange(updates.RegistryUpdates);
            }

            // The merged order is drivers, programs, shared driver/program Ids, custom detection,
            // BIOS, then registry. Callers see the updates in this order.
            return new(mergedUpdates);
        }

        /// <summary>
        /// Walks the inventory's top-level category nodes and makes one component per child of the
        /// listed device categories. Other categories, such as the computer and operating system
        /// nodes, are not turned into device components. Backfill for matched drivers without a
        /// node follows, and storage nesting comes last.
        /// </summary>
        private List<MutableDeviceComponent> GetMutableDeviceComponents(List<DeviceDriverConfigurationPair> matchedDriverConfigPairs, SystemInventoryController systemInventoryController, bool isIntelSystem, bool isDch, OemSupportContactInfo oemSupportContactInfo)
        {
            var mutableDeviceComponents = new List<MutableDeviceComponent>();
            foreach (SystemInventoryNode node in systemInventoryController.SystemInventory.RootNode.Children)
            {
                switch (node.Category)
                {
                    case ComponentCategory.Audio:
                    case ComponentCategory.Graphics:
                    case ComponentCategory.Memory:
                    case ComponentCategory.NetworkingAndIo:
                    case ComponentCategory.Other:
                    // A string constant sits among the case labels, so node.Category and the
                    // ComponentCategory members used here are strings.
                    case PROCESSOR_DEVICE_COMPONENT_CATEGORY:
                        {
                            foreach (var child in node.Children)
                            {
                                var mutableDeviceComponent = CreateMutableDeviceComponent(child, node.Category, matchedDriverConfigPairs);
                                // The rule hook runs on each component right after it is created,
                                // before backfill and storage nesting.
                                _rulesEngine.AfterDeviceComponentCreation(mutableDeviceComponent, matchedDriverConfigPairs, isIntelSystem, isDch, oemSupportContactInfo);
                                mutableDeviceComponents.Add(mutableDeviceComponent);
                            }

                            break;
                        }

                    case STORAGE_DEVICE_COMPONENT_CATEGORY:
                        {
                            foreach (var child in node.Children)
                            {
                                // Storage nodes get the same base attributes as other devices,
                                // plus volume attributes from SetDiskDriveProperties.
                                var mutableDeviceComponent = CreateStorageMutableDeviceComponent(child, node.Category, matchedDriverConfigPairs);
                                _rulesEngine.AfterDeviceComponentCreation(mutableDeviceComponent, matchedDriverConfigPairs, isIntelSystem, isDch, oemSupportContactInfo);
                                mutableDeviceComponents.Add(mutableDeviceComponent);
                            }

                            break;
                        }
                }
            }

            // A matched driver whose device never appeared in the system inventory would otherwise
            // have no report entry. A node is added for it so the report lists it too. Failures
            // are contained per device.
            if (matchedDriverConfigPairs != null) {
                // CreateMutableDeviceComponent set HasMatchingSystemInventoryDevice to true on
                // each pair whose device matched a node. Pairs still false here have no node.
                var missingDeviceMatches = matchedDriverConfigPairs.Where(md => md.HasMatchingSystemInventoryDevice == false).ToList();
                // A device id can appear more than once in this list when its device has several
                // pairs.
                List<string> missingMatchedDeviceIds = new List<string>(missingDeviceMatches.Select(md => md.Device.DeviceId));

                if (missingMatchedDeviceIds.Count > 0) {

                    // DeviceId is used as the key, so every pair for a missing device is
                    // backfilled. That includes a device with more than one pair.
                    foreach (var missingMatch in matchedDriverConfigPairs.Where(md => missingMatchedDeviceIds.Contains(md.Device.DeviceId))) {

                        // Wrap the backfill attempt inside try/catch in case there is an exception.
                        // If backfill fails, the driver will still show as available in DSA app results pane
                        // but will not show in the DSALite report 
                        try {
                            // The category comes from the matched component's type, since there is
                            // no inventory node to take it from.
                            string category = SystemReportHelper.CategoryFromComponentType(missingMatch.MatchedComponent.Category).ToString();
                            // Backfilled components are flagged IsIntelDevice without a
                            // manufacturer check. They take their UpdateId from the pair's
                            // configuration.
                            var missingDevice = new MutableDeviceComponent() { Category = category, IsIntelDevice = true, UpdateId = missingMatch.Configuration.Id};
                            missingDevice.UpdateStatus = GetDriverUpdateStatus(missingMatch);
                            // Only when a node comes back is the component named, given attributes
                            // and added. With null it is dropped without a log entry.
                            SystemInventoryNode missingNodeInSystemInventory = systemInventoryController.AddMissingProduct(missingMatch.Device.DeviceId, category);
                            if (missingNodeInSystemInventory != null) {
                                missingDevice.Name = missingNodeInSystemInventory.Name;
                                SetDriverProperties(missingNodeInSystemInventory, missingDevice);
                                SetDeviceProperties(missingNodeInSystemInventory, missingDevice);
                                // Here the hook receives only the missing pairs, not the full
                                // matched list used for the other components.
                                _rulesEngine.AfterDeviceComponentCreation(missingDevice, missingDeviceMatches, isIntelSystem, isDch, oemSupportContactInfo);
                                mutableDeviceComponents.Add(missingDevice);
                            }
                        }
                        catch (Exception ex) {
                            _logging.TraceError($"Failed to backfill SystemInventory for {missingMatch.Device.Name}", ex, GetType(), nameof(GetMutableDeviceComponents));
                        }
                    }
                }
            }

            // Storage components are nested last, after all components, including backfilled ones,
            // exist.
            SetParentForStorageMutableDeviceComponents(mutableDeviceComponents, _sessionController.GetStorageDevices(), _logging);

            return mutableDeviceComponents;
        }

        /// <summary>
        /// The base component with per-volume disk attributes added on top.
        /// </summary>
        private MutableDeviceComponent CreateStorageMutableDeviceComponent(SystemInventoryNode node, string category, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs)
        {
            var mutableDeviceComponent = CreateMutableDeviceComponent(node, category, matchedDriverConfigPairs);
            SetDiskDriveProperties(node, mutableDeviceComponent);

            return mutableDeviceComponent;
        }

        /// <summary>
        /// Makes a component from one inventory node and decides IsIntelDevice and update status.
        /// With a PNPDeviceID, matched pairs are linked case-insensitively and mark the component.
        /// Without a linked pair, the manufacturer and the name decide. Without a PNPDeviceID, only
        /// processors are checked. Attributes are then added as driver, firmware and device
        /// details, in that order.
        /// </summary>
        private MutableDeviceComponent CreateMutableDeviceComponent(SystemInventoryNode node, string category, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs)
        {
            var mutableDeviceComponent = new MutableDeviceComponent
            {
                ResourceKey = node.ResourceKey,
                Name = node.Name,
                Category = category
            };

            // The PNPDeviceID child links an inventory node to a scanned device. Nodes without it
            // can only be flagged as Intel through the processor manufacturer check.
            mutableDeviceComponent.SystemInventoryDeviceId = node.Children.FirstOrDefault(x => x.ResourceKey == "PNPDeviceID")?.Value;
            if (mutableDeviceComponent.SystemInventoryDeviceId != null)
            {
                // matchedDriverConfigPairs is null when driver matching did not run. The
                // null-conditional then makes matches null, and the else branch runs.
                var matches = matchedDriverConfigPairs?.Where(md => mutableDeviceComponent.SystemInventoryDeviceId.Equals(md.Device.DeviceId, StringComparison.OrdinalIgnoreCase)).ToList();
                if (matches is {Count: > 0})
                {
                    mutableDeviceComponent.IsIntelDevice = true;
                    foreach (var match in matches)
                    {
                        // Marking the pair lets the backfill step below find matched drivers that
                        // had no inventory node.
                        match.HasMatchingSystemInventoryDevice = true;
                        SetUpdateProperties(match, mutableDeviceComponent);
                    }
                }
                else
                {
                    var manufacturer = node.Children.FirstOrDefault(x => x.ResourceKey == "Manufacturer")?.Value;
                    // Without a linked pair, the Manufacturer child and the component name decide
                    // whether the component is marked as Intel.
                    mutableDeviceComponent.IsIntelDevice = IsIntelDevice(manufacturer, mutableDeviceComponent.Name);
                }
            }
            else if(category == PROCESSOR_DEVICE_COMPONENT_CATEGORY)
            {
                var manufacturer = node.Children.FirstOrDefault(x => x.ResourceKey == "Manufacturer")?.Value;
                // Processors are compared exactly against the CPU vendor string, which is
                // case-sensitive.
                mutableDeviceComponent.IsIntelDevice = manufacturer == "GenuineIntel";
            }

            // Driver and firmware attributes come before device details. SetDeviceProperties skips
            // their keys so each appears once.
            SetDriverProperties(node, mutableDeviceComponent);
            SetFirmwareProperties(node, mutableDeviceComponent);
            SetDeviceProperties(node, mutableDeviceComponent);

            return mutableDeviceComponent;
        }

        /// <summary>
        /// Called once per pair linked to the same component. Starting from NoUpdate, the result is
        /// the highest status among the pairs. Among pairs of equal status, the first pair's
        /// UpdateId is kept.
        /// </summary>
        private static void SetUpdateProperties(DeviceDriverConfigurationPair pair, MutableDeviceComponent mutableDeviceComponent)
        {
            UpdateStatus newUpdateStatus = GetDriverUpdateStatus(pair);

            // Component status only moves upward: NoUpdate, then UpToDate, then Blocked, then
            // Update. For a component matched by several pairs, the most urgent status and its
            // UpdateId win. An Update already set is never replaced.
            switch (mutableDeviceComponent.UpdateStatus)
            {
                // if there are no other matched driver config pairs that were updates or blocked
                case UpdateStatus.NoUpdate:
                    // The first pair is taken whatever its status, because GetDriverUpdateStatus
                    // never returns NoUpdate.
                    mutableDeviceComponent.UpdateId = pair.Configuration.Id;
                    mutableDeviceComponent.UpdateStatus = newUpdateStatus;
                    break;

                // if there were other driver config pairs, but they weren't updates or blocked
                case UpdateStatus.UpToDate:
                    if (newUpdateStatus == UpdateStatus.Update || newUpdateStatus == UpdateStatus.Blocked)
                    {
                        mutableDeviceComponent.UpdateId = pair.Configuration.Id;
                        mutableDeviceComponent.UpdateStatus = newUpdateStatus;
                    }
                    break;

                case UpdateStatus.Blocked:
                    if (newUpdateStatus == UpdateStatus.Update)
                    {
                        mutableDeviceComponent.UpdateId = pair.Configuration.Id;
                        mutableDeviceComponent.UpdateStatus = newUpdateStatus;
                    }
                    break;

                case UpdateStatus.Update:
                    break;
            }
        }

        private static bool IsIntelDevice(string deviceManufacturer, string deviceName)
        {
            // Either the manufacturer is exactly "Intel" (any case), or the name starts with
            // "Intel®". A name like "Intel Ethernet" without the ® does not count here.
            return "Intel".Equals(deviceManufacturer, StringComparison.OrdinalIgnoreCase) || (deviceName?.StartsWith("Intel®", StringComparison.OrdinalIgnoreCase) ?? false);
        }

        /// <summary>
        /// For each scanned storage device, this finds the Storage component whose PNPDeviceID
        /// attribute equals the device's ParentDeviceId, and the one equal to its own DeviceId,
        /// then moves the second under the first. It reads PNPDeviceID from component Attributes,
        /// not from nodes, and edits the list passed in.
        /// </summary>
        internal static void SetParentForStorageMutableDeviceComponents(List<MutableDeviceComponent> mutableDeviceComponents, ReadOnlyCollection<Device> storageDevices, Intel.DSA.CommonCore.Interfaces.ILogging logging)
        {
            if (storageDevices == null)
            {
                // A null storage list ends the method without any change.
                logging.TraceWarning("No storage devices", typeof(PopulateSessionController), nameof(SetParentForStorageMutableDeviceComponents));
                return;
            }

            // A null list is only logged. The loop below then throws for each device, and the
            // per-device catch logs it.
            if (mutableDeviceComponents == null)
            {
                logging.TraceWarning("No device components", typeof(PopulateSessionController), nameof(SetParentForStorageMutableDeviceComponents));
            }

            foreach (var storageDevice in storageDevices)
            {
                try
                {
                    // A storage device is nested under the component whose PNPDeviceID equals its
                    // ParentDeviceId. Only components in the Storage category take part. Devices
                    // without a parent or without a matching component stay at top level.
                    MutableDeviceComponent parent = mutableDeviceComponents.FirstOrDefault(dc => dc.Category == STORAGE_DEVICE_COMPONENT_CATEGORY && dc.Attributes.FirstOrDefault(a => a.ResourceKey == "PNPDeviceID" && (storageDevice.ParentDeviceId?.Equals(a.Value, StringComparison.OrdinalIgnoreCase) ?? false)) != null);
                    if (parent == null)
                    {
                        continue;
                    }
                    // The child is found the same way, by its own DeviceId. A disk whose parent
                    // matched but whose own component is missing is left alone.
                    MutableDeviceComponent child = mutableDeviceComponents.FirstOrDefault(dc => dc.Category == STORAGE_DEVICE_COMPONENT_CATEGORY && dc.Attributes.FirstOrDefault(a => a.ResourceKey == "PNPDeviceID" && storageDevice.DeviceId.Equals(a.Value, StringComparison.OrdinalIgnoreCase)) != null);
                    if (child == null)
                    {
                        continue;
                    }

                    // Only top-level components are searched. A child already moved is not found
                    // again, and a parent that was itself nested earlier is no longer found, so
                    // nesting goes one level deep and depends on device order.
                    parent.Children.Add(child);
                    // The child is removed from the top level so it appears only once, under its
                    // parent.
                    mutableDeviceComponents.Remove(child);
                }
                catch (Exception ex)
                {
                    logging.TraceError($"Failed to set parent for storage device {storageDevice.Name}", ex, typeof(PopulateSessionController), nameof(SetParentForStorageMutableDeviceComponents));
                    continue;
                }
            }
        }

        /// <summary>
        /// Adds up to four DriverDetails attributes, one per key in _driverPropertyResourceKeys
        /// that appears among the node's direct children.
        /// </summary>
        private void SetDriverProperties(SystemInventoryNode node, MutableDeviceComponent mutableDeviceComponent)
        {
            foreach (var driverResourceKey in _driverPropertyResourceKeys)
            {
                // Only the first child with each key is used. The attribute order follows the key
                // list, not the node order.
                if (node.Children.Any(x => x.ResourceKey == driverResourceKey))
                {
                    var driverProperty = node.Children.First(x => x.ResourceKey == driverResourceKey);
                    mutableDeviceComponent.Attributes.Add(new MutableComponentAttribute { Category = "DriverDetails", Name = driverProperty.Name, Value = driverProperty.Value, ResourceKey = driverProperty.ResourceKey });
                }
            }
        }

        /// <summary>
        /// Same pattern as SetDriverProperties, for the single firmware key, filed under
        /// FirmwareDetails.
        /// </summary>
        private void SetFirmwareProperties(SystemInventoryNode node, MutableDeviceComponent mutableDeviceComponent)
        {
            foreach (var firmwareResourceKey in _firmwareResourceKeys)
            {
                if (node.Children.Any(x => x.ResourceKey == firmwareResourceKey))
                {
                    var firmwareProperty = node.Children.First(x => x.ResourceKey == firmwareResourceKey);
                    mutableDeviceComponent.Attributes.Add(new MutableComponentAttribute { Category = "FirmwareDetails", Name = firmwareProperty.Name, Value = firmwareProperty.Value, ResourceKey = firmwareProperty.ResourceKey });
                }
            }
        }

        /// <summary>
        /// Copies every other direct child as a DeviceDetails attribute, in node order. NameOnly
        /// children are skipped, and those holding volume data are handled by
        /// SetDiskDriveProperties instead.
        /// </summary>
        private void SetDeviceProperties(SystemInventoryNode node, MutableDeviceComponent mutableDeviceComponent)
        {
            foreach (var child in node.Children)
            {
                // Driver and firmware keys are skipped here because SetDriverProperties and
                // SetFirmwareProperties already added them under their own categories.
                if (_nonDevicePropertyResourceKeys.Contains(child.ResourceKey))
                {
                    continue;
                }
                if (!child.NameOnly)
                {
                    mutableDeviceComponent.Attributes.Add(new MutableComponentAttribute { Category = "DeviceDetails", Name = child.Name, Value = child.Value, ResourceKey = child.ResourceKey });
                }
            }
        }

        /// <summary>
        /// Looks only one level below each direct child. A volume's attributes follow the order of
        /// _diskDriveResourceKeyList, not the node order.
        /// </summary>
        private void SetDiskDriveProperties(SystemInventoryNode node, MutableDeviceComponent mutableDeviceComponent)
        {
            foreach (var child in node.Children)
            {
                // A NameOnly child is treated as a volume group only if it contains the first disk
                // key (file system). Its attributes are filed under the child's own name as
                // category, so each volume gets its own section.
                if (child.NameOnly && child.Children.Any(x => x.ResourceKey == _diskDriveResourceKeyList.First()))
                {
                    foreach (var diskDriveResourceKey in _diskDriveResourceKeyList)
                    {
                        if (child.Children.Any(x => x.ResourceKey == diskDriveResourceKey))
                        {
                            var diskDriveProperty = child.Children.First(x => x.ResourceKey == diskDriveResourceKey);
                            mutableDeviceComponent.Attributes.Add(new MutableComponentAttribute { Category = child.Name, Name = diskDriveProperty.Name, Value = diskDriveProperty.Value, ResourceKey = diskDriveProperty.ResourceKey });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also used for backfilled components in GetMutableDeviceComponents. It depends on
        /// GetDriverUpdates having set IsAnUpdate first.
        /// </summary>
        internal static UpdateStatus GetDriverUpdateStatus(DeviceDriverConfigurationPair matchedDriverConfigPair)
        {
            // A blocked pair reports Blocked only when it is actually an update. A blocked pair
            // that is current shows as UpToDate.
            if (matchedDriverConfigPair.IsAnUpdate)
            {
                return matchedDriverConfigPair.IsBlocked ? UpdateStatus.Blocked : UpdateStatus.Update;
            }
            return UpdateStatus.UpToDate;
        }

        /// <summary>
        /// Passes the ArcDetect JSON for this manufacturer to the rules engine as a configuration
        /// file, encoded as UTF-8. Any failure is only logged, including a null ArcDetect or a
        /// throw from the rules engine.
        /// </summary>
        private void GetAndSetArcData(string manufacturer)
        {
            try
            {
                var json = ArcDetect.GetOutputJson(manufacturer);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
                // This runs before CalculateResults, so rule hooks during result calculation can
                // read the file.
                _rulesEngine.AddConfigurationFile("arc-detect-output.json", data);
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to acquire Arc detection output", ex, this.GetType());
            }
        }

        /// <summary>
        /// Makes one SystemComponent per detected program, in match order, whether or not it has an
        /// update.
        /// </summary>
        private List<SystemComponent> GetProgramComponents(List<ProgramProgramConfigurationPair> installedProgramConfigPairs)
        {
            var programComponents = new List<SystemComponent>(installedProgramConfigPairs.Count);

            foreach (var installedProgramConfigPair in installedProgramConfigPairs)
            {
                programComponents.Add(CreateSystemComponent(installedProgramConfigPair));
            }

            return programComponents;
        }

        /// <summary>
        /// The status comes from the pair's IsAnUpdate flag, which GetProgramUpdates sets.
        /// CalculateResults calls that method first, and calling this one earlier would mark every
        /// program UpToDate.
        /// </summary>
        private SystemComponent CreateSystemComponent(ProgramProgramConfigurationPair installedProgramConfigPair)
        {
            var mutableSystemComponent = new MutableSystemComponent
            {
                UpdateId = installedProgramConfigPair.Configuration.Id,
                Name = installedProgramConfigPair.Configuration.Name,
                UpdateStatus = installedProgramConfigPair.IsAnUpdate ? UpdateStatus.Update : UpdateStatus.UpToDate
            };

            // The version shown is the installed one, with the component's display mask applied.
            var version = new MutableComponentAttribute
            {
                Category = "SoftwareDetails",
                Name = "Version",
                Value = MaskController.ApplyDisplayMask(installedProgramConfigPair.InstalledVersion, installedProgramConfigPair.MatchedComponent.VersionDisplayMask, _logging)
            };
            mutableSystemComponent.Attributes.Add(version);

            // Size and Install Date are added with no value, so program components always carry
            // these attributes.
            var size = new MutableComponentAttribute
            {
                Category = "SoftwareDetails",
                Name = "Size",
            };
            mutableSystemComponent.Attributes.Add(size);

            var installDate = new MutableComponentAttribute
            {
                Category = "SoftwareDetails",
                Name = "Install Date",
            };
            mutableSystemComponent.Attributes.Add(installDate);

            return new SystemComponent(mutableSystemComponent);
        }

        /// <summary>
        /// Builds the single computer component from the first child of the Computer node and the
        /// first child of the OperatingSystem node. A missing node only leaves its attributes out.
        /// A component with no name and no attributes is still returned.
        /// </summary>
        private static SystemComponent GetComputerComponent(ProgramProgramConfigurationPair matchedBiosConfigPair, SystemInventoryController systemInventoryController)
        {
            var mutableSystemComponent = new MutableSystemComponent();
            SystemInventoryNode computerNode = systemInventoryController.SystemInventory.RootNode.Children.Find(n => n.Category == ComponentCategory.Computer);
            SystemInventoryNode computerSystemModelNode = computerNode?.Children.FirstOrDefault();
            if (computerSystemModelNode != null)
            {
                mutableSystemComponent.Name = computerSystemModelNode.Name;

                string biosVersionResourceKey;
                // With a matched BIOS configuration, the Intel BIOS version is shown, and it is
                // the same value that was compared for the update. Otherwise the generic BIOS
                // version is shown. Both are stored under the ComputerBiosVersion key.
                if (matchedBiosConfigPair == null)
                {
                    biosVersionResourceKey = ResourceKeys.ComputerBiosVersion;
                }
                else
                {
                    biosVersionResourceKey = ResourceKeys.ComputerIntelBiosVersion;
                }
                var computerBiosVersion = computerSystemModelNode.Children.Find(n => n.ResourceKey == biosVersionResourceKey)?.Value;
                mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "BIOS", Name = "BiosVersion", Value = computerBiosVersion, ResourceKey = ResourceKeys.ComputerBiosVersion });

                var computerBiosDate = computerSystemModelNode.Children.Find(n => n.ResourceKey == "BiosReleaseDate")?.Value;
                mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "BIOS", Name = "Date", Value = computerBiosDate, ResourceKey = "BiosReleaseDate" });

                // Without a BIOS match, the component keeps its default UpdateId and status.
                if (matchedBiosConfigPair != null)
                {
                    mutableSystemComponent.UpdateId = matchedBiosConfigPair.Configuration.Id;
                    mutableSystemComponent.UpdateStatus = matchedBiosConfigPair.IsAnUpdate ? UpdateStatus.Update : UpdateStatus.UpToDate;
                }

                var motherboardManufacturer = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBaseBoardManufacturer)?.Value;
                mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "Motherboard", Name = "Manufacturer", Value = motherboardManufacturer, ResourceKey = ResourceKeys.ComputerBaseBoardManufacturer });

                var motherboardModel = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBaseBoardProduct)?.Value;
                mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "Motherboard", Name = "Model", Value = motherboardModel, ResourceKey = ResourceKeys.ComputerBaseBoardProduct });

                var motherboardVersion = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBaseBoardVersion)?.Value;
                mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "Motherboard", Name = "Version", Value = motherboardVersion, ResourceKey = ResourceKeys.ComputerBaseBoardVersion });
            }

            SystemInventoryNode osNode = systemInventoryController.SystemInventory.RootNode.Children.Find(n => n.Category == ComponentCategory.OperatingSystem);
            SystemInventoryNode operatingSystemNode = osNode?.Children.FirstOrDefault();
            if (operatingSystemNode != null)
            {
                // The edition is the OS node's own name.
                mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "OperatingSystem", Name = "Edition", Value = operatingSystemNode.Name });

                string versionBuild = null;
                var buildNumber = operatingSystemNode.Children.Find(n => n.ResourceKey == ResourceKeys.OperatingSystemBuildNumber)?.Value;
                // On Windows 10 and later the entry is shown as "display version (build)", falling
                // back to ReleaseId when DisplayVersion is empty. For example, "22H2 (19045)". If
                // either part is missing, no VersionBuild attribute is added. Other systems show
                // the bare build number.
                if (Intel.DSA.CommonCore.Helpers.CommonConstants.IsWin10)
                {
                    var releaseId = operatingSystemNode.Children.Find(n => n.ResourceKey == ResourceKeys.OperatingSystemReleaseId)?.Value;
                    var displayVersion = operatingSystemNode.Children.Find(n => n.ResourceKey == ResourceKeys.OperatingSystemDisplayVersion)?.Value;
                    if (string.IsNullOrEmpty(displayVersion))
                    {
                        displayVersion = releaseId;
                    }
                    if (displayVersion != null && buildNumber != null)
                    {
                        versionBuild = displayVersion + " (" + buildNumber + ")";
                    }
                }
                else
                {
                    versionBuild = buildNumber;
                }
                if (!String.IsNullOrEmpty(versionBuild))
                {
                    mutableSystemComponent.Attributes.Add(new MutableComponentAttribute { Category = "OperatingSystem", Name = "VersionBuild", Value = versionBuild });
                }
            }

            return new SystemComponent(mutableSystemComponent);
        }

        /// <summary>
        /// Produces one pair per device and surviving configuration, after hardware id matching,
        /// the graphics DCH rules and rule exclusions. Each pair carries the device's most recent
        /// non-Microsoft driver, which a rule can replace and which can be marked OEM customized. A
        /// device can end with several pairs, and the callers' filters reduce them.
        /// </summary>
        internal List<DeviceDriverConfigurationPair> MatchDevicesAndDriverConfigurations(IReadOnlyCollection<Device> devices, IReadOnlyCollection<SoftwareConfiguration> driverConfigurations, bool isDch)
        {
            TraceMethodStart($"driverConfigurations.Count: {driverConfigurations.Count}, devices.Count: {devices.Count}");
            var matches = new List<DeviceDriverConfigurationPair>();
            // One DriverController serves the whole loop. FindMatchingDriverConfigurations creates
            // its own.
            Intel.DSA.CommonCore.Rules.Controllers.Computer.DriverController driverController = new Intel.DSA.CommonCore.Rules.Controllers.Computer.DriverController();

            foreach (var device in devices)
            {
                // A device that is neither present nor removable is a leftover entry and is never
                // matched. Removable devices stay eligible even while unplugged.
                if (device.IsPresent == false && device.IsRemovable == false)
                {
                    _logging.TraceInformation($"Skipped device {device.DeviceId} because not present and not removable", GetType());
                    continue;
                }

                List<(SoftwareConfiguration, SoftwareConfigurationComponent)> matchingDriverConfigurations = FindMatchingDriverConfigurations(device, driverConfigurations, isDch);

                foreach ((SoftwareConfiguration matchingDriverConfig, SoftwareConfigurationComponent matchedComponent) in matchingDriverConfigurations)
                {
                    // Besides this device, the rule receives the full device collection, so its
                    // decision can depend on other devices.
                    var skipAfterMatch = _rulesEngine.AfterFindMatchingDriverConfiguration(device, devices, matchingDriverConfig, matchedComponent, out var matchingDriverConfigExcluded);
                    // A configuration is skipped only when the rule both handled the event and
                    // excluded the configuration. A rule that does not implement the event leaves
                    // the match in place.
                    if (skipAfterMatch && matchingDriverConfigExcluded)
                    {
                        _logging.TraceInformation($"Skipped {matchingDriverConfig.Id}:{matchingDriverConfig.Name} for {device.DeviceId} by rule", GetType());
                        continue;
                    }

                    // The most recent driver is looked up once per matching configuration, not
                    // once per device.
                    Driver mostRecentDriver = driverController.GetMostRecentNonMicrosoftDriver(device, _logging, Global.Telemetry);
                    var ruleSuppliedDriver = _rulesEngine.AfterGetMostRecentDriver(device, out Driver mostRecentDriverRE);
                    // When the rule handles AfterGetMostRecentDriver, its driver replaces the
                    // scanned one, even if the scanned one was found.
                    if (ruleSuppliedDriver)
                    {
                        mostRecentDriver = mostRecentDriverRE;
                        // mostRecentDriverRE is dereferenced here without a null check. A rule
                        // that handles the event has to return a driver.
                        _logging.TraceInformation($"Rule picked driver for comparison: {mostRecentDriverRE.Description} ({mostRecentDriverRE.Manufacturer}, {mostRecentDriverRE.ReleaseDate:d}, {mostRecentDriverRE.Version}, {mostRecentDriverRE.InfFile})", GetType());
                    }
                    if (mostRecentDriver != null)
                    {
                        // OEM customization is applied only when the rule implemented the event
                        // and also asked for it.
                        var needToGetOemCustomized = _rulesEngine.NeedToGetOemCustomized(matchedComponent, out bool needOemCustomized);
                        if (needToGetOemCustomized && needOemCustomized)
                        {
                            driverController.SetDriverOemCustomized(mostRecentDriver, _logging);
                        }
                    }

                    // A pair keeps a null driver when none was found. IsDriverUpdate later treats
                    // that as an update.
                    matches.Add(new DeviceDriverConfigurationPair(device, matchingDriverConfig, matchedComponent, mostRecentDriver));
                }
            }

            // This is for logging only: it lists configurations that ended with no pair at all
            // after matching and rules.
            IEnumerable<SoftwareConfiguration> missingDriverConfigurations = driverConfigurations.Where(dc => matches.All(m => m.Configuration.Id != dc.Id));
            foreach (SoftwareConfiguration missingDriverConfig in missingDriverConfigurations)
            {
                _logging.TraceInformation($"Skipped {missingDriverConfig.Id}:{missingDriverConfig.Name} because FindMatchingDriverConfigurations or RE.AfterFindMatchingDriverConfiguration couldn't find an applicable match", GetType());
            }

            TraceMethodEnd($"Found {matches.Count} matching driver configurations");
            return matches;
        }

        /// <summary>
        /// Edits the list in place. Counts are taken against the full list before any removal,
        /// including pairs another group will remove, because removals happen only after every
        /// group is processed.
        /// </summary>
        internal void MultipleSoftwareConfigsPerDeviceFilter(List<DeviceDriverConfigurationPair> matchedDriverConfigPairs)
        {
            // This filter runs before OneConfigurationPerDevice. When a device matched several
            // configurations, it keeps those that match the most devices overall. For example,
            // configuration A matches 5 devices and B matches 1, so B's pair is removed from the
            // shared device. Pairs tied with the top count all survive and are left for the
            // version check.
            var conflictMatches = matchedDriverConfigPairs.GroupBy(p => p.Device.DeviceId).Where(g => g.Count() > 1).ToList();

            var toRemove = new List<DeviceDriverConfigurationPair>();
            foreach (var grouping in conflictMatches)
            {
                _logging.TraceInformation($"Device {grouping.Key} has {grouping.Count()} matching software configurations", GetType());
                // The group is queried again from the list instead of reusing it. The result is
                // the same, since nothing is removed during this loop.
                var currentPairsGroup = matchedDriverConfigPairs.Where(p => p.Device.DeviceId == grouping.Key).ToList();
                var list = new List<(DeviceDriverConfigurationPair, int)>();
                foreach (var pair in currentPairsGroup)
                {
                    // The count covers every device in the full list, not only this group. That
                    // makes it a measure of how widely the configuration applies.
                    int occurrences = matchedDriverConfigPairs.Count(p => p.Configuration.Id == pair.Configuration.Id);
                    list.Add((pair, occurrences));
                }

                // This is a stable sort, so list[0] has the highest count. Only pairs with
                // strictly fewer occurrences are removed, which means ties are never removed here.
                list = list.OrderByDescending(f => f.Item2).ToList();

                foreach (var (pair, occurrences) in list.Skip(1))
                {
                    if (occurrences < list[0].Item2)
                    {
                        toRemove.Add(pair);
                    }
                }
            }

            foreach (DeviceDriverConfigurationPair pair in toRemove)
            {
                _logging.TraceInformation($"Removing {pair.Device.DeviceId}/{pair.Configuration.Id} pair", GetType());
                matchedDriverConfigPairs.Remove(pair);
            }
        }

        /// <summary>
        /// Runs after MultipleSoftwareConfigsPerDeviceFilter and also edits the list in place. Each
        /// group keeps a running winner. When IsFirstPairNewer says the current pair beats it, the
        /// old winner is removed. Otherwise the current pair is removed.
        /// </summary>
        internal void OneConfigurationPerDevice(List<DeviceDriverConfigurationPair> matchedDriverConfigPairs)
        {
            // After this pass, each DeviceId keeps exactly one pair: the newest by masked version,
            // with non-beta winning a tie. When two pairs are equal, the one met first in list
            // order is kept.
            var conflictMatches = matchedDriverConfigPairs.GroupBy(p => p.Device.DeviceId).Where(g => g.Count() > 1).ToList();

            foreach (var grouping in conflictMatches)
            {
                var pairsToRemove = new List<DeviceDriverConfigurationPair>();
                _logging.TraceInformation($"Device {grouping.Key} has {grouping.Count()} matching software configurations", GetType());
                var currentPairsGroup = matchedDriverConfigPairs.Where(p => p.Device.DeviceId == grouping.Key).ToList();
                DeviceDriverConfigurationPair newer = null;
                foreach (DeviceDriverConfigurationPair currentPair in currentPairsGroup)
                {
                    if (newer == null)
                    {
                        newer = currentPair;
                    }
                    else
                    {
                        if (IsFirstPairNewer(currentPair, newer))
                        {
                            pairsToRemove.Add(newer);
                            newer = currentPair;
                        }
                        else
                        {
                            pairsToRemove.Add(currentPair);
                        }
                    }
                }

                foreach (DeviceDriverConfigurationPair pair in pairsToRemove)
                {
                    matchedDriverConfigPairs.Remove(pair);
                }
            }
        }

        /// <summary>
        /// Both versions come from the configuration through its matched component and are cut to
        /// that component's comparison mask before comparing. It returns true only when the first
        /// pair is strictly newer, or equal and non-beta against a beta second pair. For example,
        /// 30.0.1 against 30.0.2 gives false, and 30.0.2 non-beta against 30.0.2 beta gives true.
        /// </summary>
        internal bool IsFirstPairNewer(DeviceDriverConfigurationPair firstPair, DeviceDriverConfigurationPair secondPair)
        {
            string secondPairVersion = SoftwareConfigurationHelper.GetVersion(secondPair.Configuration, secondPair.MatchedComponent);
            int[] secondPairVersionMasked = MaskController.ApplyComparisonMask(secondPairVersion, secondPair.MatchedComponent.VersionComparisonMask, _logging);
            string firstPairVersion = SoftwareConfigurationHelper.GetVersion(firstPair.Configuration, firstPair.MatchedComponent);
            int[] firstPairVersionMasked = MaskController.ApplyComparisonMask(firstPairVersion, firstPair.MatchedComponent.VersionComparisonMask, _logging);
            // CompareVersions is called with the second pair's version first. A positive result
            // therefore means the second pair is newer. The branches below are written against
            // that argument order.
            int compare = Intel.DSA.CommonCore.Helpers.Common.CompareVersions(secondPairVersionMasked, firstPairVersionMasked, _logging);

            if (compare > 0) // First Pair < Second Pair, choose the second pair
            {
                _logging.TraceInformation($"Skipping {firstPair.Configuration.Id}:{firstPair.Configuration.Name} ({firstPair.Configuration.Version}) for {firstPair.Device.DeviceId} because it is older than {secondPair.Configuration.Id}:{secondPair.Configuration.Name} ({secondPair.Configuration.Version})", GetType());
                return false;
            }
            else if (compare == 0)
            {
                if (secondPair.Configuration.IsBeta && !firstPair.Configuration.IsBeta)
                {
                    _logging.TraceInformation($"Choosing {firstPair.Configuration.Id}:{firstPair.Configuration.Name} ({firstPair.Configuration.Version}) for {firstPair.Device.DeviceId} because it is not beta and {secondPair.Configuration.Id}:{secondPair.Configuration.Name} ({secondPair.Configuration.Version}) is beta", GetType());
                    return true;
                }
                else if (!secondPair.Configuration.IsBeta && firstPair.Configuration.IsBeta)
                {
                    _logging.TraceInformation($"Skipping {firstPair.Configuration.Id}:{firstPair.Configuration.Name} ({firstPair.Configuration.Version}) for {firstPair.Device.DeviceId} because it is beta and {secondPair.Configuration.Id}:{secondPair.Configuration.Name} ({secondPair.Configuration.Version}) is not", GetType());
                    return false;
                }
                else
                {
                    // Same version and same beta flag: the existing choice (secondPair) is kept
                    // and the later pair is discarded.
                    _logging.TraceWarning($"Skipping {firstPair.Configuration.Id}:{firstPair.Configuration.Name} ({firstPair.Configuration.Version}) for {firstPair.Device.DeviceId} because it is the same version as {secondPair.Configuration.Id}:{secondPair.Configuration.Name} ({secondPair.Configuration.Version})", GetType());
                }

                return false;
            }
            else
            {
                _logging.TraceInformation($"Choosing {firstPair.Configuration.Id}:{firstPair.Configuration.Name} ({firstPair.Configuration.Version}) for {firstPair.Device.DeviceId} because it is newer than {secondPair.Configuration.Id}:{secondPair.Configuration.Name} ({secondPair.Configuration.Version})", GetType());
                return true;
            }
        }

      
        /// <summary>
        /// Turns matched pairs into driver updates, at most one per configuration Id. For each pair
        /// it skips composite children, skips versions found in install history, and decides
        /// IsDriverUpdate. A composite device also needs every matched child to pass. It then
        /// creates the update, or adds this device to the existing update.
        /// </summary>
        internal List<MutableUpdate> GetDriverUpdates(List<DeviceDriverConfigurationPair> potentialUpdates, string downloadDirectory, bool isIntelSystem, bool isDch)
        {
            List<MutableUpdate> updates = new List<MutableUpdate>();
            // A configuration that matches a composite device and one of its children would
            // otherwise produce two updates. Every pair whose device is a child of a composite
            // device matched by the same configuration is dropped, so only the composite device's
            // pair drives the update.
            foreach (var potentialUpdate in potentialUpdates.Where(p => !IsChildOfCompositeDevice(p, potentialUpdates))) // DriverConfigurations like the WiFi/BT Radio Modules will match more than once, exclude all the matches but the one for the composite device.
            {
                _logging.TraceInformation($"Checking to see if {potentialUpdate.Configuration.Id} is an update.", GetType());
                // The display-masked form is used both for the install history check and for the
                // update shown to the user.
                string displayVersion = SoftwareConfigurationHelper.GetVersion(potentialUpdate.Configuration, potentialUpdate.MatchedComponent);
                string displayVersionMasked = MaskController.ApplyDisplayMask(displayVersion, potentialUpdate.MatchedComponent.VersionDisplayMask, _logging);

                // Install history is checked by configuration Id and display-masked version. Once
                // an update has been installed, this exact version is never offered again, even if
                // detection still sees the old driver.
                if (_installHistory.UpdatePreviouslyInstalled(potentialUpdate.Configuration.Id, displayVersionMasked))
                {
                    _logging.TraceInformation($"Skipping {potentialUpdate.Configuration.Id} ({displayVersionMasked}), previously installed.", GetType());
                    continue;
                }

                bool isUpdate = IsDriverUpdate(potentialUpdate, isIntelSystem, isDch);

                if (potentialUpdate.Device.IsComposite && isUpdate)
                {
                    _logging.TraceInformation($"{potentialUpdate.Configuration.Id} applies to composite device {potentialUpdate.Device.DeviceId}, checking children", GetType());
                    // The composite device counts as updatable only if the same check passes for
                    // every child device that also matched. One child that is already current or
                    // ruled out cancels the update for the whole composite device.
                    foreach (var compositeChildPair in potentialUpdates.Where(p => potentialUpdate.Device.ChildrenDeviceIds.Contains(p.Device.DeviceId)))
                    {
                        // Children are checked with their own pairs. Those can belong to other
                        // configurations, because the filter above compares only device ids.
                        bool isChildUpdate = IsDriverUpdate(compositeChildPair, isIntelSystem, isDch);
                        _logging.TraceInformation($"{potentialUpdate.Configuration.Id} {(isChildUpdate ? "applies" : "does not apply")} to composite device child {compositeChildPair.Device.DeviceId}", GetType());
                        isUpdate = isUpdate && isChildUpdate;
                    }
                }

                if (isUpdate)
                {
                    // IsAnUpdate is set on the pair itself. The device component status built
                    // later in GetDriverUpdateStatus reads this flag, so this call has to run
                    // before components are created.
                    potentialUpdate.IsAnUpdate = true;
                    _logging.TraceInformation($"Marking {potentialUpdate.Configuration.Id} as update.", GetType());

                    // Several devices can resolve to the same configuration. Only the first one
                    // creates the update. Later devices add their first hardware id and DeviceId
                    // to that update, so it still covers every matched device.
                    if (updates.Any(u => u.Id == potentialUpdate.Configuration.Id))
                    {
                        MutableUpdate existingUpdate = updates.Find(u => u.Id == potentialUpdate.Configuration.Id);
                        _logging.TraceInformation($"{potentialUpdate.Configuration.Id} already added for device {existingUpdate.TelemetryMatchingHardware.FirstOrDefault()}", GetType());
                        // Only the first hardware id of each extra device is recorded. A device
                        // without hardware ids adds none.
                        string newTelemetryMatchingHardware = potentialUpdate.Device?.HardwareIds?.FirstOrDefault();
                        if (newTelemetryMatchingHardware != null)
                        {
                            existingUpdate.TelemetryMatchingHardware.Add(newTelemetryMatchingHardware);
                        }

                        string associatedIdentifier = potentialUpdate.Device?.DeviceId;
                        if (associatedIdentifier != null)
                        {
                            _logging.TraceInformation($"Adding associated id: {associatedIdentifier} to {potentialUpdate.Configuration.Id}", GetType());
                            existingUpdate.AssociatedIdentifiers.Add(associatedIdentifier);
                        }
                    }
                    else
                    {
                        // The download check uses the configuration's picked file and the
                        // downloads directory from settings.
                        bool driverUpdateIsDownloaded = DownloadManager.GetInstance().IsUpdateAlreadyDownloaded(potentialUpdate.Configuration.Id, potentialUpdate.Configuration.PickedFile, downloadDirectory, _fromIntegrationBridge);
                        string localDisplayReleaseDate = Global.Localization.LocalizeReleaseDate(potentialUpdate.Configuration.DisplayReleaseDate, _sessionController.GetUserLanguage());
                        // The first device's first hardware id is passed in here. Later devices
                        // for the same Id are appended in the branch above.
                        var mutableUpdate = MutableUpdate.CreateDriverUpdate(potentialUpdate.Configuration, displayVersionMasked, displayVersion, localDisplayReleaseDate, driverUpdateIsDownloaded, potentialUpdate.Device.HardwareIds.FirstOrDefault(), potentialUpdate.MatchedComponent.Category);
                        mutableUpdate.AssociatedIdentifiers.Add(potentialUpdate.Device.DeviceId);
                        // Telemetry gets the installed driver's version and invariant release
                        // date. Both are null when no non-Microsoft driver exists.
                        mutableUpdate.TelemetryInstalledVersion = potentialUpdate.MostRecentNonMicrosoftDriver?.Version.ToString();
                        mutableUpdate.TelemetryInstalledDate = potentialUpdate.MostRecentNonMicrosoftDriver != null ? Intel.DSA.CommonCore.Helpers.Common.GetInvariantDateString(potentialUpdate.MostRecentNonMicrosoftDriver.ReleaseDate) : null;

                        // OEM details are rebuilt from the session for each new update. The rule
                        // can edit the update before it is added.
                        OemSupportContactInfo oemSupportContactInfo = CreateOemSupportContactInfo();
                        _rulesEngine.AfterUpdateCreation(mutableUpdate, potentialUpdate, isIntelSystem, isDch, oemSupportContactInfo);

                        updates.Add(mutableUpdate);
                    }
                }
                else
                {
                    _logging.TraceInformation($"{potentialUpdate.Configuration.Id} is not an update.", GetType());
                }
            }

            return updates;
        }

        /// <summary>
        /// True when another pair for the same configuration belongs to a composite device that
        /// lists this device as a child.
        /// </summary>
        private bool IsChildOfCompositeDevice(DeviceDriverConfigurationPair potentialCompositeChildPair, List<DeviceDriverConfigurationPair> potentialUpdates)
        {
            return potentialUpdates.Any(p => p.Configuration.Id == potentialCompositeChildPair.Configuration.Id && p.Device.IsComposite && p.Device.ChildrenDeviceIds.Contains(potentialCompositeChildPair.Device.DeviceId));
        }

        /// <summary>
        /// Used for every pair, and again for each child of a composite device in GetDriverUpdates.
        /// </summary>
        private bool IsDriverUpdate(DeviceDriverConfigurationPair potentialUpdate, bool isIntelSystem, bool isDch)
        {
            bool isUpdate;
            // No non-Microsoft driver at all is always treated as needing the package, before
            // rules get their say.
            if (potentialUpdate.MostRecentNonMicrosoftDriver == null)
            {
                isUpdate = true;
                _logging.TraceInformation($"Marking {potentialUpdate.Configuration.Id} as update. No non-Microsoft driver installed.", GetType());
            }
            else
            {
                isUpdate = CompareDrivers(potentialUpdate);
            }

            // A rule that handles AfterIsDriverUpdate has the last word and replaces the computed
            // result in both directions.
            bool ruleDecided = _rulesEngine.AfterIsDriverUpdate(potentialUpdate, isIntelSystem, isDch, out bool isConsideredUpdate);
            if (ruleDecided)
            {
                isUpdate = isConsideredUpdate;
            }

            return isUpdate;
        }

        /// <summary>
        /// Only called when MostRecentNonMicrosoftDriver is not null. IsDriverUpdate handles the
        /// null case before this.
        /// </summary>
        private bool CompareDrivers(DeviceDriverConfigurationPair potentialUpdate)
        {
            // A driver with no version can never count as older. It is reported to telemetry and
            // the method returns false, although a rule in IsDriverUpdate can still override that
            // result.
            if (potentialUpdate.MostRecentNonMicrosoftDriver.Version != null)
            {
                int[] installedDriverVersionMasked = MaskController.ApplyComparisonMask(potentialUpdate.MostRecentNonMicrosoftDriver.Version, potentialUpdate.MatchedComponent.VersionComparisonMask, _logging);
                string driverConfigurationVersion = SoftwareConfigurationHelper.GetVersion(potentialUpdate.Configuration, potentialUpdate.MatchedComponent);
                int[] configurationVersionMasked = MaskController.ApplyComparisonMask(driverConfigurationVersion, potentialUpdate.MatchedComponent.VersionComparisonMask, _logging);

                _logging.TraceInformation($"Comparing driver configuration Version {configurationVersionMasked.ToVersionString()} to driver Version {installedDriverVersionMasked.ToVersionString()}", GetType());
                // CompareVersions(installed, configured) < 0 means the installed driver is older,
                // so this is an update. Equal or newer installed versions return false. Both sides
                // use the same comparison mask, so masked-out parts cannot trigger an update. For
                // example, installed 31.0.101.4000 against configured 31.0.101.4500 gives an
                // update.
                if (Intel.DSA.CommonCore.Helpers.Common.CompareVersions(installedDriverVersionMasked, configurationVersionMasked, _logging) < 0)
                {
                    _logging.TraceInformation($"{driverConfigurationVersion} > {potentialUpdate.MostRecentNonMicrosoftDriver.Version}", GetType());
                    return true;
                }
                _logging.TraceInformation($"{driverConfigurationVersion} <= {potentialUpdate.MostRecentNonMicrosoftDriver.Version}", GetType());
            }
            else
            {
                _logging.TraceWarning($"CompareDriversNullVersion: {potentialUpdate.MostRecentNonMicrosoftDriver.Description} ({potentialUpdate.MostRecentNonMicrosoftDriver.Manufacturer}, {potentialUpdate.MostRecentNonMicrosoftDriver.ReleaseDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)})", GetType());
                Global.Telemetry.RecordException(new CompareDriversNullVersionException($"{potentialUpdate.MostRecentNonMicrosoftDriver.Description} ({potentialUpdate.MostRecentNonMicrosoftDriver.Manufacturer}, {potentialUpdate.MostRecentNonMicrosoftDriver.ReleaseDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)})"), GetType(), _fromIntegrationBridge, nameof(CompareDrivers));
            }

            return false;
        }

        /// <summary>
        /// Keeps only programs whose detection returned an installed version. The matched component
        /// comes from the detector's out value, and a program that is not found gives no pair.
        /// </summary>
        internal List<ProgramProgramConfigurationPair> MatchProgramsAndProgramConfigurations(IReadOnlyCollection<SoftwareConfiguration> programConfigurations)
        {
            var programDetectionController = new ProgramDetectionController(VersionDetection, _logging);
            var programMatches = new List<ProgramProgramConfigurationPair>();
            foreach (var programConfiguration in programConfigurations)
            {
                var installedVersion = programDetectionController.DetectProgram(programConfiguration, out var matchedComponent);
                if (installedVersion != null)
                {
                    programMatches.Add(new ProgramProgramConfigurationPair(installedVersion, programConfiguration, matchedComponent));
                }
            }

            return programMatches;
        }

        /// <summary>
        /// Each pair that is an update gets IsAnUpdate set, its first detection value in braced
        /// GUID form in AssociatedIdentifiers, and an IsIgccUpdate flag computed from that GUID.
        /// </summary>
        internal List<UpdateInstall> GetProgramUpdates(List<ProgramProgramConfigurationPair> potentialUpdates, string downloadDirectory)
        {
            List<UpdateInstall> updates = new List<UpdateInstall>();
            IgccDetectionController igccDetectionController = new IgccDetectionController();
            foreach (var potentialUpdate in potentialUpdates)
            {
                _logging.TraceInformation($"Checking to see if {potentialUpdate.Configuration.Id} is an update.", GetType());
                MutableUpdate mutableUpdate = CreateUpdateIfUpdate(potentialUpdate, downloadDirectory);

                if (mutableUpdate != null)
                {
                    potentialUpdate.IsAnUpdate = true;
                    // ToString("B") gives the braced, hyphenated GUID form used as the associated
                    // identifier.
                    string guid = new Guid(potentialUpdate.MatchedComponent.DetectionValues.First()).ToString("B");
                    mutableUpdate.AssociatedIdentifiers.Add(guid);
                    mutableUpdate.IsIgccUpdate = igccDetectionController.IsIgccUpdate(guid);
                    updates.Add(new UpdateInstall(mutableUpdate));
                }

                else
                {
                    _logging.TraceInformation($"{potentialUpdate.Configuration.Id} is not an update.", GetType());
                }
            }

            return updates;
        }

        /// <summary>
        /// Returns a new application update only when the configured version is not in install
        /// history and the masked installed version is lower than the masked configured version.
        /// Otherwise it returns null. For example, installed 2.1.5 against configured 2.2.0 gives
        /// an update, and equal masked versions give null.
        /// </summary>
        private MutableUpdate CreateUpdateIfUpdate(ProgramProgramConfigurationPair potentialUpdate, string downloadDirectory)
        {
            string displayVersion = SoftwareConfigurationHelper.GetVersion(potentialUpdate.Configuration, potentialUpdate.MatchedComponent);
            string displayVersionMasked = MaskController.ApplyDisplayMask(displayVersion, potentialUpdate.MatchedComponent.VersionDisplayMask, _logging);

            if (_installHistory.UpdatePreviouslyInstalled(potentialUpdate.Configuration.Id, displayVersionMasked))
            {
                _logging.TraceInformation($"Skipping {potentialUpdate.Configuration.Id} ({displayVersionMasked}), previously installed.", GetType());
                return null;
            }

            int[] installedVersionMasked = MaskController.ApplyComparisonMask(potentialUpdate.InstalledVersion, potentialUpdate.MatchedComponent.VersionComparisonMask, _logging);
            int[] availableVersionMasked = MaskController.ApplyComparisonMask(displayVersion, potentialUpdate.MatchedComponent.VersionComparisonMask, _logging);

            if (Intel.DSA.CommonCore.Helpers.Common.CompareVersions(installedVersionMasked, availableVersionMasked, _logging) < 0)
            {
                _logging.TraceInformation($"Marking {potentialUpdate.Configuration.Id} as update. {displayVersion} > {potentialUpdate.InstalledVersion}", GetType());

                bool isDownloaded = DownloadManager.GetInstance().IsUpdateAlreadyDownloaded(potentialUpdate.Configuration.Id, potentialUpdate.Configuration.PickedFile, downloadDirectory, _fromIntegrationBridge);
                string localDisplayReleaseDate = Global.Localization.LocalizeReleaseDate(potentialUpdate.Configuration.DisplayReleaseDate, _sessionController.GetUserLanguage());
                var mutableUpdate = new MutableUpdate(potentialUpdate.Configuration,
                    displayVersionMasked,
                    displayVersion,
                    localDisplayReleaseDate,
                    isDownloaded,
                    potentialUpdate.MatchedComponent.Category,
                    InstallKind.Application)
                {
                    TelemetryInstalledVersion = potentialUpdate.InstalledVersion
                };
                // File detection adds no telemetry GUID. For other detection types, a value that
                // fails to parse as a GUID only logs a warning.
                if (potentialUpdate.MatchedComponent.DetectionType != DetectionType.File)
                {
                    try
                    {
                        mutableUpdate.TelemetryMatchingSoftware.Add(new Guid(potentialUpdate.MatchedComponent.DetectionValues.First()).ToString("B"));
                    }
                    catch (Exception ex)
                    {
                        _logging.TraceWarning("Failed to add software GUID for telemetry", ex, GetType());
                    }
                }
                return mutableUpdate;
            }

            return null;
        }

        /// <summary>
        /// The installed version is the ComputerIntelBiosVersion child of the first child of the
        /// Computer node. A missing node anywhere along that path gives a null version.
        /// </summary>
        private static ProgramProgramConfigurationPair MatchBiosConfiguration(SoftwareConfiguration biosConfiguration, SystemInventoryController systemInventoryController)
        {
            if (biosConfiguration == null)
            {
                return null;
            }

            string intelSystemBiosVersion = null;
            SystemInventoryNode computerNode = systemInventoryController.SystemInventory.RootNode.Children.Find(n => n.Category == ComponentCategory.Computer);
            SystemInventoryNode computerSystemModelNode = computerNode?.Children.FirstOrDefault();
            intelSystemBiosVersion = computerSystemModelNode?.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerIntelBiosVersion)?.Value;

            // The pair is built even when no Intel BIOS version was found. A null InstalledVersion
            // then makes GetBiosUpdate treat the BIOS as an update. Only the first component of
            // the configuration is used.
            return new ProgramProgramConfigurationPair(intelSystemBiosVersion, biosConfiguration, biosConfiguration.Components.First());
        }

        /// <summary>
        /// Performs the same history and version checks as CreateUpdateIfUpdate, except that a null
        /// installed version counts as an update. The result is a BIOS-type update.
        /// </summary>
        private UpdateInstall GetBiosUpdate(ProgramProgramConfigurationPair potentialUpdate, string downloadDirectory)
        {
            if (potentialUpdate == null)
            {
                return null;
            }
            _logging.TraceInformation($"Checking to see if {potentialUpdate.Configuration.Id} is an update.", GetType());
            bool isUpdate = false;
            string displayVersion = SoftwareConfigurationHelper.GetVersion(potentialUpdate.Configuration, potentialUpdate.MatchedComponent);
            string displayVersionMasked = MaskController.ApplyDisplayMask(displayVersion, potentialUpdate.MatchedComponent.VersionDisplayMask, _logging);

            if (_installHistory.UpdatePreviouslyInstalled(potentialUpdate.Configuration.Id, displayVersionMasked))
            {
                _logging.TraceInformation($"Skipping {potentialUpdate.Configuration.Id} ({displayVersionMasked}), previously installed.", GetType());
                return null;
            }

            // An unreadable BIOS version is treated as an update rather than hidden.
            if (potentialUpdate.InstalledVersion == null)
            {
                isUpdate = true;
                _logging.TraceInformation($"Marking {potentialUpdate.Configuration.Id} as update. Couldn't determine installed BIOS version.", GetType());
            }
            else
            {
                int[] installedVersionMasked = MaskController.ApplyComparisonMask(potentialUpdate.InstalledVersion, potentialUpdate.MatchedComponent.VersionComparisonMask, _logging);
                int[] availableVersionMasked = MaskController.ApplyComparisonMask(displayVersion, potentialUpdate.MatchedComponent.VersionComparisonMask, _logging);

                if (Intel.DSA.CommonCore.Helpers.Common.CompareVersions(installedVersionMasked, availableVersionMasked, _logging) < 0)
                {
                    isUpdate = true;
                    _logging.TraceInformation($"Marking {potentialUpdate.Configuration.Id} as update. {displayVersion} > {potentialUpdate.InstalledVersion}", GetType());
                }
            }

            if (isUpdate)
            {
                // IsAnUpdate on this pair feeds the computer component's status in
                // GetComputerComponent, which runs afterwards.
                potentialUpdate.IsAnUpdate = true;
                bool isDownloaded = DownloadManager.GetInstance().IsUpdateAlreadyDownloaded(potentialUpdate.Configuration.Id, potentialUpdate.Configuration.PickedFile, downloadDirectory, _fromIntegrationBridge);
                string localDisplayReleaseDate = Global.Localization.LocalizeReleaseDate(potentialUpdate.Configuration.DisplayReleaseDate, _sessionController.GetUserLanguage());
                var mutableUpdate = MutableUpdate.CreateBiosUpdate(potentialUpdate.Configuration, displayVersionMasked, displayVersion, localDisplayReleaseDate, isDownloaded, potentialUpdate.MatchedComponent.Category);
                mutableUpdate.TelemetryInstalledVersion = potentialUpdate.InstalledVersion;
                // The fixed identifier "BIOS" ties the update to the computer component rather
                // than a device.
                mutableUpdate.AssociatedIdentifiers.Add("BIOS");
                return new UpdateInstall(mutableUpdate);
            }

            _logging.TraceInformation($"{potentialUpdate.Configuration.Id} is not an update.", GetType());
            return null;
        }

        /// <summary>
        /// Returns null when there are no configurations or the registry files cannot be loaded.
        /// Otherwise it returns a list, which is empty when every configuration is already applied
        /// or was skipped.
        /// </summary>
        internal List<UpdateInstall> GetRegistryUpdates(ReadOnlyCollection<SoftwareConfiguration> registryConfigurations, Intel.DSA.CommonCore.Interfaces.IRegistry registry)
        {
            // Null or empty means "no registry updates", not an empty list. That keeps
            // AnyUpdatesPopulated false when nothing else exists.
            if (registryConfigurations is null || registryConfigurations.Count == 0)
            {
                _logging.TraceInformation("No registry configurations for this computer", GetType());
                return null;
            }

            Dictionary<string, string> registryFiles;
            try
            {
                // All registry files are read once, as a map from file name to file contents.
                registryFiles = _configurationDataSource.GetRegistryFiles();
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to get registry files from data payload", ex, GetType(), nameof(GetRegistryUpdates));
                Global.Telemetry.RecordException(ex, GetType(), _fromIntegrationBridge, nameof(GetRegistryUpdates));
                return null;
            }

            var updates = new List<UpdateInstall>();
            var registryUpdatesController = new RegistryUpdatesController(registry);

            foreach (var registryConfiguration in registryConfigurations)
            {
                // A registry configuration's file is looked up as "<Id><DRG extension>". A
                // configuration without a file, or one whose check throws, is skipped and
                // reported. It never aborts the other configurations.
                var registryFile = PickRegistryFile(registryConfiguration, registryFiles);
                if (registryFile is null)
                {
                    _logging.TraceError($"No registry file for {registryConfiguration.Id}:{registryConfiguration.Name}", GetType(), nameof(GetRegistryUpdates));
                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.NoRegistryFileException(registryConfiguration.Id.ToString()), GetType(), _fromIntegrationBridge, nameof(GetRegistryUpdates));
                    continue;
                }

                UpdateInstall update;
                try
                {
                    update = CreateRegistryUpdateIfNotApplied(registryConfiguration, registryFile, _sessionController.GetUserLanguage(), registryUpdatesController, registry);
                }
                catch (Exception e)
                {
                    _logging.TraceError($"Failed to check registry for {registryConfiguration.Id}:{registryConfiguration.Name}", e, GetType(), nameof(GetRegistryUpdates));
                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RegistryUpdateCheckException(registryConfiguration.Id.ToString()), GetType(), _fromIntegrationBridge, nameof(GetRegistryUpdates));
                    continue;
                }

                if (update != null)
                {
                    updates.Add(update);
                }
                else
                {
                    _logging.TraceInformation($"Registry changes already applied for {registryConfiguration.Id}:{registryConfiguration.Name}", GetType(), nameof(GetRegistryUpdates));
                }
            }

            return updates;
        }

        /// <summary>
        /// Parses the DRG contents into changes and offers nothing when all of them are in place.
        /// Otherwise it wraps the change list in an UpdateInstall with the Driver category and the
        /// configuration's display-masked version.
        /// </summary>
        internal UpdateInstall CreateRegistryUpdateIfNotApplied(SoftwareConfiguration registryConfig, string drgFileContents, UserLanguage userLanguage, IRegistryUpdates registryUpdates, Intel.DSA.CommonCore.Interfaces.IRegistry registry)
        {
            List<Intel.DSA.CommonCore.Rules.Models.RegistryChange> registryUpdateChanges = registryUpdates.GetChanges(drgFileContents);
            // If all changes in the file are already present in the registry, there is nothing to
            // offer.
            if (registryUpdates.AreChangesApplied(registryUpdateChanges, registry))
            {
                return null;
            }

            SoftwareConfigurationComponent component = registryConfig.Components.First(); // KLUDGE We assume there is only one component per registry configuration
            string localDisplayReleaseDate = Global.Localization.LocalizeReleaseDate(registryConfig.DisplayReleaseDate, userLanguage);
            string displayVersion = SoftwareConfigurationHelper.GetVersion(registryConfig, component);
            string displayVersionMasked = MaskController.ApplyDisplayMask(displayVersion, component.VersionDisplayMask, _logging);

            // Registry updates are always marked as downloaded, because the changes come from the
            // payload itself.
            return new UpdateInstall(registryConfig, displayVersionMasked, displayVersion, localDisplayReleaseDate, true, Intel.DSA.CommonCore.Rules.Enums.ComponentCategory.Driver, registryUpdateChanges);
        }

        /// <summary>
        /// For example, Id 123 gives the key "123" followed by the description text of the DRG
        /// extension.
        /// </summary>
        internal static string PickRegistryFile(SoftwareConfiguration registryConfig, Dictionary<string, string> registryFiles)
        {
            // A missing key gives null and does not throw.
            return registryFiles.TryGetValue($"{registryConfig.Id}{Intel.DSA.Common.Enums.FileExtensionType.DRG.GetDescription()}", out var registryFile) ? registryFile : null;
        }

        /// <summary>
        /// For one device, collects every configuration that has a matching HardwareID component,
        /// in configuration order. Graphics components then go through DCH rules. With an installed
        /// non-Microsoft driver the DCH flag must equal isDch. Without one, DCH packages push out
        /// legacy ones.
        /// </summary>
        internal List<(SoftwareConfiguration, SoftwareConfigurationComponent)> FindMatchingDriverConfigurations(Device device, IReadOnlyCollection<SoftwareConfiguration> driverConfigurations, bool isDch)
        {
            List<(SoftwareConfiguration, SoftwareConfigurationComponent)> matches = new List<(SoftwareConfiguration, SoftwareConfigurationComponent)>();
            foreach (SoftwareConfiguration driverConfiguration in driverConfigurations)
            {
                SoftwareConfigurationComponent matchingComponent = FindMatchingComponent(device, driverConfiguration.Components);
                if (matchingComponent == null)
                {
                    continue;
                }

                _logging.TraceInformation($"Device {device.DeviceId} matches {driverConfiguration.Id}:{driverConfiguration.Name} ({driverConfiguration.DisplayReleaseDate})", GetType());
                var driverController = new Intel.DSA.CommonCore.Rules.Controllers.Computer.DriverController();
                // This lookup only checks whether a driver exists.
                // MatchDevicesAndDriverConfigurations looks it up again to store in the pair.
                var hasMostRecentDriver = driverController.GetMostRecentNonMicrosoftDriver(device, _logging, Global.Telemetry) != null;
                // When a non-Microsoft driver is installed, a graphics configuration must match
                // its DCH flag to the installed driver model. A DCH package is never offered over
                // a legacy driver, and the reverse is also true.
                if (hasMostRecentDriver && matchingComponent.Category == Intel.DSA.CommonCore.Rules.Enums.ComponentCategory.Graphics)
                {
                    if (isDch == false && matchingComponent.DchDriver)
                    {
                        _logging.TraceInformation($"Skipping {driverConfiguration.Id} because it is a DCH driver and installed driver is not DCH", GetType());
                        continue;
                    }

                    if (isDch == true && matchingComponent.DchDriver == false)
                    {
                        _logging.TraceInformation($"Skipping {driverConfiguration.Id} because it is not a DCH driver and installed driver is DCH", GetType());
                        continue;
                    }
                }

                // The DCH eviction only applies once something has already matched for this
                // device.
                if (matches.Count > 0)
                {
                    // With no graphics driver installed, DCH and legacy packages can both match. A
                    // DCH package already chosen blocks a legacy one. A DCH package arriving later
                    // evicts the legacy ones already chosen. Either way only DCH graphics
                    // configurations remain once any DCH one matched.
                    if (hasMostRecentDriver == false && matchingComponent.Category == Intel.DSA.CommonCore.Rules.Enums.ComponentCategory.Graphics)
                    {
                        var graphicsMatches = matches.Where(m => m.Item2.Category == Intel.DSA.CommonCore.Rules.Enums.ComponentCategory.Graphics).ToList();
                        bool skipThisConfig = false;
                        foreach ((SoftwareConfiguration, SoftwareConfigurationComponent) graphicsMatch in graphicsMatches)
                        {
                            if (graphicsMatch.Item2.DchDriver != matchingComponent.DchDriver)
                            {
                                if (graphicsMatch.Item2.DchDriver == true && matchingComponent.DchDriver == false)
                                {
                                    _logging.TraceInformation($"Skipping {driverConfiguration.Id} because no graphics driver is installed and it is legacy and {graphicsMatch.Item1.Id}:{graphicsMatch.Item1.Name} ({graphicsMatch.Item1.Version}) was already selected and is DCH", GetType());
                                    skipThisConfig = true;
                                }
                                else
                                {
                                    // This removes from the list while iterating graphicsMatches.
                                    // That is allowed because graphicsMatches is a separate copy
                                    // made with ToList.
                                    matches.Remove(graphicsMatch);
                                    _logging.TraceInformation($"Removing {graphicsMatch.Item1.Id}:{graphicsMatch.Item1.Name} ({graphicsMatch.Item1.Version}) because it is legacy and no graphics driver is installed and {driverConfiguration.Id} is DCH", GetType());
                                }
                            }
                        }

                        if (skipThisConfig)
                        {
                            continue;
                        }
                    }
                }

                matches.Add((driverConfiguration, matchingComponent));
            }

            return matches;
        }

        /// <summary>
        /// Returns null when no HardwareID component matches. FindMatchingDriverConfigurations then
        /// skips the configuration.
        /// </summary>
        internal SoftwareConfigurationComponent FindMatchingComponent(Device device, IReadOnlyCollection<SoftwareConfigurationComponent> components)
        {
            // Only HardwareID components are considered. The first component with any matching id
            // wins, so component order in the configuration decides which one is used for masks
            // and category.
            foreach (var component in components.Where(c => c.DetectionType == DetectionType.HardwareID))
            {
                if (DoAnyHardwareIdsMatchDevice(component.DetectionValues, device) == false)
                {
                    continue;
                }

                return component;
            }

            return null;
        }

        /// <summary>
        /// hardwareIds are a component's detection values. A device with no comparison ids matches
        /// no literal id.
        /// </summary>
        internal bool DoAnyHardwareIdsMatchDevice(IEnumerable<string> hardwareIds, Device device)
        {
          foreach (string hardwareId in hardwareIds)
          {
            // A configured id can be a pattern or a literal. A literal matches case-insensitively
            // against HardwareIdsForComparison. The first hit ends the search.
            if (SoftwareConfigurationHelper.IsComponentHardwareIdRegex(hardwareId)) 
            {
              // For a pattern, the helper returns the device id it matched, or null when none did.
              string regexMatch = SoftwareConfigurationHelper.GetHardwareIdRegexMatch(device.HardwareIdsForComparison, hardwareId);

              if (regexMatch != null)
              {
                _logging.TraceInformation($"Component hardware id pattern {hardwareId} matches device {regexMatch} ({device.DeviceId})", GetType());
                return true;
              }

            }
            else
            {
                foreach (string deviceHardwareId in device.HardwareIdsForComparison)
                {
                  if (deviceHardwareId.Equals(hardwareId, StringComparison.OrdinalIgnoreCase))
                  {
                    _logging.TraceInformation($"Component hardware id {hardwareId} matches device {deviceHardwareId} ({device.DeviceId})", GetType());
                    return true;
                  }
                }
            }
          }

          return false;
        }

        /// <summary>
        /// Starts the three scans together and blocks the calling thread with Task.WaitAll until
        /// all of them end. On a normal finish, each field takes its task's result. If WaitAll
        /// throws, FailPopulateDataControllerIfUncompleted fills the fields instead. The subtask
        /// methods catch their own errors, so these catch blocks cover failures outside them.
        /// </summary>
        private void GetComputerData(bool isIntelSystem)
        {
            // The same Devices controller serves both the device scan and the storage scan.
            Task<PopulateSessionSubtaskResult> populateDevicesTask = StartPopulateDevicesTask(Devices);
            // The detected OS is read once here. If it is null, the storage scan returns a failed
            // result with no devices.
            Task<PopulateSessionSubtaskResult> populateStorageDevicesTask = StartPopulateStorageDevicesTask(Devices, _sessionController.GetDetectedOperatingSystem());
            Task<PopulateSessionSubtaskResult> populateSystemInventoryTask = StartPopulateSystemInventoryTask(isIntelSystem, SystemInformation, _sessionController.GetUserLanguage());

            Task[] tasks = { populateDevicesTask, populateStorageDevicesTask, populateSystemInventoryTask };
            try
            {
                // WaitAll blocks this thread, so this step is synchronous even though Populate is
                // async.
                Task.WaitAll(tasks);
            }
            catch (AggregateException ae)
            {
                // Tasks that finished keep their real result. Any others become failures, so later
                // steps can still read Data.
                FailPopulateDataControllerIfUncompleted(populateDevicesTask, populateStorageDevicesTask, populateSystemInventoryTask);

                foreach (var ex in ae.InnerExceptions)
                {
                    _logging.TraceError(ex, GetType(), nameof(GetComputerData));
                    Global.Telemetry.RecordException(ex, GetType(), false, nameof(GetComputerData));
                }

                return;
            }
            catch (Exception ex)
            {
                FailPopulateDataControllerIfUncompleted(populateDevicesTask, populateStorageDevicesTask, populateSystemInventoryTask);

                _logging.TraceError(ex, GetType(), nameof(GetComputerData));
                Global.Telemetry.RecordException(ex, GetType(), false, nameof(GetComputerData));
                return;
            }

            _populateDevicesResult = populateDevicesTask.Result;
            _populateStorageDevicesResult = populateStorageDevicesTask.Result;
            _populateSystemInventoryResult = populateSystemInventoryTask.Result;
        }

        /// <summary>
        /// Turns each subtask result into session data. A result is used when its Data has the
        /// expected type. Success is not checked.
        /// </summary>
        private void SetComputerData()
        {
            // If this scan found no devices, the previous session's devices are kept and a
            // stale-data warning is raised. If there were none before either, the session stays
            // without devices.
            var mutableDevices = _populateDevicesResult.Data as List<MutableDevice>;
            if (mutableDevices != null)
            {
                List<Device> devices = new List<Device>();
                foreach (var mutableDevice in mutableDevices)
                {
                    devices.Add(new Device(mutableDevice));
                }
                _sessionController.SetDevices(new ReadOnlyCollection<Device>(devices));
            }
            else if (_sessionController.GetDevices() != null)
            {
                Global.Telemetry.RecordException(new StaleDeviceDataFallback(), this.GetType(), false);
                _logging.TraceWarning("Fell back to stale device data", this.GetType());
                _sessionController.AddOrReplaceSessionWarningMessage(MessageCategories.Device, MessageIds.StaleDeviceData, Resources.SessionMessages.TitleStaleDeviceData, Resources.SessionMessages.DescriptionStaleDeviceData);
            }

            // Storage devices follow the same keep-or-fallback rule as devices, with their own
            // telemetry type and warning message.
            var mutableStorageDevices = _populateStorageDevicesResult.Data as List<MutableDevice>;
            if (mutableStorageDevices != null)
            {
                List<Device> storageDevices = new List<Device>();
                foreach (var mutableDevice in mutableStorageDevices)
                {
                    storageDevices.Add(new Device(mutableDevice));
                }
                _sessionController.SetStorageDevices(new ReadOnlyCollection<Device>(storageDevices));
            }
            else if (_sessionController.GetStorageDevices() != null)
            {
                Global.Telemetry.RecordException(new StaleStorageDeviceDataFallback(), this.GetType(), false);
                _logging.TraceWarning("Fell back to stale storage device data", this.GetType());
                _sessionController.AddOrReplaceSessionWarningMessage(MessageCategories.Device, MessageIds.StaleStorageDeviceData, Resources.SessionMessages.TitleStaleDeviceData, Resources.SessionMessages.DescriptionStaleDeviceData);
            }

            // The inventory result's Data is the whole controller, and only its SystemInventory is
            // stored.
            var systemInventoryController = _populateSystemInventoryResult.Data as SystemInventoryController;
            if (systemInventoryController != null)
            {
                _sessionController.SetSystemInventory(systemInventoryController.SystemInventory);
            }
            else if (_sessionController.GetSystemInventory() != null)
            {
                Global.Telemetry.RecordException(new StaleSystemInventoryDataFallback(), this.GetType(), false);
                _logging.TraceWarning("Fell back to stale system data", this.GetType());
                _sessionController.AddOrReplaceSessionWarningMessage(MessageCategories.Device, MessageIds.StaleSystemData, Resources.SessionMessages.TitleStaleSystemData, Resources.SessionMessages.DescriptionStaleSystemData);
            }
        }

        /// <summary>
        /// Runs after SetComputerData, so it reads this scan's inventory or the stale fallback.
        /// </summary>
        private async Task SetOemSupportDetails(bool isIntelSystem)
        {
            SystemInventory systemInventory = _sessionController.GetSystemInventory();

            // OEM contact details are looked up only for non-Intel systems. Intel systems and
            // systems without an inventory always have them cleared.
            if (!isIntelSystem && systemInventory != null)
            {
                string systemManufacturer = SystemInventoryController.GetSystemManufacturer(systemInventory);
                string motherboardManufacturer = SystemInventoryController.GetMotherboardManufacturer(systemInventory);
                var oemSupportController = new OemSupportContactInfoController(_configurationDataSource, _logging);

                // The lookup uses both the system and the motherboard manufacturer names read from
                // the inventory.
                var oem = await oemSupportController.GetOemContactInfo(systemManufacturer, motherboardManufacturer, _fromIntegrationBridge);
                if (oem != null)
                {
                    _sessionController.SetManufacturer(oem.Name);
                    _sessionController.SetManufacturerSupportUri(oem.SupportUri);
                    _sessionController.SetManufacturerSoftwareUri(oem.SoftwareUri);
                }
                else
                {
                    // Boards made by Intel are not reported as an unknown OEM when no contact is
                    // found.
                    if (IsIntelSystemMotherboard(systemManufacturer, motherboardManufacturer) == false)
                    {
                        _logging.TraceWarning($"No OEM support contact found for {systemManufacturer}/{motherboardManufacturer}", GetType());
                        Global.Telemetry.RecordException(new UnknownOem($"{systemManufacturer}/{motherboardManufacturer}"), GetType(), _fromIntegrationBridge, nameof(SetOemSupportDetails));
                    }

                    _sessionController.SetManufacturer(null);
                    _sessionController.SetManufacturerSupportUri(null);
                    _sessionController.SetManufacturerSoftwareUri(null);
                }
            }
            else
            {
                _sessionController.SetManufacturer(null);
                _sessionController.SetManufacturerSupportUri(null);
                _sessionController.SetManufacturerSoftwareUri(null);
            }
        }

        /// <summary>
        /// True when either name begins with "Intel " or "Intel® ", in any case. The trailing space
        /// in those literals means a bare "Intel" does not match.
        /// </summary>
        private static bool IsIntelSystemMotherboard(string systemManufacturer, string motherboardManufacturer)
        {
            return (systemManufacturer.StartsWith("Intel ", StringComparison.OrdinalIgnoreCase) || systemManufacturer.StartsWith("Intel® ", StringComparison.OrdinalIgnoreCase) ||
                motherboardManufacturer.StartsWith("Intel ", StringComparison.OrdinalIgnoreCase)) || motherboardManufacturer.StartsWith("Intel® ", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This returns null when no manufacturer is known. Rule callbacks receive that null.
        /// </summary>
        private OemSupportContactInfo CreateOemSupportContactInfo() => _sessionController.GetManufacturer() != null ?
            new OemSupportContactInfo() { Name = _sessionController.GetManufacturer(), SupportUri = _sessionController.GetManufacturerSupportUri(), SoftwareUri = _sessionController.GetManufacturerSoftwareUri() } :
            null;

        /// <summary>
        /// Builds one telemetry snapshot from devices, applications and the inventory's computer
        /// node, then records it. Device ids are hashed for the key and split into parts with
        /// DeviceController helpers, and parent and child ids are normalized.
        /// </summary>
        private void RecordScanSnapshot(List<Device> allDevices, IReadOnlyCollection<Application> applications, SystemInventory systemInventory, bool isIntelSystem, UserLanguage userLanguage, bool isGraphicsDch)
        {
            var devicesAndDrivers = new Intel.DSA.CommonCore.Models.Telemetry.TelemetrySnapshot();

            SystemInventoryNode computerNode = systemInventory?.RootNode.Children.Find(n => n.Category == ComponentCategory.Computer);
            SystemInventoryNode computerSystemModelNode = computerNode?.Children.FirstOrDefault();

            devicesAndDrivers.IsIntelSystem = isIntelSystem;
            devicesAndDrivers.Locale = userLanguage.ToString();

            if (computerSystemModelNode != null)
            {
                devicesAndDrivers.SystemManufacturer = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerSystemManufacturer)?.Value;
                devicesAndDrivers.SystemModel = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerSystemModel)?.Value;
                devicesAndDrivers.MotherboardManufacturer = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBaseBoardManufacturer)?.Value;
                devicesAndDrivers.MotherboardModel = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBaseBoardProduct)?.Value;
                devicesAndDrivers.MotherboardVersion = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBaseBoardVersion)?.Value;

                // BIOS fields are filled only on the isIntelSystem path. Both BIOS version fields
                // get the same inventory value.
                if (devicesAndDrivers.IsIntelSystem)
                {
                    devicesAndDrivers.BIOSVersionRaw = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerIntelBiosVersion)?.Value;
                    devicesAndDrivers.BIOSVersionDisplay = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerIntelBiosVersion)?.Value;
                    devicesAndDrivers.BIOSDate = computerSystemModelNode.Children.Find(n => n.ResourceKey == ResourceKeys.ComputerBiosReleaseDate)?.Value;
                }
            }

            if (isIntelSystem)
            {
                // On this path the motherboard model doubles as the system id. It is null when the
                // computer node was missing.
                devicesAndDrivers.IntelSystemId = devicesAndDrivers.MotherboardModel;
            }

            foreach (var device in allDevices)
            {
                // Failures are swallowed per device, per driver and per application, so one bad
                // entry does not stop the snapshot.
                try
                {
                    // The device key is a telemetry hash of the DeviceId. The split id parts are
                    // sent as separate fields.
                    var deviceDetails = new Intel.DSA.CommonCore.Models.Telemetry.TelemetryDeviceDetails
                    {
                        Key = SecurityController.CalculateTelemetryHash(device.DeviceId),
                        DeviceIdNamespace = DeviceController.GetDeviceNamespace(device.DeviceId),
                        DeviceIdPart1 = DeviceController.GetDeviceIdPart1(device.DeviceId),
                        DeviceIdPart2 = DeviceController.GetDeviceIdPart2(device.DeviceId),
                        DeviceIdPart3 = DeviceController.GetDeviceIdPart3(device.DeviceId),
                        DeviceIdPart4 = DeviceController.GetDeviceIdPart4(device.DeviceId),
                        Name = device.Name,
                        Description = device.Description,
                        ParentDeviceId = DeviceController.NormalizeDeviceId(device.ParentDeviceId),
                        Manufacturer = device.Manufacturer,
                        ClassGUID = device.ClassGuid == null ? null : new Guid(device.ClassGuid).ToString("B"),
                        DeviceType = device.Type,
                        DeviceStatus = device.IsPresent ? (uint)1 : (uint)0
                    };

                    foreach(var hardwareID in device.HardwareIds)
                    {
                        deviceDetails.AddHardwareId(hardwareID);
                    }

                    foreach (var compatibleID in device.CompatibleIds)
                    {
                        deviceDetails.AddCompatibleId(compatibleID);
                    }

                    foreach(var childDeviceID in device.ChildrenDeviceIds)
                    {
                        deviceDetails.AddChildDeviceId(DeviceController.NormalizeDeviceId(childDeviceID));
                    }

                    // The map is created per device, so the same driver on two devices is reported
                    // under both.
                    var drivers = new Dictionary<string, Intel.DSA.CommonCore.Models.Telemetry.TelemetryDriverDetails>();
                    foreach (var driver in device.Drivers)
                    {
                        try
                        {
                            var driverDetails = new Intel.DSA.CommonCore.Models.Telemetry.TelemetryDriverDetails
                            {
                                Key = SecurityController.CalculateTelemetryHash(Intel.DSA.CommonCore.Rules.Controllers.Computer.DriverController.DriverUniqueId(driver)),
                                Description = driver.Description,
                                Manufacturer = driver.Manufacturer,
                                Version = driver.Version.ToString(),
                                ReleaseDate = Intel.DSA.CommonCore.Helpers.Common.GetInvariantDateString(driver.ReleaseDate),
                                DriverStatus = driver.IsInstalled ? (uint)1 : (uint)0
                            };
                            // The drivers dictionary only records keys to drop duplicate hashed
                            // driver ids within one device. Its values are never used.
                            if (drivers.ContainsKey(driverDetails.Key))
                            {
                                _logging.TraceInformation($"Duplicate driver key: {Intel.DSA.CommonCore.Rules.Controllers.Computer.DriverController.DriverUniqueId(driver)}", GetType(), nameof(RecordScanSnapshot));
                                continue;
                            }
                            drivers.Add(driverDetails.Key, null);
                            // Both the OEM-customized and DCH properties are attached only when
                            // OEM detection produced a value.
                            if (driver.IsOemCustomizedNoDetect != null)
                            {
                                var oemProperty = new Intel.DSA.CommonCore.Models.Telemetry.TelemetryProperty
                                {
                                    Name = "4ID",
                                    Value = driver.IsOemCustomizedNoDetect.Value.ToString()
                                };
                                driverDetails.Properties.Add(oemProperty);

                                var dchProperty = new Intel.DSA.CommonCore.Models.Telemetry.TelemetryProperty
                                {
                                    Name = "DCH",
                                    Value = isGraphicsDch.ToString()
                                };
                                driverDetails.Properties.Add(dchProperty);
                            }

                            deviceDetails.Drivers.Add(driverDetails);
                        }
                        catch
                        {
                        }
                    }

                    devicesAndDrivers.Devices.Add(deviceDetails);
                }
                catch
                {
                }
            }

            // These are the applications StoreResults stored, that is, detected programs plus
            // custom-detection telemetry applications.
            if (applications != null)
            {
                foreach (var application in applications)
                {
                    try
                    {
                        var applicationDetails = new Intel.DSA.CommonCore.Models.Telemetry.TelemetryApplicationDetails
                        {
                            Description = application.Description,
                            GUID = application.Guid == Guid.Empty ? null : application.Guid.ToString("B"),
                            InstallDate = application.InstallDate,
                            Version = application.Version
                        };
                        devicesAndDrivers.Applications.Add(applicationDetails);
                    }
                    catch
                    {
                    }
                }
            }

            Global.Telemetry.RecordSnapshot(devicesAndDrivers, true);
        }

        private async Task RefreshInstallHistory()
        {
            // If the links fail to load, an empty map is used and the history is still refreshed.
            Dictionary<string, string> errorCodeLinks = new Dictionary<string, string>();
            try
            {
                errorCodeLinks = await _configurationDataSource.GetInstallHistoryErrorCodeLinks();
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), nameof(RefreshInstallHistory));
            }

            try
            {
                _installHistory.SetErrorCodeLinks(errorCodeLinks);
                // The links are set first, then every entry is refreshed.
                _installHistory.RefreshAllEntries();
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), nameof(RefreshInstallHistory));
                Global.Telemetry.RecordException(e, GetType());
            }
        }
        /// <summary>
        /// The getters are private, so these properties can be assigned from outside but only read
        /// here. The public constructor sets the first three, and ArcDetect is set by Initialize.
        /// </summary>
        public ISystemInformation SystemInformation { private get; set; }
        public IDevices Devices { private get; set; }
        public IVersionDetection VersionDetection { private get; set; }
        public IArcDetect ArcDetect { get; set; }

        /// <summary>
        /// Keeps the result of each task that ran to completion and gives every faulted, cancelled
        /// or unfinished task a failed result. This way none of the three fields is null after
        /// GetComputerData.
        /// </summary>
        private void FailPopulateDataControllerIfUncompleted(Task<PopulateSessionSubtaskResult> populateDevicesTask, Task<PopulateSessionSubtaskResult> populateStorageDevicesTask, Task<PopulateSessionSubtaskResult> populateSystemInventoryTask)
        {
            if (populateDevicesTask.Status == TaskStatus.RanToCompletion)
            {
                _populateDevicesResult = populateDevicesTask.Result;
            }
            else
            {
                _logging.TraceError("PopulateDevices did not complete", GetType(), nameof(GetComputerData));
                _populateDevicesResult = new PopulateSessionSubtaskResult() { Success = false };
            }

            if (populateStorageDevicesTask.Status == TaskStatus.RanToCompletion)
            {
                _populateStorageDevicesResult = populateStorageDevicesTask.Result;
            }
            else
            {
                _logging.TraceError("PopulateStorageDevices did not complete", GetType(), nameof(GetComputerData));
                _populateStorageDevicesResult = new PopulateSessionSubtaskResult() { Success = false };
            }

            if (populateSystemInventoryTask.Status == TaskStatus.RanToCompletion)
            {
                _populateSystemInventoryResult = populateSystemInventoryTask.Result;
            }
            else
            {
                _logging.TraceError("PopulateSystemInventory did not complete", GetType(), nameof(GetComputerData));
                _populateSystemInventoryResult = new PopulateSessionSubtaskResult() { Success = false };
            }
        }

        /// <summary>
        /// Carries data from CalculateResults to StoreResults. The constructor creates Updates and
        /// Components, and every list inside them starts null.
        /// </summary>
        internal class Results
        {
            public Updates Updates { get; set; }
            public Components Components { get; set; }
            public List<Message> Messages { get; set; }
            public List<Notification> Notifications { get; set; }
            public bool AnyApplicableSoftware { get; set; }
            public List<Application> TelemetryApplications { get; set; }

            public Results()
            {
                Updates = new Updates();
                Components = new Components();
            }
        }

        /// <summary>
        /// Each source is null when it was not computed and a list when it was, even an empty one.
        /// AnyUpdatesPopulated depends on that difference.
        /// </summary>
        internal class Updates
        {
            public List<UpdateInstall> DriverUpdates { get; set; }
            public List<UpdateInstall> ProgramUpdates { get; set; }
            public List<UpdateInstall> CustomDetectionUpdates { get; set; }
            public List<UpdateInstall> RegistryUpdates { get; set; }
            public UpdateInstall BiosUpdate { get; set; }
        }

        /// <summary>
        /// DeviceComponents and ComputerComponent stay null when no inventory controller could be
        /// built.
        /// </summary>
        internal class Components
        {
            public List<DeviceComponent> DeviceComponents { get; set; }
            public List<SystemComponent> ProgramComponents { get; set; }
            public List<SystemComponent> CustomDetectionProgramComponents { get; set; }
            public SystemComponent ComputerComponent { get; set; }
        }

        /// <summary>
        /// Adds the installed version, found by program detection or the BIOS lookup, to the base
        /// configuration pair. A null version is allowed, and GetBiosUpdate treats it as an update.
        /// </summary>
        internal class ProgramProgramConfigurationPair : Intel.DSA.CommonCore.Rules.Models.ComponentConfigurationPair
        {
            internal string InstalledVersion { get; }

            internal ProgramProgramConfigurationPair(string installedVersion, SoftwareConfiguration programConfiguration, SoftwareConfigurationComponent matchedComponent) : base(programConfiguration, matchedComponent)
            {
                InstalledVersion = installedVersion;
            }
        }
    }
}
