using System.Xml.Serialization;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    /// <summary>
    /// What a scan found: the system, its devices with their drivers, and the installed
    /// applications. The version and operating system of the base are filled in when the
    /// snapshot is recorded.
    /// </summary>
    public class TelemetrySnapshot : TelemetryBase
    {
        public bool IsIntelSystem { get; set; }

        /// <summary>
        /// The user language of the scan.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Locale { get; set; }

        [XmlElement(IsNullable = true)]
        public string SystemManufacturer { get; set; }

        [XmlElement(IsNullable = true)]
        public string SystemModel { get; set; }

        [XmlElement(IsNullable = true)]
        public string MotherboardManufacturer { get; set; }

        [XmlElement(IsNullable = true)]
        public string MotherboardModel { get; set; }

        [XmlElement(IsNullable = true)]
        public string MotherboardVersion { get; set; }

        [XmlElement(IsNullable = true)]
        public string BIOSVersionRaw { get; set; }

        [XmlElement(IsNullable = true)]
        public string BIOSVersionDisplay { get; set; }

        [XmlElement(IsNullable = true)]
        public string BIOSDate { get; set; }

        /// <summary>
        /// The motherboard model, on a system of the vendor's own.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string IntelSystemId { get; set; }

        public List<TelemetryDeviceDetails> Devices { get; set; }

        public List<TelemetryApplicationDetails> Applications { get; set; }

        public TelemetrySnapshot()
        {
            Devices = new List<TelemetryDeviceDetails>();
            Applications = new List<TelemetryApplicationDetails>();
        }
    }
}
