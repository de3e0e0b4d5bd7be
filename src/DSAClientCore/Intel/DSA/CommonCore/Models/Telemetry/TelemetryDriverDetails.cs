using System.Xml.Serialization;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    /// <summary>
    /// Telemetry record for a driver of a device.
    /// </summary>
    public class TelemetryDriverDetails
    {
        /// <summary>
        /// The hashed unique id of the driver.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Key { get; set; }

        [XmlElement(IsNullable = true)]
        public string Description { get; set; }

        [XmlElement(IsNullable = true)]
        public string Manufacturer { get; set; }

        [XmlElement(IsNullable = true)]
        public string Version { get; set; }

        /// <summary>
        /// The release date as an invariant date string.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string ReleaseDate { get; set; }

        /// <summary>
        /// 1 when the driver is installed, else 0.
        /// </summary>
        public uint DriverStatus { get; set; }

        public List<TelemetryProperty> Properties { get; set; }

        public TelemetryDriverDetails()
        {
            Properties = new List<TelemetryProperty>();
        }
    }
}
