/*
 * Holds an application's description, identifier, version, install date and extra properties for
 * XML telemetry. Each string setter strips new lines and caps the length before storing, so
 * serialized values stay bounded. A null value stays null.
 */
using System.Xml.Serialization;

using Intel.DSA.CommonCore.Helpers;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    public class TelemetryApplicationDetails
    {
        private string _description;
        private string _guid;
        private string _version;
        private DateTime? _installDate;

        [XmlElement(IsNullable = true)]
        public string Description
        {
            get => _description;
            set => _description = value?.RemoveNewLines().Truncate(100);
        }

        [XmlElement(IsNullable = true)]
        public string GUID
        {
            get => _guid;
            set => _guid = value?.RemoveNewLines().Truncate(38);
        }

        [XmlElement(IsNullable = true)]
        public string Version
        {
            get => _version;
            set => _version = value?.RemoveNewLines().Truncate(20);
        }

        [XmlElement(IsNullable = true)]
        public string InstallDate
        {
            // The date is stored as a DateTime? but exposed as text through the invariant-date
            // helpers. Null passes through unchanged in both directions.
            get => _installDate?.GetInvariantDateString();
            set => _installDate = value == null ? null : value.GetInvariantDate();
        }

        public List<TelemetryProperty> Properties { get; set; }

        public TelemetryApplicationDetails()
        {
            // Creating the list here lets callers add properties to a new instance without a null
            // check.
            Properties = new List<TelemetryProperty>();
        }
    }
}
