using System.Diagnostics;
using System.ServiceModel;
using DSACommunicationService;
using DSACommunicationServiceProxy;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Telemetry;
using Intel.DSA.CommonCore.Helpers;
using SydeNexCommunicationServiceProxy;

namespace DSAServiceHelper
{
    /// <summary>
    /// The helper that DSAService starts in the logged-on user's session
    /// (ServiceHelperController): it does the one command its arguments give and exits with what
    /// the service reads of it.
    /// </summary>
    public static class Program
    {
        private const int FAILED = -1;

        /// <summary>
        /// Runs the command: "install &lt;id&gt;" starts the update's installer and exits with its
        /// process id; "openicip" starts the collector's consent dialog and exits with its process
        /// id; "openfolder &lt;path&gt;" opens the folder in the shell; "openfolderdialog",
        /// "stoptray", "updatetraylanguage" (exiting with the tray's answer, the user language) and
        /// "restarttraylogging" ask the tray. A command that fails, or one not known, exits with
        /// -1; when the tray does not answer the folder dialog, the service hears it.
        /// </summary>
        public static int Main(string[] args)
        {
            StartLoggingAndTelemetry();
            Global.Logging.TraceInformation("Command: " + string.Join(" ", args), typeof(Program));
            try
            {
                switch (args.Length > 0 ? args[0] : string.Empty)
                {
                    case Common.INSTALL_COMMAND when args.Length == 2 && int.TryParse(args[1], out int updateId):
                        return Install(updateId);
                    case Common.OPEN_ICIP_COMMAND:
                        return Process.Start(DcaHelper.DcaExecutablePath()).Id;
                    case Common.OPEN_FOLDER_COMMAND when args.Length == 2:
                        Process.Start(new ProcessStartInfo(args[1]) { UseShellExecute = true });
                        return 0;
                    case Common.OPEN_FOLDER_DIALOG_COMMAND:
                        return OpenFolderDialog();
                    case Common.STOP_TRAY_COMMAND:
                        Call<ITray>(Common.TRAY_SERVICE_ENDPOINT, tray => tray.Stop());
                        return 0;
                    case Common.UPDATE_TRAY_LANGUAGE_COMMAND:
                        int userLanguage = FAILED;
                        Call<ITray>(Common.TRAY_SERVICE_ENDPOINT, tray => userLanguage = tray.UpdateLanguage());
                        return userLanguage;
                    case Common.RESTART_TRAY_LOGGING_COMMAND:
                        Call<ITray>(Common.TRAY_SERVICE_ENDPOINT, tray => tray.RestartLogging());
                        return 0;
                    default:
                        Global.Logging.TraceError("Unknown command", typeof(Program));
                        return FAILED;
                }
            }
            catch (Exception e)
            {
                Global.Logging.TraceError(e, typeof(Program));
                return FAILED;
            }
        }

        /// <summary>
        /// Starts the update's installer with the install detail the service gives; the process
        /// id, or -1.
        /// </summary>
        private static int Install(int updateId)
        {
            Intel.DSA.CommonCore.WcfModels.InstallDetail installDetail = null;
            Call<IInstall>(Common.DSA_SERVICE_ENDPOINT, service => installDetail = service.GetInstallDetail(updateId));
            return new Intel.DSA.CommonCore.Controllers.Computer.Install(Global.Logging, Global.Telemetry).Start(updateId, installDetail);
        }

        /// <summary>
        /// Asks the tray to show the folder dialog; the tray reports the choice to the service.
        /// When the tray does not answer, the helper reports that instead.
        /// </summary>
        private static int OpenFolderDialog()
        {
            try
            {
                Call<ITray>(Common.TRAY_SERVICE_ENDPOINT, tray => tray.OpenFolderDialog());
                return 0;
            }
            catch (Exception e)
            {
                Global.Logging.TraceError("The tray did not open the folder dialog", e, typeof(Program));
                using (var service = new DsaClient(new NetNamedPipeBinding(), new EndpointAddress(Common.DSA_SERVICE_ENDPOINT)))
                {
                    service.OpenFolderDialogResult(SelectFolderResult.ErrorServiceHelper, null);
                }

                return FAILED;
            }
        }

        /// <summary>
        /// Makes the call over a channel to the endpoint at <paramref name="address"/>.
        /// </summary>
        private static void Call<TContract>(string address, Action<TContract> call)
        {
            var factory = new ChannelFactory<TContract>(new NetNamedPipeBinding(), new EndpointAddress(address));
            try
            {
                call(factory.CreateChannel());
            }
            finally
            {
                factory.Abort();
            }
        }

        /// <summary>
        /// Logs to the program's log (DSAServiceHelper.log) in the DSA directory's log folder that
        /// users may write, or nowhere where it can't be opened.
        /// </summary>
        private static void StartLoggingAndTelemetry()
        {
            Global.Logging = new LoggingController(false);
            try
            {
                Global.Logging.Initialize(new SettingsReadController().GetDsaLocalLogDirectory(), null, false, true);
            }
            catch
            {
                Global.Logging = new NoLogging();
            }

            Global.Telemetry = new TelemetryController(new DcaTelemetry(), typeof(Program).Assembly.GetName().Version.ToString());
        }
    }
}
