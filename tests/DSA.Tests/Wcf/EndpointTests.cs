using System.ServiceModel;
using CoreWCF.Configuration;
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Computer;
using DSACommunicationService;
using DSACommunicationServiceProxy;
using DSAExternalService;
using Intel.DSA.Common.Rules.Enums;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace DSA.Tests.Wcf
{
    /// <summary>
    /// The service's WCF endpoints, hosted as Service.StartWcfServices hosts them (the Dsa and
    /// External classes at net.pipe://localhost/dsa/dsa and …/external), called through the
    /// clients the tray and other programs use (DsaClient; a channel of the 013 IExternal
    /// contract) over NetNamedPipeBinding. Settings and the DSA directory are the test's own
    /// (DsaDataDirectory), and so are the pipes, in the folder of its registry file; the service's
    /// session has not started here. The endpoints run from /, as the service does (README,
    /// "DSAService"): the working directory is the process's, so the test is in the registry
    /// collection, and restores it.
    /// </summary>
    [Collection("Registry")]
    public class EndpointTests : IDisposable
    {
        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();
        private readonly string _root = Directory.CreateTempSubdirectory("dsa-wcf-").FullName;
        private readonly string _workingDirectory = Environment.CurrentDirectory;
        private readonly WebApplication _host;

        public EndpointTests()
        {
            Environment.CurrentDirectory = "/";
            var hostBuilder = WebApplication.CreateBuilder();
            hostBuilder.WebHost.UseNetNamedPipe(options => options.Listen(new Uri("net.pipe://localhost/dsa")));
            hostBuilder.Services.AddServiceModelServices();
            _host = hostBuilder.Build();
            _host.UseServiceModel(builder =>
            {
                builder.AddService<Dsa>();
                builder.AddServiceEndpoint<Dsa, DSACommunicationService.IDsa>(new CoreWCF.NetNamedPipeBinding(), "/dsa");
                builder.AddService<External>();
                builder.AddServiceEndpoint<External, IExternal>(new CoreWCF.NetNamedPipeBinding(), "/external");
            });
            _host.Start();
        }

        public void Dispose()
        {
            _host.StopAsync().GetAwaiter().GetResult();
            _host.DisposeAsync().GetAwaiter().GetResult();
            Environment.CurrentDirectory = _workingDirectory;
            _dsaDirectory.Dispose();
            Directory.Delete(_root, true);
        }

        [Fact]
        public void DsaEndpointAnswersTheTrayFromTheSettingsAndSavesItsChoices()
        {
            var settings = new SettingsController();
            new AutoCheckScanController(settings).SetAutoDetectDetails(2, "101;202;");
            using var client = new DsaClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/dsa/dsa"));

            AutoDetectDetails details = client.GetLastScanDetails();
            Assert.Equal(2, details.AvailableUpdates);
            Assert.Equal("101;202;", details.AllUpdateIds);
            Assert.Empty(details.Notifications);

            client.SetSystemDefaultLanguage("de-DE");
            Assert.Equal(UserLanguage.De, settings.GetSystemDefaultLanguage());

            // A path over 256 characters is refused; a new folder becomes the downloads folder.
            client.OpenFolderDialogResult(SelectFolderResult.FolderSelected, Path.Combine(_root, new string('a', 257)));
            Assert.DoesNotContain(_root, settings.GetDownloadsDirectory());
            client.OpenFolderDialogResult(SelectFolderResult.FolderSelected, _root);
            Assert.StartsWith(Path.Combine(_root, "DSA"), settings.GetDownloadsDirectory());

            // Without a session the service fails, and the caller gets a fault.
            Assert.Throws<FaultException>(() => client.GetInstallDetail(101));
        }

        [Fact]
        public void ExternalEndpointAnswersAsItsRestCounterpartsDo()
        {
            var factory = new ChannelFactory<DSAExternalServiceProxy.IExternal>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/dsa/external"));
            DSAExternalServiceProxy.IExternal external = factory.CreateChannel();

            // Detection reports the failure in its answer; the progress calls fail.
            DSAExternalServiceProxy.DetectionResult detection = external.GetProductsAndDownloads("en", "us");
            Assert.False(detection.Success);
            Assert.Contains("The session has not been started", detection.Exception.Message);
            Assert.Throws<FaultException>(() => external.DownloadProgress(0));
            factory.Close();
        }
    }
}
