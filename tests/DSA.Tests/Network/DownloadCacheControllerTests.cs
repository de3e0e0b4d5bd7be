/*
 * Each Cache call builds a fresh DownloadCacheController over the shared data directory's settings
 * with a fixed clock. Creating several in sequence simulates service restarts at chosen times. The
 * first theory stores an entry, reads and writes through a controller dated days later, then
 * checks with another controller whether the entry survived that write. The second theory tampers
 * with one payload file on disk before reloading.
 */
using System.Text;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Xunit;

namespace DSA.Tests.Network
{
    /// <summary>
    /// The configuration data downloads kept by DownloadCacheController: an index
    /// (download-cache.json) and one payload file per download in the DSA data directory, read
    /// again by each new controller (each start of the service), in a DSA data directory of each
    /// test's own.
    /// </summary>
    [Collection("Registry")]
    public class DownloadCacheControllerTests : IDisposable
    {
        /// <summary>
        /// Two distinct cache keys, one per environment.
        /// </summary>
        private static readonly Uri ProductionData = ConfigurationDataSourceController.GetConfigurationDataUri(SourceEnvironment.Production, UserLanguage.En);
        private static readonly Uri DevData = ConfigurationDataSourceController.GetConfigurationDataUri(SourceEnvironment.Dev, UserLanguage.En);
        /// <summary>
        /// A fixed value, so that its round trip through the index can be compared exactly.
        /// </summary>
        private static readonly DateTimeOffset LastModified = new DateTimeOffset(2024, 5, 1, 8, 30, 0, TimeSpan.Zero);

        private readonly DsaDataDirectory _data = new DsaDataDirectory();

        public void Dispose()
        {
            _data.Dispose();
        }

        /// <summary>
        /// The entry is stored at now. With the next write 6 days later it stays; at 8 days it is
        /// gone from the controller made after that write.
        /// </summary>
        [Theory]
        [InlineData(6, true)]
        [InlineData(8, false)]
        public void EntriesRetrievedOverAWeekBeforeTheNextWriteAreDropped(int daysLater, bool kept)
        {
            byte[] productionContent = Encoding.UTF8.GetBytes("production data");
            Cache(DateTime.UtcNow).UpdateCache(ProductionData, "A", productionContent, LastModified);

            DownloadCacheController later = Cache(DateTime.UtcNow.AddDays(daysLater));
            DownloadCache reloaded = later.GetBytes(ProductionData);
            later.UpdateCache(DevData, "B", Encoding.UTF8.GetBytes("dev data"), LastModified);
            DownloadCacheController afterWrite = Cache(DateTime.UtcNow.AddDays(daysLater));

            // The read before the write returns the entry in both cases, so it is the write that
            // drops it.
            Assert.Equal(productionContent, reloaded.Content);
            Assert.Equal(LastModified, reloaded.LastModified);
            // A missing entry reads as null.
            Assert.Equal(kept, afterWrite.GetBytes(ProductionData) != null);
            Assert.Equal(Encoding.UTF8.GetBytes("dev data"), afterWrite.GetBytes(DevData).Content);
        }

        [Theory]
        [InlineData("kept", true)]
        [InlineData("deleted", false)]
        [InlineData("link", false)]
        [InlineData("directory", false)]
        public void AMissingOrUnsafePayloadFileDiscardsTheWholeCache(string payloadFile, bool kept)
        {
            DownloadCacheController cache = Cache(DateTime.UtcNow);
            cache.UpdateCache(ProductionData, "A", Encoding.UTF8.GetBytes("production data"), LastModified);
            cache.UpdateCache(DevData, "B", Encoding.UTF8.GetBytes("dev data"), LastModified);
            // GetFileName maps the address to the payload file's name within the Data folder.
            string payloadPath = Path.Combine(_data.DataFolder, DownloadCacheController.GetFileName(DevData.ToString()));
            string copy = Path.Combine(_data.DataFolder, "copy");
            // The copy keeps the same bytes, so the link case points at valid content and is still
            // refused.
            File.Copy(payloadPath, copy);

            if (payloadFile != "kept")
            {
                File.Delete(payloadPath);
            }

            if (payloadFile == "link")
            {
                File.CreateSymbolicLink(payloadPath, copy);
            }
            else if (payloadFile == "directory")
            {
                Directory.CreateDirectory(payloadPath);
            }

            DownloadCacheController reloaded = Cache(DateTime.UtcNow);

            // One bad payload file takes the intact production entry with it.
            Assert.Equal(kept, reloaded.GetBytes(ProductionData) != null);
            Assert.Equal(kept, reloaded.GetBytes(DevData) != null);
        }

        private DownloadCacheController Cache(DateTime now)
        {
            return new DownloadCacheController(_data.Settings, new Clock(now));
        }

        /// <summary>
        /// An ITime that always reports the time it was made with.
        /// </summary>
        private sealed class Clock : ITime
        {
            public Clock(DateTime utcNow)
            {
                UtcNow = utcNow;
            }

            public DateTime UtcNow { get; }
        }
    }
}
