using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Serializable, read-only snapshot of an update with download and telemetry details; most
    /// members have private setters so they are fixed after construction.
    /// </summary>
    [DataContract]
    public class UpdateDownload : Update
    {
        /// <summary>
        /// The telemetry lists start empty; they are wrapped read-only so callers cannot add to
        /// them later.
        /// </summary>
        public UpdateDownload(SoftwareConfiguration configuration,
            string version,
            string versionNoMask,
            string localizedReleaseDate,
            bool isDownloaded,
            ComponentCategory componentCategory)
            : base(configuration, version, versionNoMask, localizedReleaseDate, isDownloaded)
        {
            Hash = configuration.PickedFile.Hash;
            FileName = configuration.PickedFile.Name;
            // Stores the release date in invariant form for telemetry, while the base keeps the
            // localized date for display.
            TelemetryReleaseDate = Common.GetInvariantDateString(configuration.DisplayReleaseDate);
            TelemetryComponentType = componentCategory.ToString("D");

            TelemetryMatchingHardware = new ReadOnlyCollection<string>(new List<string>());
            TelemetryMatchingSoftware = new ReadOnlyCollection<string>(new List<string>());
            TelemetryAdditionalMatching = new ReadOnlyCollection<string>(new List<string>());
        }

        /// <summary>
        /// A null MutableUpdate leaves every member here at its default, including the telemetry
        /// collections, which stay null.
        /// </summary>
        internal UpdateDownload(MutableUpdate mutableUpdate) : base(mutableUpdate)
        {
            if (mutableUpdate == null)
            {
                return;
            }

            Hash = mutableUpdate.Hash;
            FileName = mutableUpdate.FileName;
            LastDownloadSuccessful = mutableUpdate.LastDownloadSuccessful;
            TelemetryReleaseDate = mutableUpdate.TelemetryReleaseDate;
            TelemetryComponentType = mutableUpdate.TelemetryComponentType;
            TelemetryInstalledVersion = mutableUpdate.TelemetryInstalledVersion;
            TelemetryInstalledDate = mutableUpdate.TelemetryInstalledDate;
            TelemetryDownloadAction = mutableUpdate.TelemetryDownloadAction;

            // ReadOnlyCollection wraps the given list rather than copying it, so later edits to
            // the MutableUpdate's lists still show through.
            TelemetryMatchingHardware = new ReadOnlyCollection<string>(mutableUpdate.TelemetryMatchingHardware);
            TelemetryMatchingSoftware = new ReadOnlyCollection<string>(mutableUpdate.TelemetryMatchingSoftware);
            TelemetryAdditionalMatching = new ReadOnlyCollection<string>(mutableUpdate.TelemetryAdditionalMatching);
        }

        /// <summary>
        /// Gets the name of the downloaded file.
        /// </summary>
        [DataMember]
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the downloaded file's hash.
        /// </summary>
        [DataMember]
        public string Hash { get; private set; }

        /// <summary>Gets the telemetry release date.</summary>
        [DataMember]
        public string TelemetryReleaseDate { get; private set; }

        /// <summary>Gets the telemetry component type.</summary>
        [DataMember]
        public string TelemetryComponentType { get; private set; }

        /// <summary>Gets the telemetry installed version.</summary>
        [DataMember]
        public string TelemetryInstalledVersion { get; private set; }

        /// <summary>Gets the telemetry installed date.</summary>
        [DataMember]
        public string TelemetryInstalledDate { get; private set; }

        /// <summary>Gets or sets the telemetry download action.</summary>
        [DataMember]
        public TelemetryEventUpdateAction TelemetryDownloadAction { get; set; }

        /// <summary>Gets the telemetry matching hardware.</summary>
        [DataMember]
        public ReadOnlyCollection<string> TelemetryMatchingHardware { get; private set; }

        /// <summary>Gets the telemetry matching software.</summary>
        [DataMember]
        public ReadOnlyCollection<string> TelemetryMatchingSoftware { get; private set; }

        /// <summary>Gets the telemetry additional matching.</summary>
        [DataMember]
        public ReadOnlyCollection<string> TelemetryAdditionalMatching { get; private set; }

        /// <summary>
        /// Gets or sets whether the last download was successful (used for Ready to Download).
        /// This value is ignored by the DataContractJsonSerializer.
        /// </summary>
        [IgnoreDataMember]
        public bool? LastDownloadSuccessful { get; set; }
    }
}
