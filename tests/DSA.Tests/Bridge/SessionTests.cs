using System.ServiceProcess;
using DSABridge.Managed;
using DSARestService;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Telemetry;
using Intel.DSA.CommonCore.Interfaces;
using Xunit;
using Result = DSABridge.Managed.Models.Result;

namespace DSA.Tests.Bridge
{
    /// <summary>
    /// The integration bridge's Session against the service's REST listener, run here as the
    /// service DSAService through ServiceBase.Run (whose registration tells ServiceController the
    /// service's state; it lives beside the test's own registry file, DSA_REGISTRY, so the test
    /// runs in the registry collection). The service has no configuration data here, so its
    /// session has not started and the routes that need it answer 500.
    /// </summary>
    [Collection("Registry")]
    public class SessionTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("dsa-bridge-").FullName;
        private readonly ILogging _savedLogging = Global.Logging;
        private readonly ITelemetry _savedTelemetry = Global.Telemetry;

        public SessionTests()
        {
            string registryFile = Path.Combine(_root, "registry.json");
            File.WriteAllText(registryFile, "{}");
            Environment.SetEnvironmentVariable("DSA_REGISTRY", registryFile);
            Global.Logging = new NoLogging();
            Global.Telemetry = new TelemetryController(new DcaTelemetry(), "1.0.0.0");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DSA_REGISTRY", null);
            Global.Logging = _savedLogging;
            Global.Telemetry = _savedTelemetry;
            Directory.Delete(_root, true);
        }

        [Fact]
        public void SessionTalksToTheServiceOnlyWhileItRuns()
        {
            var madeBeforeTheService = new DSABridge.Managed.Session();
            Assert.Equal(Result.ServiceNotFound, madeBeforeTheService.StartDownloadingUpdate(101));

            var service = new RestService();
            var run = new Thread(() => ServiceBase.Run(service));
            run.Start();
            Assert.True(service.Started.Wait(TimeSpan.FromSeconds(10)));
            var serviceController = new ServiceController("DSAService");
            DSABridge.Managed.Session session;
            try
            {
                serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                session = new DSABridge.Managed.Session();

                // Found through ping; the service refuses the download, as it has no session.
                Assert.Equal(service.Listener.HttpPort, new RestClient().ServicePort);
                Assert.Equal(Result.Error, session.StartDownloadingUpdate(101));
                Assert.Equal(Result.Error, madeBeforeTheService.StartDownloadingUpdate(101));
            }
            finally
            {
                serviceController.Stop();
                Assert.True(run.Join(TimeSpan.FromSeconds(10)));
            }

            Assert.Equal(Result.ServiceNotRunning, session.StartDownloadingUpdate(101));
        }

        /// <summary>
        /// The service as far as the bridge sees it: its REST listener, while it runs.
        /// </summary>
        private class RestService : ServiceBase
        {
            public RestService()
            {
                ServiceName = "DSAService";
            }

            public RestHttpListener Listener { get; } = new RestHttpListener();

            public ManualResetEventSlim Started { get; } = new ManualResetEventSlim();

            protected override void OnStart(string[] args)
            {
                Listener.StartListening();
                Started.Set();
            }

            protected override void OnStop()
            {
                Listener.StopListening();
            }
        }
    }
}
