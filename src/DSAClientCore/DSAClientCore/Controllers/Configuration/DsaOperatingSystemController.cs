using DSAClientCore.Models;
using Intel.DSA.Common.Models;

namespace DSAClientCore.Controllers.Configuration
{
    /// <summary>
    /// Finds which of the configuration data's operating systems this computer runs.
    /// </summary>
    public class DsaOperatingSystemController
    {
        /// <summary>
        /// The operating system of <paramref name="dsaOperatingSystems"/> with the detected
        /// system's version, bitness and server flag whose first build the detected build has
        /// reached; of several, the one with the latest first build (build 22631 of "10.0" is
        /// Windows 11, not 10). Null when none fits or either argument is null.
        /// </summary>
        public OsDetails GetComputerDsaOperatingSystem(OsDetailsCollection dsaOperatingSystems, DetectedOperatingSystem detectedOperatingSystem)
        {
            if (dsaOperatingSystems == null || detectedOperatingSystem == null)
            {
                return null;
            }

            return dsaOperatingSystems
                .Where(os => os.Version == detectedOperatingSystem.Version
                    && os.Is64Bit == detectedOperatingSystem.Is64Bit
                    && os.IsServer == detectedOperatingSystem.IsServer
                    && os.MinimumBuild <= detectedOperatingSystem.Build)
                .OrderByDescending(os => os.MinimumBuild)
                .FirstOrDefault();
        }
    }
}
