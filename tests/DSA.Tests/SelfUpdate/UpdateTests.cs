using System.IO.Compression;
using System.Text;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Network;
using DSAUpdateCommunicationService;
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

        [Fact]
        public async Task TheLatestVersionNeedsNoUpdate()
        {
            CacheConfigurationData(Common.DsaVersion.ToString());

            SelfUpdateResult result = await new Update().SelfUpdateAsync(new InstallationTelemetryDetails());

            Assert.Equal(SelfUpdateResult.NoUpdateNeeded, result);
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
    }
}
