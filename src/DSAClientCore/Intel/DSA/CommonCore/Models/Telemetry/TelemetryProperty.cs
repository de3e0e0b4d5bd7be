using System.Xml.Serialization;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    /// <summary>
    /// A name and value pair attached to a device, driver or application record.
    /// </summary>
    public class TelemetryProperty
    {
        /// <summary>
        /// The property name.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Name { get; set; }

        /// <summary>
        /// The property value as text.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Value { get; set; }
    }
}
