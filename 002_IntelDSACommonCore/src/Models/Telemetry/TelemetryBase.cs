/*
 * Serves as the DSAEvent XML root, carrying OS details and a DSA version string that is cleaned of
 * new lines and capped at 20.
 */
using System.Xml.Serialization;

using Intel.DSA.CommonCore.Helpers;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    [XmlRoot("DSAEvent", Namespace = "https://www.vendor.example")]
    public class TelemetryBase
    {
        private string _dsaVersion;
        public TelemetryOSDetails OS { get; set; }

        [XmlElement(IsNullable = true)]
        public string DSAVersion
        {
            get => _dsaVersion;
            set => _dsaVersion = value?.RemoveNewLines().Truncate(20);
        }

        /// <summary>
        /// This constructor leaves OS null. XmlSerializer needs a parameterless constructor to
        /// rebuild the object.
        /// </summary>
        public TelemetryBase() {}

        public TelemetryBase(string version) : this()
        {
            OS = new TelemetryOSDetails();
            DSAVersion = version;
        }
    }
}
