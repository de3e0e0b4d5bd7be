using System.ServiceModel;
using CoreWCF.Configuration;
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Computer;
using DSAClientCore.WcfModels;
using DSACommunicationService;
using DSACommunicationServiceProxy;
using DSA.Tests.Rest;
using DSAExternalService;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.WcfModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace DSA.Tests.Wcf
{
    /// <summary>
    /// The service's WCF endpoints, hosted as Service.StartWcfServices hosts them (the Dsa and
    /// External classes at net.pipe://localhost/dsa/dsa and …/external), called through the
    /// clients the tray and other programs use (DsaClient; a channel of the 013 IExternal
    /// contract) over NetNamedPipeBinding, on the session ScannedSession starts (its settings and
    /// DSA directory are the test's own, and so are the pipes, in the folder of its registry
    /// file). The endpoints run from /, as the service does (README,
    /// "DSAService"): the working directory is the process's, so the test is in the registry
    /// collection, and restores it.
    /// </summary>
    [Collection("Registry")]
    public class EndpointTests : IDisposable
    {
        private readonly ScannedSession _session = new ScannedSession();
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
            _session.Dispose();
            Directory.Delete(_root, true);
        }

        [Fact]
        public void DsaEndpointAnswersTheTrayFromTheSettingsAndSavesItsChoices()
        {
            var settings = new SettingsController();
            using var client = new DsaClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/dsa/dsa"));

            AutoDetectDetails details = client.GetLastScanDetails();
            Assert.Equal(1, details.AvailableUpdates);
            Assert.Equal("101", details.AllUpdateIds);
            Assert.Contains("Intel Graphics Driver", Assert.Single(details.Notifications).Body);

            client.SetSystemDefaultLanguage("de-DE");
            Assert.Equal(UserLanguage.De, settings.GetSystemDefaultLanguage());

            // A path over 256 characters is refused; a new folder becomes the downloads folder.
            client.OpenFolderDialogResult(SelectFolderResult.FolderSelected, Path.Combine(_root, new string('a', 257)));
            Assert.DoesNotContain(_root, settings.GetDownloadsDirectory());
            client.OpenFolderDialogResult(SelectFolderResult.FolderSelected, _root);
            Assert.StartsWith(Path.Combine(_root, "DSA"), settings.GetDownloadsDirectory());

            // The offered update's file and options; none for an id the scan does not offer.
            InstallDetail detail = client.GetInstallDetail(101);
            Assert.Equal(("gfx_win_101.4502.exe", 1000L, "5D41402ABC4B2A76B9719D911017C592", "-s"), (detail.FileName, detail.FileSize, detail.FileHash, detail.InstallOptions));
            Assert.Null(client.GetInstallDetail(999));
        }

        [Fact]
        public void ExternalEndpointAnswersAsItsRestCounterpartsDo()
        {
            var factory = new ChannelFactory<DSAExternalServiceProxy.IExternal>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/dsa/external"));
            DSAExternalServiceProxy.IExternal external = factory.CreateChannel();

            // The scan's results; no download has started.
            DSAExternalService.DetectionResult detection = external.GetProductsAndDownloads("en", "us");
            Assert.True(detection.Success);
            Assert.Empty(external.DownloadProgress(0));
            factory.Close();
        }
    }
}
