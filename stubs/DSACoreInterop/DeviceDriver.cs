// Stand-in for DSACoreInterop.DeviceDriver (README, "Stand-ins"): one entry of a device's
// "Drivers" in the machine description.
using System.Globalization;
using System.Text.Json;

namespace DSACoreInterop
{
    /// <summary>
    /// A driver package that matches a device.
    /// </summary>
    public class DeviceDriver
    {
        internal DeviceDriver(JsonElement description)
        {
            Description = description.GetProperty("Description").GetString();
            InfFile = description.GetProperty("InfFile").GetString();
            Manufacturer = description.GetProperty("Manufacturer").GetString();
            var version = Machine.OptionalString(description, "Version");
            Version = version != null ? Version.Parse(version) : null;
            var releaseDate = Machine.OptionalString(description, "ReleaseDate");
            ReleaseDate = releaseDate != null ? DateTime.ParseExact(releaseDate, "yyyy-MM-dd", CultureInfo.InvariantCulture) : null;
            IsInstalled = description.GetProperty("IsInstalled").GetBoolean();
        }

        /// <summary>
        /// The driver's description.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The INF file name of the driver package.
        /// </summary>
        public string InfFile { get; }

        /// <summary>
        /// The driver's manufacturer.
        /// </summary>
        public string Manufacturer { get; }

        /// <summary>
        /// The four-part driver version, or null when the package gives none.
        /// </summary>
        public Version Version { get; }

        /// <summary>
        /// The driver date, or null when the package gives none.
        /// </summary>
        public DateTime? ReleaseDate { get; }

        /// <summary>
        /// Whether this driver is the one installed on the device.
        /// </summary>
        public bool IsInstalled { get; }
    }
}
