using System;

namespace DSAClientCore.Models.Thunderbolt
{
    /// <summary>
    /// What a Thunderbolt host controller's driver reports.
    /// </summary>
    public class HostControllerDriverInfo
    {
        /// <summary>
        /// The driver's version packed as Windows keeps a driver version (DWORDLONG: major,
        /// minor, build and revision in 16 bits each, major highest); null when the controller
        /// has no driver.
        /// </summary>
        public readonly ulong? driverVersion;

        /// <summary>
        /// Packs <paramref name="version"/>; null for none.
        /// </summary>
        public HostControllerDriverInfo(Version version)
        {
            if (version != null)
            {
                driverVersion = ((ulong)(ushort)version.Major << 48) | ((ulong)(ushort)version.Minor << 32) |
                    ((ulong)(ushort)Math.Max(version.Build, 0) << 16) | (ushort)Math.Max(version.Revision, 0);
            }
        }
    }
}
