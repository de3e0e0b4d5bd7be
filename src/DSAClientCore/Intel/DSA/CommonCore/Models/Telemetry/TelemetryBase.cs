/*
 * Holds the shared fields of a telemetry event serialized as XML under the DSAEvent root: OS
 * details and the DSA version. The versioned constructor creates OS details. The parameterless one
 * leaves both null, as XmlSerializer needs a parameterless constructor.
 */
using Intel.DSA.CommonCore.Helpers;

using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Intel.DSA.CommonCore.Models.Telemetry {
    [XmlRoot("DSAEvent", Namespace = "https://www.intel.com")]
    [SuppressMessage("Microsoft.Design", "CA1716", Justification = "Telemetry property bag needs to use the terminology specified by the telemetry models API.")]
    public class TelemetryBase {
        #region Private Fields

        private string _dsaVersion;
        #endregion

        #region Public Properties

        public TelemetryOSDetails OS { get; set; }

        [XmlElement(IsNullable = true)]
        public string DSAVersion {
            get => this._dsaVersion;
            // Non-null input goes through Extensions.RemoveNewLines, then Extensions.Truncate with
            // 20. Null stays null, and IsNullable writes it as a nil element.
            set => this._dsaVersion = value != null ? Extensions.Truncate(Extensions.RemoveNewLines(value), 20) : null;
        }
        #endregion

        #region Constructors

        public TelemetryBase() {
            // Default, no-op Constructor
        }

        public TelemetryBase(string version) : this() {
            this.OS = new TelemetryOSDetails();
            this.DSAVersion = version;
        }
        #endregion
    }
}
