/*
 * Captures the running OS's version, build number, bitness and server flag when constructed, and
 * compares instances by those four values. The constructor first fills Version and Build from
 * Environment.OSVersion, then overrides them from the WMI Win32_OperatingSystem Version string
 * when that string can be read and parsed. Equals and == both go through GetHashCode of a
 * formatted key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Interop;

namespace DSAClientCore.Models
{
    public class DetectedOperatingSystem : IEquatable<DetectedOperatingSystem>
    {
        public string Version { get; set; }

        public uint Build { get; set; }

        public bool Is64Bit { get; set; }

        public bool IsServer { get; set; }

        /// <summary>
        /// Constructor that loads the current OS information.
        /// </summary>
        public DetectedOperatingSystem()
        {
            // With no global logger, a NoLogging instance is used and WMI logging is suppressed,
            // so construction still works before logging is set up.
            var logging = Global.Logging;
            bool suppressLogging = false;

            if (null == logging)
            {
                logging = new NoLogging();
                suppressLogging = true;
            }

            var wmi = new WmiSearchController(logging) { SuppressLogging = suppressLogging };

            try
            {
                // Collect Basic OS Information (Fallback)
                try
                {
                    var v = Environment.OSVersion.Version;
                    Version = $"{v.Major}.{v.Minor}";
                    // Example: 10.0.19045 gives Version "10.0" and Build 19045, while an undefined
                    // build of -1 gives 0.
                    Build = (v.Build > 0) ? Convert.ToUInt32(v.Build) : 0;
                }
                catch (Exception x)
                {
                    logging.TraceError("Failed to setup OS fallback", x, GetType(), ".ctor");
                }

                Is64Bit = Environment.Is64BitOperatingSystem;
                IsServer = ShlwApiWrapper.IsOS(ShlwApiWrapper.OS_ANYSERVER);

                // Collect Win32_OperatingSystem Properties
                var wmiClass = wmi.SearchClass("Win32_OperatingSystem");

                // Example: a WMI Version of "10.0.22631" gives Version "10.0" and Build 22631, and
                // a non-numeric third piece keeps the fallback Build. An empty instance set or a
                // failed query ends in the outer catch and leaves the fallback values in place.
                if (null != wmiClass)
                {
                    // Version
                    string version = wmi.SearchProperty("Win32_OperatingSystem", wmiClass.Instances.Values.First().Name, "Version").Value.ToString();
                    var versionPieces = version?.Split('.');

                    if (versionPieces?.Length >= 2)
                    {
                        Version = versionPieces[0] + "." + versionPieces[1];
                    }

                    if (versionPieces?.Length >= 3)
                    {
                        if (uint.TryParse(versionPieces[2], out uint build))
                        {
                            Build = build;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                logging.TraceError(x, GetType(), ".ctor");
            }
        }

        /// <summary>
        /// True only for a non-server OS at version 6.1; a null os throws.
        /// </summary>
        public static bool IsWindows7(DetectedOperatingSystem os)
        {
            return !os.IsServer && os.Version == "6.1";
        }

        public override bool Equals(object obj) => Equals(obj as DetectedOperatingSystem);

        public bool Equals(DetectedOperatingSystem other)
        {
            // A null other gives false, because comparing an int with a null nullable int fails.
            return GetHashCode() == other?.GetHashCode();
        }

        public override int GetHashCode()
        {
            var unique = $"{Version}.{Build} ({Is64Bit}) [{IsServer}]";

            return unique.GetHashCode();
        }

        public static bool operator ==(DetectedOperatingSystem left, DetectedOperatingSystem right)
        {
            return EqualityComparer<DetectedOperatingSystem>.Default.Equals(left, right);
        }

        public static bool operator !=(DetectedOperatingSystem left, DetectedOperatingSystem right)
        {
            return !(left == right);
        }
    }
}
