/*
 * Holds one application's details for a telemetry report that is serialized as XML. Each string
 * setter removes newlines and cuts the value to a fixed length (100, 38 or 20 characters), so long
 * input is shortened rather than rejected, and null is kept as null. The install date is kept
 * internally as a nullable DateTime and converted through invariant-culture helpers in both
 * directions.
 */
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Intel.DSA.CommonCore.Models.Telemetry {
    [SuppressMessage("Microsoft.Design", "CA1716", Justification = "Telemetry property bag needs to use the terminology specified by the telemetry models API.")]
    public class TelemetryApplicationDetails {
        #region Private Fields

        private string _description;
        private string _guid;
        private string _version;
        private DateTime? _installDate;
        #endregion

        #region Public Properties

        /// <summary>
        /// IsNullable = true makes XmlSerializer write a null value as an element marked xsi:nil
        /// instead of leaving the element out.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Description {
            get => this._description;
            // Newlines are removed before truncating, so the 100-character limit counts the
            // flattened text.
            set => this._description = value != null
                ? Extensions.Truncate(Extensions.RemoveNewLines(value), 100)
                : null;
        }

        [XmlElement(IsNullable = true)]
        public string GUID {
            get => this._guid;
            // 38 characters fit a braced GUID, for example "{" plus 36 plus "}".
            set => this._guid = value != null
                ? Extensions.Truncate(Extensions.RemoveNewLines(value), 38)
                : null;
        }

        [XmlElement(IsNullable = true)]
        public string Version {
            get => this._version;
            // Version is limited to 20 characters after newlines are removed.
            set => this._version = value != null
                ? Extensions.Truncate(Extensions.RemoveNewLines(value), 20)
                : null;
        }

        [XmlElement(IsNullable = true)]
        public string InstallDate {
            // The date is stored as DateTime? and exposed as an invariant-culture string so it
            // serializes the same way on every locale.
            get => _installDate.HasValue ? Helpers.Common.GetInvariantDateString(_installDate.Value) : null;
            // Assigning null clears the stored date, so the getter then returns null.
            set => _installDate = value != null ? Helpers.Common.GetInvariantDate(value) : default(DateTime?);
            }

        public List<TelemetryProperty> Properties { get; set; }
        #endregion

        #region Constructors

        public TelemetryApplicationDetails() {
            // The list is created here so callers can add properties without a null check, but the
            // public setter can still replace it with null.
            Properties = new List<TelemetryProperty>();
        }
        #endregion
    }
}
