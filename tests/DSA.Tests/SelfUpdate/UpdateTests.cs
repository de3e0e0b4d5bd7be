using System.IO.Compression;
using System.Text;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Network;
using DSAUpdateCommunicationService;
using DSARestService;
using DSAUpdateService;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Models.Telemetry;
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

        public UpdateTests()
        {
            Common.DsaVersion = SelfVersion.DsaUpdateServiceVersion;
        }

        public void Dispose()
        {
            _data.Dispose();
        }

        [Fact]
        public async Task WithoutConfigurationDataTheLatestVersionIsUnknown()
        {
            SelfUpdateResult result = await new Update().SelfUpdateAsync(new InstallationTelemetryDetails());

            Assert.Equal(SelfUpdateResult.FailedToGetServerVersion, result);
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

        /// <summary>
        /// Keeps configuration data naming <paramref name="latestVersion"/> as the service keeps
        /// what it downloads.
        /// </summary>
        internal static void CacheConfigurationData(string latestVersion)
        {
            var package = new MemoryStream();
            using (var zip = new ZipArchive(package, ZipArchiveMode.Create, true))
            using (Stream entry = zip.CreateEntry("client-version.json").Open())
            {
                entry.Write(Encoding.UTF8.GetBytes($"{{\"LatestClientVersion\": \"{latestVersion}\", \"LatestClientReleaseDate\": \"2024-05-01T00:00:00Z\"}}"));
            }
            Uri dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(SourceEnvironment.Production, UserLanguage.En);
            new DownloadCacheController().UpdateCache(dataUri, "A", package.ToArray(), DateTimeOffset.UtcNow);
        }

        private class UpdateServiceRun : DSAUpdateService.Service.Service
        {
            public void Start() => OnStart(Array.Empty<string>());

            public void Stop() => OnStop();
        }
    }
}
