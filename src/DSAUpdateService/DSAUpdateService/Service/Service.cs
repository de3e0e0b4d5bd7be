/*
 * Runs as a Windows service that hosts the Update contract over a CoreWCF named pipe. OnStart sets
 * the shared version, logging and telemetry globals before anything logs, then builds an ASP.NET
 * Core host listening on the update endpoint and starts it. OnStop shuts that host down and then
 * disposes the loggers. If the host fails to start, the error is logged and the service keeps
 * running without the endpoint.
 */
using CoreWCF;
using CoreWCF.Configuration;
using DSAUpdateCommunicationService;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Telemetry;
using Intel.DSA.CommonCore.Helpers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using System.ServiceProcess;

namespace DSAUpdateService.Service
{
    /// <summary>
    /// The update service: hosts <see cref="Update"/> on the named-pipe endpoint
    /// <see cref="Common.UPDATE_SERVICE_ENDPOINT"/>, through which the service hands it the
    /// self-update.
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class Service : ServiceBase
    {
        /// <summary>
        /// Null until Build succeeds in OnStart. The null-conditional calls in OnStop cover the
        /// case where it never did.
        /// </summary>
        private WebApplication _wcfHost;

        public static void Main()
        {
            Run(new Service());
        }

        public Service()
        {
            ServiceName = "DSAUpdateService";
        }

        /// <summary>
        /// Logs to UpdateService.log in the service's log directory, then opens the endpoint.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Common.DsaVersion = SelfVersion.DsaUpdateServiceVersion;
            Common.DsaVersionString = SelfVersion.DsaUpdateServiceVersionString;
            Global.Logging = new LoggingController(false);
            // Network logging is switched off in production builds.
            Global.NetworkLogging = Common.IsProdBuild() ? new NoLogging() : new LoggingController(false);
            Global.Telemetry = new TelemetryController(new DcaTelemetry(), Common.DsaVersionString);
            // Comes after the logging globals are set and before the first trace line is written.
            new Update().RestartLogging();
            Global.Logging.TraceInformation("Starting version " + SelfVersion.DsaUpdateServiceVersionString, GetType());

            try
            {
                var hostBuilder = WebApplication.CreateBuilder();
                hostBuilder.WebHost.UseNetNamedPipe(options =>
                {
                    options.Listen(new Uri(Common.UPDATE_SERVICE_ENDPOINT));
                });
                hostBuilder.Services.AddServiceModelServices();

                _wcfHost = hostBuilder.Build();
                _wcfHost.UseServiceModel(builder =>
                {
                    builder.AddService<Update>();
                    // The empty address puts the endpoint at the base URI passed to Listen above.
                    builder.AddServiceEndpoint<Update, IUpdate>(new NetNamedPipeBinding(), "");
                });

                _wcfHost.Start();
                Global.Logging.TraceInformation($"Listening on {Common.UPDATE_SERVICE_ENDPOINT}", GetType());
            }
            catch (Exception e)
            {
                Global.Logging.TraceError("Failed to start the WCF service", e, GetType());
            }
        }

        protected override void OnStop()
        {
            try
            {
                // Stop, then dispose, waiting on each synchronously because OnStop must finish
                // before it returns.
                _wcfHost?.StopAsync().GetAwaiter().GetResult();
                _wcfHost?.DisposeAsync().GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Global.Logging.TraceError("Failed to stop the WCF service", e, GetType());
            }

            Global.Logging.TraceInformation("Stopped", GetType());
            // The loggers are disposed last, so the stop error and the "Stopped" line above are
            // still written.
            Global.Logging.Dispose();
            Global.NetworkLogging.Dispose();
        }
    }
}
