/*
 * Runs a Windows service whose OnStart only queues a background task, so the start request returns
 * before any real work is done. That task fills shared globals on Global, Common and DsaApp in a
 * fixed order: version and installation ID, then loggers and telemetry, then the data directories,
 * then the log files, and only after that the download controller and the listeners. If the
 * primary data directory can't be created or verified, an alternate directory is tried. If the
 * required .NET runtime is missing, only the tray is started. Otherwise the task brings up
 * named-pipe WCF endpoints, install history, the persistent session, WebSocket and REST listeners,
 * the notification shortcut, the tray and a delayed install cleanup. Two background jobs are
 * queued in a finally block whatever happens before them. OnStop tears everything down step by
 * step and swallows each step's failure.
 */
global using WcfHost = Microsoft.AspNetCore.Builder.WebApplication;

using CoreWCF;
using CoreWCF.Configuration;
using DSACommunicationService;
using DSAExternalService;
using DSAClientCore;
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.DsaWebClient;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Controllers.Session;
using DSARestService;
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Telemetry;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Interop;
using Intel.DSA.CommonCore.Models.Network;
using Intel.DSA.CommonCore.Models.Telemetry;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;

namespace Intel.DSA.Service
{
    using Common = Intel.DSA.CommonCore.Helpers.Common;

    /// <summary>
    /// Caches the executing assembly's version and its string form in static fields on first read.
    /// The string getter goes through DsaVersion, so reading either property first fills the
    /// version cache.
    /// </summary>
    public class SelfVersion
    {
        private static Version _dsaVersion;
        private static string _dsaVersionString;

        public static string DsaVersionString => _dsaVersionString ?? (_dsaVersionString = DsaVersion.ToString());

        public static Version DsaVersion => _dsaVersion ?? (_dsaVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
    }

    /// <summary>
    /// The fields below are assigned during the background start and read by OnStop. OnStop uses
    /// null checks because startup may fail before they are set.
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class Service : ServiceBase
    {
        /// <summary>
        /// Assigned only when hostBuilder.Build returns in StartWcfServices, and stays null if an
        /// earlier step throws.
        /// </summary>
        private WcfHost _wcfHost;
        private RestHttpListener _restListener;
        /// <summary>
        /// Registry value holding the generation time of the newest installer event already sent to
        /// telemetry.
        /// </summary>
        private const string INSTALL_EVENT_REGISTRY_NAME = "installEvent";
        /// <summary>
        /// Wait between StartTray retries while there is no user session or no completed first
        /// scan.
        /// </summary>
        private const int TRAY_START_DELAY_MS = 500;
        /// <summary>
        /// Both delays are in milliseconds: 600 * 1000 = 600000 ms, measured from when the start
        /// task queues them.
        /// </summary>
        private const int INSTALL_CLEANUP_DELAY_MS = 600 * 1000;      // 10 minutes
        private const int INSTALL_EVENT_READER_DELAY_MS = 600 * 1000; // 10 minutes

        /// <summary>
        /// The handler is attached before Run so exceptions escaping any thread for the rest of the
        /// process life get logged. Run blocks until the service stops.
        /// </summary>
        public static void Main()
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
                Run(new Service());
            }
            catch
            {
                // Let service crash
            }
        }

        /// <summary>
        /// Queues OnStartTask and returns at once, so the service control manager sees a started
        /// service while directories, logging and listeners are still being set up. Failures inside
        /// the task are logged, not reported as a failed start.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                Task.Run(OnStartTask);
            }
            catch
            {
                // Let service crash
            }
        }

        /// <summary>
        /// The try blocks form layers. Inner catches keep one failed step from skipping the rest of
        /// its phase, the outer catches only log, and the finally queues the installer-event reader
        /// and the log copy in every case.
        /// </summary>
        private void OnStartTask()
        {
            // Note: Downloader needs access to DSA directory
            try
            {
                try
                {
                    // Reads go through settingsRead, and every change, such as the fallback flags,
                    // goes through settings.
                    ISettingsRead settingsRead = new SettingsReadController();

                    DSAClientCore.Interfaces.ISettings settings = new DSAClientCore.Controllers.Computer.SettingsController();

                    // Global variable setup
                    bool areDsaDirectoriesUsable = false;
                    // The version globals are set first because the telemetry controller and the
                    // download user agent below read Common.DsaVersionString.
                    try
                    {
                        Common.DsaVersion = SelfVersion.DsaVersion;
                        Common.DsaVersionString = SelfVersion.DsaVersionString;

                        // The logger is created before any directory is verified. Initialize with
                        // a log directory happens only later, so failures in this phase are
                        // written with WriteErrorToEventLog.
                        Global.Logging = new LoggingController(true);
                        bool useFallbackDirectory = false;

                        // Handle installation ID
                        try
                        {
                            // Uses NoLogging because file logging isn't initialized yet. If this
                            // fails, Common.InstallationId keeps its previous value and startup
                            // continues.
                            var installationTelemetry = new InstallationTelemetryController(new NoLogging());
                            Common.InstallationId = installationTelemetry.GetOrGenerateInstallationId();
                        }
                        catch (Exception e)
                        {
                            CrossSolutionCommon.SafeLogError("Failed to acquire installation ID", e, GetType());
                        }

                        Global.Telemetry = new TelemetryController(new DcaTelemetry(), Common.DsaVersionString);
                        if (!Common.IsProdBuild())
                        {
                            // Don't delete network log in case you need to troubleshoot startup failure
                            Global.NetworkLogging = new LoggingController(true);
                        }
                        else
                        {
                            // In production the network logger stays a no-op; the later Initialize
                            // call for it is skipped in production too.
                            Global.NetworkLogging = new NoLogging();
                        }

                        // Tries to created the non-fallback directory
                        // If unsuccessful, tries the fallback directory
                        useFallbackDirectory = false;
                        // Cleared first so a fallback flag left from an earlier run doesn't
                        // persist when the primary directory works. It becomes true only after the
                        // fallback succeeds.
                        settings.SetDsaDirectoryFallback(false);
                        var safetyController = new FileSystemSafetyController(new FileSystemController());

                        try
                        {
                            // A false result and an exception both set useFallbackDirectory, so
                            // the fallback block below handles them the same way.
                            if (safetyController.CreateOrVerifyDsaDirectoriesAndFiles(settingsRead, false))
                            {
                                // Return false if Program Data ownership issue or file deletion issue
                                // that cannot be fixed
                                settings.SetDsaDirectoryFallback(false);
                                areDsaDirectoriesUsable = true;
                            }
                            else
                            {
                                // Return false on exception
                                useFallbackDirectory = true;
                                Global.Logging.WriteErrorToEventLog("Create DSA directory failed", GetType());
                            }
                        }
                        catch (Exception exc)
                        {
                            useFallbackDirectory = true;
                            Global.Logging.WriteErrorToEventLog("Create DSA directory failed: " + exc, GetType());
                        }

                        // Reached only when the primary failed. If the fallback also fails,
                        // areDsaDirectoriesUsable stays false and both loggers become NoLogging
                        // further down.
                        if (useFallbackDirectory)
                        {
                            try
                            {
                                // Return false if Program Data ownership issue or file deletion issue
                                // that cannot be fixed
                                if (safetyController.CreateOrVerifyFallbackDsaDirectoriesAndFiles())
                                {
                                    settings.SetDsaDirectoryFallback(true);
                                    areDsaDirectoriesUsable = true;
                                }
                                else
                                {
                                    Global.Logging.WriteErrorToEventLog("Create Fallback DSA directory failed", GetType());
                                }
                            }
                            catch (Exception exc)
                            {
                                Global.Logging.WriteErrorToEventLog("Create Fallback DSA directory failed: " + exc, GetType());
                            }
                        }

                        // The downloads directory is checked on its own. The flag is reset, then
                        // set when a custom directory is configured but can't be created or
                        // verified, or when checking throws. With the default location, the &&
                        // short-circuits and no check runs.
                        try
                        {
                            settings.SetDownloadsDirectoryFallback(false);
                            if (settingsRead.IsCustomDownloadsDirectory() &&
                                !safetyController.CreateOrVerifyDsaDownloadsDirectory(settingsRead.GetDownloadsDirectoryBase()))
                            {
                                settings.SetDownloadsDirectoryFallback(true);
                            }
                        }
                        catch (Exception e)
                        {
                            CrossSolutionCommon.SafeLogError("Create custom downloads directory failed: " + e, GetType());
                            settings.SetDownloadsDirectoryFallback(true);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Catches anything else escaping this setup phase. areDsaDirectoriesUsable
                        // keeps the value it had reached, so logging may still be initialized
                        // below.
                        CrossSolutionCommon.SafeLogError("OnStart Exception: " + exc, GetType());
                    }

                    if (areDsaDirectoriesUsable)
                    {
                        // One directory serves both the main log and the network log.
                        string logDir = settingsRead.GetDsaServiceLogDirectory();
                        try
                        {
                            Global.Logging.WriteInfoToEventLog("Initializing logging", GetType());
                            // A null file name leaves the main log file name to the logger. On
                            // failure the logger is replaced with NoLogging so later Trace calls
                            // still have a target.
                            Global.Logging.Initialize(logDir, null, false, true);
                        }
                        catch (Exception exc)
                        {
                            Global.Logging.WriteErrorToEventLog("No logging will be done due to initialization failure: " + exc, GetType());
                            Global.Logging = new NoLogging();
                        }
                        if (!Common.IsProdBuild())
                        {
                            try
                            {
                                Global.Logging.WriteInfoToEventLog("Initializing network logging", GetType());
                                // The network log is written to Network.log beside the main log.
                                Global.NetworkLogging.Initialize(logDir, "Network.log", true, true);
                            }
                            catch (Exception exc)
                            {
                                CrossSolutionCommon.SafeLogError("OnStart Exception initializing network logging", exc, GetType());
                                Global.NetworkLogging = new NoLogging();
                            }
                        }
                    }
                    else
                    {
                        // Without a usable directory both loggers become no-ops, and every later
                        // Trace call is discarded instead of touching the file system.
                        Global.Logging = new NoLogging();
                        Global.NetworkLogging = new NoLogging();
                        CrossSolutionCommon.SafeLogError("No logging will be done due to invalid DSA directory", GetType());
                    }

                    // Everything below is in one try. An exception at any step, including
                    // InitializeInstallHistory or StartRestService throwing, skips the remaining
                    // start steps and is only logged.
                    try
                    {
                        Global.Logging.TraceInformation("Starting version " + SelfVersion.DsaVersionString, GetType());
                        Global.Logging.TraceInformation("Installation ID: " + Common.InstallationId, GetType());
                        try
                        {
                            // A failure to read this version is ignored, so it can't stop startup.
                            Global.Logging.TraceInformation("MSVC++ Version: " + Common.GetMsvcVersion(), GetType());
                        }
                        catch
                        {
                            // No-op
                        }

                        // Created whether or not the runtime check passes, using the shared
                        // download cache. The user agent reports the running version as both
                        // program and installed version, plus an installation ID that keeps its
                        // earlier value if the lookup above failed.
                        DsaApp.Download = new DownloadController(DsaApp.DownloadCache)
                        {
                            DsaUserAgent = new UserAgent()
                            {
                                ProgramName = TelemetryProgramName.Dsa.ToString(),
                                ProgramVersion = Common.DsaVersionString,
                                InstalledDsaVersion = Common.DsaVersionString,
                                InstallationId = Common.InstallationId,
                            }
                        };

                        try
                        {
                            // An invalid stored language is reset before LogSettings runs, so the
                            // logged settings show the corrected value.
                            if (!settingsRead.IsLanguageSettingValid())
                            {
                                Global.Logging.TraceInformation("Language setting is invalid, value will be reset to SystemDefault", GetType());
                                settings.SetLanguageSetting(LanguageSetting.SystemDefault);
                            }
                        }
                        catch (Exception exc)
                        {
                            Global.Logging.TraceError("Error checking language setting validity", exc, GetType());
                        }

                        settingsRead.LogSettings(Global.Logging);

                        // When the runtime is missing, only the tray is started. WCF, the session,
                        // WebSocket and REST are never created, so OnStop finds those fields null.
                        if (!Common.IsDotNet8Installed())
                        {
                            CrossSolutionCommon.SafeLogWarning("Required .NET Core version is not installed.", GetType());
                            Global.Telemetry?.RecordException(new OnStartDotNetFrameworkNotInstalledException(), GetType());

                            // Start tray, so it can display a notification about the incompatible .NET version
                            StartTrayTask();
                        }
                        else
                        {
                            // Rest number of available updates, will be calculated during the first scan
                            settings.SetNumberUpdatesAvailable(-1);

                            // StartWcfServices, StartWebSocketService and
                            // ConfigureTrayShortcutForNotifications log their own failures.
                            // StartPersistentSession, StartTrayTask and InitializeInstallCleanup
                            // only queue background tasks.
                            StartWcfServices();

                            InitializeInstallHistory();
                            StartPersistentSession(settings, SelfVersion.DsaVersion, Global.Localization, Global.Logging);

                            StartWebSocketService();
                            StartRestService();

                            ConfigureTrayShortcutForNotifications();
                            StartTrayTask();

                            InitializeInstallCleanup();

                            CrossSolutionCommon.SafeLogInfo("Service started", GetType());
                        }
                    }
                    catch (Exception exc)
                    {
                        CrossSolutionCommon.SafeLogError("OnStart Exception", exc, GetType());
                    }
                }
                catch (Exception e)
                {
                    CrossSolutionCommon.SafeLogError("Fatal OnStart Exception", e, GetType());
                }
            }
            finally
            {
                // Runs even after a fatal startup error, so installer telemetry and log copying
                // don't depend on the rest of startup.
                StartWriteInstallTelemetryFromEventLogTask();
                StartCopyUpdateInstallerLogsTask();
            }
        }

        private void StartWriteInstallTelemetryFromEventLogTask()
        {
            // The delay runs on a pool thread, so it doesn't hold up the start. Exceptions are
            // caught inside the called method.
            Task.Run(async () =>
            {
                await Task.Delay(INSTALL_EVENT_READER_DELAY_MS);
                WriteInstallTelemeryFromEventLog();
            });
        }

        private void StartCopyUpdateInstallerLogsTask()
        {
            // The task isn't awaited, so an exception from the copy isn't observed here.
            Task.Run(Common.CopySystemInstallerLogs);
        }

        /// <summary>
        /// Sends only DSAInstaller entries from the Application event log that are newer than a
        /// timestamp stored in the registry. It then stores the newest sent time so the next run
        /// skips those entries.
        /// </summary>
        private void WriteInstallTelemeryFromEventLog()
        {
            try
            {
                var telemetry = new DcaTelemetry();

                // With no stored value, MinValue lets every matching entry through.
                var timestamp = DateTime.MinValue;
                var registryController = new RegistryController();
                var storedTimestamp = registryController.GetStringValue(RegistryHive.LocalMachine, @"Software\Intel\Driver and Support Assistant", INSTALL_EVENT_REGISTRY_NAME);
                if (!String.IsNullOrEmpty(storedTimestamp))
                {
                    // Parses with the current culture, the same culture latest.ToString() uses
                    // when the value is written back below.
                    timestamp = Convert.ToDateTime(storedTimestamp);
                }

                var eventLog = new EventLog("Application");
                // The comparison is strictly greater and sorts oldest first. For example, with a
                // stored 12:00:00 and entries at 12:00:00 and 12:05:00, only the 12:05:00 entry is
                // sent and latest ends at 12:05:00.
                var events = eventLog.Entries.Cast<EventLogEntry>()
                                    .Where(x => x.Source == "DSAInstaller" && x.TimeGenerated > timestamp)
                                    .OrderBy(x => x.TimeGenerated)
                                    .ToList();
                // If there are no new entries, latest keeps the stored timestamp and that same
                // value is written back.
                DateTime latest = timestamp;
                foreach (var entry in events)
                {
                    latest = entry.TimeGenerated;
                    // The entry's InstanceId is cast directly to the telemetry event ID enum.
                    telemetry.WriteEvent(entry.Message, (TelemetryEventIds)entry.InstanceId);
                    Global.Logging.TraceInformation($"Wrote event: {entry.InstanceId}, generated at {entry.TimeGenerated}", GetType());
                }

                // Written only after the loop. If WriteEvent throws partway through, the timestamp
                // isn't advanced and those entries are read again on the next run.
                registryController.SetStringValue(RegistryHive.LocalMachine, @"Software\Intel\Driver and Support Assistant", INSTALL_EVENT_REGISTRY_NAME, latest.ToString());
            }
            catch (Exception exc)
            {
                CrossSolutionCommon.SafeLogError(exc, GetType());
                // Recording is wrapped separately, so a failure while reporting the exception is
                // only logged.
                try
                {
                    Global.Telemetry.RecordException(exc, GetType());
                }
                catch (Exception exc2)
                {
                    CrossSolutionCommon.SafeLogError(exc2, GetType());
                }
            }
        }

        /// <summary>
        /// Hosts two CoreWCF services inside an ASP.NET Core host that listens only on named pipes:
        /// Kestrel on one pipe name and the CoreWCF NetNamedPipe transport on the net.pipe base
        /// address. Any failure is logged and startup continues without WCF.
        /// </summary>
        private void StartWcfServices()
        {
            try
            {
                var hostBuilder = WebApplication.CreateBuilder();

                // Configure Kestrel server to listen on Windows named pipe
                hostBuilder.WebHost
                    .ConfigureKestrel(options =>
                    {
                        options.ListenNamedPipe(@"/localhost/dsaservice");
                    })
                    .UseNetNamedPipe(options =>
                    {
                        options.Listen(new Uri("net.pipe://localhost/dsa"));
                    });

                // Add CoreWCF services
                hostBuilder.Services.AddServiceModelServices();

                // Build must come before UseServiceModel, because the endpoints are configured on
                // the built application through the extension in CoreWCF.Configuration.
                _wcfHost = hostBuilder.Build();

                // Configure WCF endpoints
                _wcfHost.UseServiceModel(builder =>
                {
                    builder.AddService<Dsa>();
                    // Endpoint addresses are relative paths, each paired with its contract
                    // interface, and resolve against the NetNamedPipe listen address.
                    builder.AddServiceEndpoint<Dsa, IDsa>(new NetNamedPipeBinding(), "/dsa");

                    builder.AddService<External>();
                    builder.AddServiceEndpoint<External, IExternal>(new NetNamedPipeBinding(), "/external");
                });

                // If Start throws, _wcfHost is already assigned, so OnStop still stops and
                // disposes it.
                _wcfHost.Start();
                Global.Logging.TraceInformation("WCF services started", GetType());
            }
            catch (Exception e)
            {
                Global.Logging.TraceError("Failed to start WCF services", e, GetType());
            }
        }

        private void StartWebSocketService()
        {
            // Older Windows versions get a separate listener implementation; both are stored on
            // DsaApp so OnStop can stop whichever one was created.
            if (CommonConstants.IsWin7OrOlder)
            {
                DsaApp.WebSocketHttpListener = new Win7WebSocketHttpListener();
            }
            else
            {
                DsaApp.WebSocketHttpListener = new WebSocketHttpListener();
            }

            // A failed start is only logged and startup goes on, unlike the REST listener.
            if (!DsaApp.WebSocketHttpListener.StartListening())
            {
                Global.Logging.TraceError("Failed to start WebSocket service", GetType());
            }
            else
            {
                Global.Logging.TraceInformation("WebSocket service started", GetType());
            }
        }

        private void StartRestService()
        {
            _restListener = new RestHttpListener();
            if (!_restListener.StartListening())
            {
                // Caught by the try in OnStartTask, which then skips the tray shortcut, the tray
                // start and the install cleanup.
                throw new Exception("Failed to start REST service");
            }
            Global.Logging.TraceInformation("REST service started", GetType());
        }

        /// <summary>
        /// Pause and continue only log; the listeners and WCF host keep running.
        /// </summary>
        protected override void OnPause()
        {
            CrossSolutionCommon.SafeLogInfo("Service paused", GetType());
        }

        protected override void OnContinue()
        {
            CrossSolutionCommon.SafeLogInfo("Service continued", GetType());
        }

        /// <summary>
        /// Each teardown step has its own catch so one failure doesn't block the rest. The loggers
        /// are disposed last so StopTray can still write to them.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // Stop services
                try
                {
                    DsaApp.WebSocketHttpListener?.StopListening();
                }
                catch
                {
                    // Do nothing
                }

                try
                {
                    _restListener?.StopListening();
                }
                catch
                {
                    // Do nothing
                }

                // Stop tray
                StopTray();

                try
                {
                    // OnStop is synchronous, so the async stop and dispose are waited on before
                    // the stop finishes.
                    _wcfHost?.StopAsync().GetAwaiter().GetResult();
                    _wcfHost?.DisposeAsync().GetAwaiter().GetResult();
                }
                catch
                {
                    // Do nothing
                }

                // Stop persistent session
                try
                {
                    // GetInstance is called even when the session was never started, for example
                    // when the runtime check failed.
                    PersistentSession.GetInstance().OnStop();
                }
                catch
                {
                    // Decided not to throw exception here as this would prevent service from completing stop
                }

                Global.Logging?.Dispose();
                // The null-conditional calls tolerate loggers that were never assigned. Each
                // logger is cleared after disposal.
                Global.Logging = null;
                Global.NetworkLogging?.Dispose();
                Global.NetworkLogging = null;
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Runs in Main before Run, so the capability flags and the event source are in place
        /// before the service control manager calls OnStart.
        /// </summary>
        public Service()
        {
            InitializeComponent();
            InitializeEventLog();
        }

        /// <summary>
        /// ServiceName is also used as the event log source name in InitializeEventLog.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanHandleSessionChangeEvent = true;
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "DSAService";
        }

        private void InitializeEventLog()
        {
            try
            {
                using (new EventLog())
                {
                    // Creating an event source needs administrative rights. On any failure
                    // Global.EventLogSource stays unset and the service still starts.
                    if (!EventLog.SourceExists(ServiceName))
                    {
                        // A null log name places the source in the Application log.
                        EventLog.CreateEventSource(ServiceName, null);
                    }
                }
                Global.EventLogSource = ServiceName;
            }
            catch
            {
                // If this fails, just log to file instead of event log. Don't throw exception as it would prevent service from starting.
            }
        }

        private void StartPersistentSession(DSAClientCore.Interfaces.ISettings settings, Version currentDsaVersion, ILocalization localization, ILogging logging)
        {
            // Not awaited. PersistentSession.OnStart runs in the background and its failures are
            // logged through Global.Logging, not rethrown.
            Task.Run(async () =>
            {
                try
                {
                    await PersistentSession.GetInstance().OnStart(settings, currentDsaVersion, localization, logging);
                }
                catch (Exception ex)
                {
                    Global.Logging.TraceError("PersistentSession.OnStart failed", ex, GetType());
                }
            });
        }

        private void StartTrayTask()
        {
            Task.Run(StartTray);
        }

        /// <summary>
        /// Polls until there is an active user session and the persistent session reports a
        /// finished first scan. Each retry queues a new task that waits TRAY_START_DELAY_MS and
        /// calls StartTray again, so the stack doesn't grow and the retries have no upper limit.
        /// For example, a first scan finishing three seconds later means about six retries.
        /// </summary>
        private void StartTray()
        {
            if (!ProcessExtensions.ActiveUserSessionExists() || !PersistentSession.GetInstance().IsFirstScanCompleted())
            {
                Task.Run(async () =>
                {
                    await Task.Delay(TRAY_START_DELAY_MS);
                    StartTray();
                });
            }
            else
            {
                Global.Logging.TraceInformation("Found active user session to start tray in and there's been at least one scan completed", GetType());
                string trayPath = GetTrayPath();
                string trayArguments = null;
                try
                {
                    // When the session asks for the browser at startup, the tray gets the
                    // "openbrowser" argument; otherwise the arguments stay null.
                    if (PersistentSession.GetInstance().StartBrowserOnStartup())
                    {
                        trayArguments = "openbrowser";
                    }

                    // Launches the tray in the logged-in user's session, not in the service's own
                    // session.
                    ProcessExtensions.StartProcessAsLoggedInUser(trayPath, trayArguments);
                    Global.Logging.TraceInformation($"Started tray ({trayPath} {trayArguments})", GetType());
                }
                catch (Exception e)
                {
                    Global.Logging.TraceError($"Failed to start tray ({trayPath} {trayArguments})", e, GetType());
                }
            }
        }

        private static string GetTrayPath()
        {
            // Non-production builds look for the tray in the source tree's SydeNex\bin\x86\Debug
            // and fall back to the installed path if it is missing.
            if (!Common.IsProdBuild())
            {
                try
                {
                    // Find SydeNex in debug directory
                    // Assemblies ending with DSAService\bin
                    string assemblyFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    string assemblyDir = System.IO.Path.GetDirectoryName(new Uri(assemblyFile).LocalPath);
                    string toFind = System.IO.Path.Combine("applications.support.os-agnostic.dsa.dsa-client", "DSAService", "bin");
                    // Searches case-insensitively for the repository folder followed by
                    // DSAService\bin in the running assembly's directory.
                    int index = assemblyDir.IndexOf(toFind, StringComparison.OrdinalIgnoreCase);
                    if (index > -1)
                    {
                        // e.g. ...\applications.support.os-agnostic.dsa.dsa-client\
                        string baseDirectory = assemblyDir.Substring(0, index + "applications.support.os-agnostic.dsa.dsa-client".Length);

                        // e.g. ...\applications.support.os-agnostic.dsa.dsa-client\SydeNex\bin\x86\Debug
                        string debugPath = System.IO.Path.Combine(baseDirectory, "SydeNex", "bin", "x86", "Debug");

                        // e.g. ...\applications.support.os-agnostic.dsa.dsa-client\SydeNex\bin\x86\Debug\SydeNex.exe
                        string debugTrayPath = System.IO.Path.Combine(debugPath, "SydeNex.exe");
                        if (System.IO.File.Exists(debugTrayPath))
                        {
                            return debugTrayPath;
                        }
                        else
                        {
                            Global.Logging.TraceWarning(debugTrayPath + " not found", typeof(Service));
                        }
                    }
                    else
                    {
                        Global.Logging.TraceWarning(assemblyDir + " doesn't have " + toFind, typeof(Service));
                    }
                }
                catch (Exception e)
                {
                    Global.Logging.TraceError(e, typeof(Service));
                }
            }

            // Used by production builds, and by non-production builds when the debug tray isn't
            // found or the lookup throws.
            return System.IO.Path.Combine(CommonConstants.ProgramFilesDir, @"Intel\Driver and Support Assistant\x86", "SydeNex.exe");
        }

        /// <summary>
        /// Stops the tray through DsaApp.ServiceHelper. A failure is logged so OnStop can continue
        /// with the WCF host and the session.
        /// </summary>
        private void StopTray()
        {
            try
            {
                DsaApp.ServiceHelper.StopTray();
            }
            catch (Exception e)
            {
                Global.Logging.TraceError("Failed to stop tray", e, GetType());
            }
        }

        private void ConfigureTrayShortcutForNotifications()
        {
            // Runs only on Windows 10. It sets the toast activator CLSID on the all-users Start
            // Menu shortcut, which notifications use to activate the app. A missing shortcut or a
            // failed write is logged and doesn't stop startup.
            if (!CommonConstants.IsWin10)
            {
                return;
            }

            string allUsersDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string trayShortcutDestination = System.IO.Path.Combine(allUsersDir, @"Microsoft\Windows\Start Menu\Programs", "Intel Driver & Support Assistant.lnk");

            if (!System.IO.File.Exists(trayShortcutDestination))
            {
                Global.Logging.TraceError("Couldn't find " + trayShortcutDestination + ". NOTIFICATIONS ARE NOT CONFIGURED.", GetType());
                return;
            }

            PropSysController psController = PropSysController.GetInstance();
            bool success = psController.SetFilePropertyValue(trayShortcutDestination, "System.AppUserModel.ToastActivatorCLSID", new Guid("{233525E0-5434-46EF-B464-FD7E45E2E145}"));
            if (!success)
            {
                Global.Logging.TraceError("Setting System.AppUserModel.ToastActivatorCLSID failed. NOTIFICATIONS ARE NOT CONFIGURED.", GetType());
            }
        }

        private void InitializeInstallCleanup()
        {
            // The cleanup runs only after the delay. The log line below is written when it is
            // queued, not when it finishes.
            Task.Run(async () =>
            {
                await Task.Delay(INSTALL_CLEANUP_DELAY_MS);
                Uninstall uninstallController = new Uninstall();
                uninstallController.InstallCleanup();
            });
            Global.Logging.TraceInformation("Install cleanup initialized", GetType());
        }

        /// <summary>
        /// Uses Global.Logging, Global.Telemetry and Global.Localization as they stand at this
        /// point. An exception here reaches OnStartTask's try and skips every later start step.
        /// </summary>
        private static void InitializeInstallHistory()
        {
            DsaApp.InstallHistory = new InstallHistoryController(Global.Logging, Global.Telemetry, Global.Localization);
            DsaApp.InstallHistory.Initialize();
        }

        /// <summary>
        /// Only logs. IsTerminating reports whether the runtime will end the process after this
        /// handler returns.
        /// </summary>
        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            CrossSolutionCommon.SafeLogError($"Unhandled exception: IsTerminating {args.IsTerminating}", (Exception)args.ExceptionObject, typeof(Service));
        }
    }
}
