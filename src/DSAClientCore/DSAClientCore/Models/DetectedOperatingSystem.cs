/*
 * Captures the local operating system's version, build, bitness and server flag when the object is
 * constructed. Version and build are first taken from Environment.OSVersion. The WMI
 * Win32_OperatingSystem Version string then overwrites them when it can be read and parsed.
 * Equality and hashing both use one formatted string of all four fields, so two instances compare
 * equal when that string's hash matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Interop;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Controllers;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Stores commonly detected data about the operating system running on the local host
    /// </summary>
    public class DetectedOperatingSystem : IEquatable<DetectedOperatingSystem>
    {
        /// <summary>
        /// Windows version (major version, or Caption from WMI)
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Windows build number
        /// </summary>
        public uint Build { get; set; }

        /// <summary>
        /// Flag indicating 64-bit OS
        /// </summary>
        public bool Is64Bit { get; set; }

        /// <summary>
        /// Flag indicating WinServer OS
        /// </summary>
        public bool IsServer { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DetectedOperatingSystem()
        {
            ILogging logging = Intel.DSA.CommonCore.Global.Logging;
            bool suppressLogging = false;
            // Without a global logger, a NoLogging instance is used and the WMI search is told to
            // suppress logging.
            if (logging == null)
            {
                logging = new NoLogging();
                suppressLogging = true;
            }
            WmiSearchController controller = new WmiSearchController(logging) { SuppressLogging = suppressLogging };

            try
            {
                // Fallback first (just in case)
                try
                {
                    Version equivalentVersion = Environment.OSVersion.Version;
                    Version = $"{equivalentVersion.Major}.{equivalentVersion.Minor}";
                    // Version.Build is -1 when the build part is undefined, so zero and negative
                    // values both become 0 rather than failing the uint conversion.
                    Build = equivalentVersion.Build > 0 ? Convert.ToUInt32(equivalentVersion.Build) : 0;
                }
                catch (Exception ex)
                {
                    logging.TraceError("Failed to setup OS fallback", ex, GetType(), ".ctor");
                }

                Is64Bit = Environment.Is64BitOperatingSystem;
                // Bitness and server flag are set before the WMI query, so they survive a WMI
                // failure.
                IsServer = ShlwApiWrapper.IsOS(ShlwApiOSType.OS_WIN_SERVER);

                WmiClass osClass = controller.SearchClass("Win32_OperatingSystem");
                if (osClass != null)
                {
                    // Only the first instance of the WMI class is read.
                    string version = controller.SearchProperty(
                        classname: "Win32_OperatingSystem",
                        instanceName: osClass.Instances.Values.First().Name,
                        propertyName: "Version")
                        .Value.ToString();

                    // A value such as "10.0.22631" gives Version "10.0" and Build 22631. Fewer
                    // parts, or a non-numeric third part, leave the fallback values in place.
                    string[] versions = version?.Split('.');
                    if (versions?.Length >= 2)
                    {
                        Version = versions[0] + "." + versions[1];
                    }

                    if (versions?.Length >= 3)
                    {
                        if (uint.TryParse(versions[2], out uint innerBuild))
                        {
                            Build = innerBuild;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the WMI step keeps whatever fallback values were
                // already assigned.
                logging.TraceError(ex, GetType(), ".ctor");
            }
        }

        /// <summary>
        /// Check if the relevant OS is in the Windows 7 build
        /// </summary>
        /// <param name="os">The operating system structure</param>
        /// <returns>True if the os parameter is matching Windows 7</returns>
        public static bool IsWindows7(DetectedOperatingSystem os)
        {
            // Windows Server 2008 R2 also reports 6.1, so the server check is what limits this to
            // the client release.
            return (!os.IsServer && os.Version == "6.1");
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DetectedOperatingSystem);
        }

        public bool Equals(DetectedOperatingSystem other)
        {
            // A null other gives a null hash, which never equals an int, so the result is false.
            int? otherHashCode = other?.GetHashCode();
            return (GetHashCode() == otherHashCode);
        }

        public override int GetHashCode()
        {
            return $"{Version}.{Build} ({Is64Bit}) [{IsServer}]".GetHashCode();
        }

        public static bool operator ==(DetectedOperatingSystem left, DetectedOperatingSystem right)
        {
            // EqualityComparer.Default treats two nulls as equal and one null as unequal, and
            // otherwise calls Equals.
            return EqualityComparer<DetectedOperatingSystem>.Default.Equals(left, right);
        }

        public static bool operator !=(DetectedOperatingSystem left, DetectedOperatingSystem right)
        {
            return !(left == right);
        }
    }
}
