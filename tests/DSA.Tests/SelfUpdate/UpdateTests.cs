using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DSA.Tests.Session;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Network;
using DSAUpdateCommunicationService;
using DSARestService;
using DSAUpdateService;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Controllers.SelfUpdate;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace DSA.Tests.SelfUpdate
{
    /// <summary>
    /// The update service's self-update (Update.SelfUpdateAsync) up to where it would stop the
    /// service: the latest version comes from the configuration data the service last
    /// downloaded (the download cache of a DSA data directory of each test's own), and only a
    /// newer one is downloaded.
    /// </summary>
    [Collection("Registry")]
    public class UpdateTests : IDisposable
    {
        private readonly DsaDataDirectory _data = new DsaDataDirectory();
        private readonly ILogging _savedNetworkLogging = Global.NetworkLogging;
        private readonly string[] _installersBefore = InstallerFiles();

        public UpdateTests()
        {
            Common.DsaVersion = SelfVersion.DsaUpdateServiceVersion;
            Global.NetworkLogging = new NoLogging();
        }

        public void Dispose()
        {
            // The installers the update service downloaded to the temporary folder go.
            foreach (string installer in InstallerFiles().Except(_installersBefore))
            {
                File.Delete(installer);
            }
            Global.NetworkLogging = _savedNetworkLogging;
            _data.Dispose();
        }

        [Fact]
        public async Task WithoutConfigurationDataTheLatestVersionIsUnknown()
        {
            SelfUpdateResult result = await new Update().SelfUpdateAsync(new InstallationTelemetryDetails());

            Assert.Equal(SelfUpdateResult.FailedToGetServerVersion, result);
        }

        /// <summary>
        /// A newer version named, the installer for this version is downloaded from the data host
        /// (a server of the test's own) and its hash checked; one of another version than the
        /// named one is not run.
        /// </summary>
        [Fact]
        public async Task AnInstallerOfAnotherVersionIsNotRun()
        {
            byte[] installer = File.ReadAllBytes(typeof(UpdateTests).Assembly.Location);
            await using DataHost dataHost = await DataHost.Start(installer);
            new SettingsSourceController().SaveStringSetting("ProductionCloudHostname", dataHost.Host);
            CacheConfigurationData("9.0.0.0");

            SelfUpdateResult result = await new Update().SelfUpdateAsync(new InstallationTelemetryDetails());

            Assert.Equal(SelfUpdateResult.WrongInstallerVersion, result);
            Assert.Equal($"/installer/{Common.DsaVersion}", dataHost.LastPath);
        }

        /// <summary>
        /// POST selfupdate/update hands the update over to the update service as its start hosts
        /// it (Update at Common.UPDATE_SERVICE_ENDPOINT, the pipe in the folder of the test's
        /// registry file, logging to UpdateService.log), which answers that the version the
        /// configuration data names needs no update.
        /// </summary>
        [Fact]
        public async Task TheServiceHandsTheUpdateToTheUpdateService()
        {
            string logDirectory = Directory.CreateDirectory(_data.Settings.GetDsaServiceLogDirectory()).FullName;
            var updateService = new UpdateServiceRun();
            updateService.Start();
            try
            {
                CacheConfigurationData(Common.DsaVersion.ToString());

                ApiResponse response = await new Dispatcher().Dispatch(new BaseApiMethod { Version = "v1.0", Method = "selfupdate/update", HttpMethod = "POST" });

                Assert.Equal(200, response.StatusCode);
                Assert.Equal(SelfUpdateResult.NoUpdateNeeded, response.Data);
            }
            finally
            {
                updateService.Stop();
            }
            Assert.Contains("End SelfUpdateAsync: NoUpdateNeeded", File.ReadAllText(Path.Combine(logDirectory, "UpdateService.log")));
        }

        private static string[] InstallerFiles()
        {
            return SelfUpdateController.GetUpdateServiceInstallerFiles().Select(file => file.FullName).ToArray();
        }

        /// <summary>
        /// Keeps configuration data naming <paramref name="latestVersion"/> as the service keeps
        /// what it downloads.
        /// </summary>
        private static void CacheConfigurationData(string latestVersion)
        {
            byte[] package = PopulateTests.MakeConfigurationData(new Dictionary<string, byte[]>
            {
                ["client-version.json"] = Encoding.UTF8.GetBytes($"{{\"LatestClientVersion\": \"{latestVersion}\", \"LatestClientReleaseDate\": \"2024-05-01T00:00:00Z\"}}")
            });
            Uri dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(SourceEnvironment.Production, UserLanguage.En);
            new DownloadCacheController().UpdateCache(dataUri, "A", package, DateTimeOffset.UtcNow);
        }

        /// <summary>
        /// The data host: an https server on this machine whose certificate the user's root
        /// store trusts while it runs, answering every installer request with the installer and
        /// its hash.
        /// </summary>
        private sealed class DataHost : IAsyncDisposable
        {
            private readonly WebApplication _server;
            private readonly X509Certificate2 _certificate;

            private DataHost(WebApplication server, X509Certificate2 certificate)
            {
                _server = server;
                _certificate = certificate;
            }

            public string Host => $"localhost:{new Uri(_server.Urls.Single()).Port}";

            public string? LastPath { get; private set; }

            public static async Task<DataHost> Start(byte[] installer)
            {
                using var key = RSA.Create(2048);
                // Not named CN=localhost: a machine's own certificate of that name (a snake-oil
                // one) would be taken for its issuer, and the chain would not be trusted.
                var request = new CertificateRequest("CN=DSA test data host", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName("localhost");
                request.CertificateExtensions.Add(names.Build());
                X509Certificate2 certificate = X509CertificateLoader.LoadPkcs12(request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1)).Export(X509ContentType.Pfx), null);
                Trust(certificate, true);

                WebApplicationBuilder builder = WebApplication.CreateBuilder();
                builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 0, listen => listen.UseHttps(certificate)));
                WebApplication server = builder.Build();
                var dataHost = new DataHost(server, certificate);
                server.MapMethods("/installer/{version}", new[] { HttpMethods.Get, HttpMethods.Head }, (HttpContext context) =>
                {
                    dataHost.LastPath = context.Request.Path;
                    context.Response.Headers["X-DSA-Hash"] = SecurityController.CalculateDsaHash(installer);
                    return Results.Bytes(installer, "application/octet-stream");
                });
                await server.StartAsync();
                return dataHost;
            }

            public async ValueTask DisposeAsync()
            {
                await _server.DisposeAsync();
                Trust(_certificate, false);
                _certificate.Dispose();
            }

            private static void Trust(X509Certificate2 certificate, bool trusted)
            {
                using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    using X509Certificate2 publicPart = X509CertificateLoader.LoadCertificate(certificate.RawData);
                    if (trusted)
                    {
                        store.Add(publicPart);
                    }
                    else
                    {
                        store.Remove(publicPart);
                    }
                }
            }
        }

        private class UpdateServiceRun : DSAUpdateService.Service.Service
        {
            public void Start() => OnStart(Array.Empty<string>());

            public void Stop() => OnStop();
        }
    }
}
