using System.Security.Cryptography;
using System.Text;
using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Controllers.Network
{
    /// <summary>
    /// Checks the addresses the program downloads from, and computes the hashes downloads are
    /// checked against. Every hash is SHA-256, written as 64 upper-case hexadecimal digits: the
    /// data server sends the same in its X-DSA-Hash header, and the configuration data gives
    /// package files' hashes the same way.
    /// </summary>
    public static class SecurityController
    {
        /// <summary>
        /// True for an absolute https address with a host, the only kind the program downloads
        /// from.
        /// </summary>
        public static bool ValidateUri(Uri uri)
        {
            return uri != null && uri.IsAbsoluteUri && uri.Scheme == Uri.UriSchemeHttps && !string.IsNullOrEmpty(uri.Host);
        }

        /// <summary>
        /// True when a package file's address from the configuration data can be downloaded: an
        /// absolute https address with a host that ends in a file name, the name the file is saved
        /// under. In the Dev source environment, as with its certificates, plain http is accepted
        /// too.
        /// </summary>
        public static bool VerifyDownloadUrl(string url, SourceEnvironment sourceEnvironment)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                return false;
            }

            bool isSchemeAllowed = uri.Scheme == Uri.UriSchemeHttps ||
                (sourceEnvironment == SourceEnvironment.Dev && uri.Scheme == Uri.UriSchemeHttp);
            return isSchemeAllowed && !string.IsNullOrEmpty(uri.Host) && !uri.AbsolutePath.EndsWith("/");
        }

        /// <summary>
        /// The hash of a download's content, compared with the server's X-DSA-Hash header.
        /// </summary>
        public static string CalculateDsaHash(byte[] content)
        {
            return Convert.ToHexString(SHA256.HashData(content));
        }

        /// <summary>
        /// The hash of a downloaded file, compared with the server's X-DSA-Hash header.
        /// </summary>
        public static string CalculateDsaHash(string filePath)
        {
            return CalculateFileHash(filePath);
        }

        /// <summary>
        /// The hash of a downloaded package file, compared with the hash the configuration data
        /// gives for it.
        /// </summary>
        public static string CalculateDownloadCenterFileHash(string filePath)
        {
            return CalculateFileHash(filePath);
        }

        /// <summary>
        /// The hash of a device or driver id (UTF-8), sent to telemetry in place of the id.
        /// </summary>
        public static string CalculateTelemetryHash(string value)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
        }

        private static string CalculateFileHash(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            {
                return Convert.ToHexString(SHA256.HashData(stream));
            }
        }
    }
}
