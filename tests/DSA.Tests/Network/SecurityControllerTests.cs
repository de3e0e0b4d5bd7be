/*
 * Table-driven checks of SecurityController's static methods: each InlineData row pairs an input
 * with the result expected, so adding a case means adding a row.
 */
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Xunit;

namespace DSA.Tests.Network
{
    /// <summary>
    /// The checks the downloads rest on, made by SecurityController: the addresses the download
    /// controller fetches from (ValidateUri), the package files' addresses the configuration data
    /// gives (VerifyDownloadUrl), and the hashes a download's bytes and a downloaded file are
    /// compared with (the server's X-DSA-Hash, compared exactly).
    /// </summary>
    public class SecurityControllerTests
    {
        /// <summary>
        /// Only absolute https addresses pass; http, ftp, file and the relative "data/en-us" are
        /// all rejected.
        /// </summary>
        [Theory]
        [InlineData("https://dsadata.vendor.example/data/en-us", true)]
        [InlineData("https://dsadata.vendor.example", true)]
        [InlineData("http://dsadata.vendor.example/data/en-us", false)]
        [InlineData("ftp://dsadata.vendor.example/data/en-us", false)]
        [InlineData("file:///tmp/data.zip", false)]
        [InlineData("data/en-us", false)]
        public void DownloadsComeOnlyFromHttpsHosts(string address, bool valid)
        {
            // UriKind.RelativeOrAbsolute lets "data/en-us" become a relative Uri instead of
            // throwing, so ValidateUri itself must reject it.
            Assert.Equal(valid, SecurityController.ValidateUri(new Uri(address, UriKind.RelativeOrAbsolute)));
        }

        /// <summary>
        /// In Production only https passes, while Dev also accepts http. In both, the path must end
        /// in a file name: "driver.exe?v=2" passes because the query is not part of the path, but
        /// "/files/" and the bare host fail, as do empty, null and relative input.
        /// </summary>
        [Theory]
        [InlineData("https://downloads.vendor.example/files/driver.exe", SourceEnvironment.Production, true)]
        [InlineData("https://downloads.vendor.example/files/driver.exe?v=2", SourceEnvironment.Production, true)]
        [InlineData("https://downloads.vendor.example/files/", SourceEnvironment.Production, false)]
        [InlineData("https://downloads.vendor.example", SourceEnvironment.Production, false)]
        [InlineData("http://downloads.vendor.example/files/driver.exe", SourceEnvironment.Production, false)]
        [InlineData("http://downloads.vendor.example/files/driver.exe", SourceEnvironment.Dev, true)]
        [InlineData("http://downloads.vendor.example/files/", SourceEnvironment.Dev, false)]
        [InlineData("ftp://downloads.vendor.example/files/driver.exe", SourceEnvironment.Dev, false)]
        [InlineData("/files/driver.exe", SourceEnvironment.Dev, false)]
        [InlineData("", SourceEnvironment.Production, false)]
        [InlineData(null, SourceEnvironment.Production, false)]
        public void PackageFilesComeFromHttpsAddressesEndingInAFileName(string? url, SourceEnvironment sourceEnvironment, bool valid)
        {
            Assert.Equal(valid, SecurityController.VerifyDownloadUrl(url, sourceEnvironment));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        [InlineData(300000)]
        public void TheHashOfADownloadsBytesIsTheHashOfItsFile(int length)
        {
            // Each byte is i * 7 truncated to a byte, so length 3 gives 0, 7, 14. Length 0 checks
            // that empty input still hashes.
            byte[] content = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
            // GetTempFileName creates the file, and the finally block deletes it even when an
            // assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, content);

                string hash = SecurityController.CalculateDsaHash(content);

                // 64 uppercase hex characters, two per byte of a 32-byte digest.
                Assert.Matches("^[0-9A-F]{64}$", hash);
                // The byte-array overload, the file overload and the download-center file hash
                // must all give the same string for the same content.
                Assert.Equal(hash, SecurityController.CalculateDsaHash(file));
                Assert.Equal(hash, SecurityController.CalculateDownloadCenterFileHash(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
