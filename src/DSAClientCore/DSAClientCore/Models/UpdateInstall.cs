using System.Collections.Generic;
using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Serializable snapshot that adds install details on top of the download data.
    /// </summary>
    [DataContract]
    public class UpdateInstall : UpdateDownload
    {
        /// <summary>
        /// Used for registry-change updates: InstallKind is always Reg and the given registry
        /// changes are kept as passed.
        /// </summary>
        public UpdateInstall(SoftwareConfiguration configuration,
            string version,
            string versionNoMask,
            string localizedReleaseDate,
            bool isDownloaded,
            ComponentCategory componentCategory,
            List<RegistryChange> registryChanges)
            : base(configuration, version, versionNoMask, localizedReleaseDate, isDownloaded, componentCategory)
        {
            ForceReboot = configuration.ForceReboot;
            InstallOptions = configuration.InstallOptions;
            ConfigurationVersion = configuration.Version;
            InstallMode = InstallMode.Default;
            ComponentCategory = componentCategory;
            InstallKind = InstallKind.Reg;
            RegistryChanges = registryChanges;
            AllowSilentInstallation = configuration.AllowSilentInstallation;
        }

        /// <summary>
        /// Same null rule as the base: a null argument leaves all install members at their
        /// defaults.
        /// </summary>
        public UpdateInstall(MutableUpdate mutableUpdate) : base(mutableUpdate)
        {
            if (mutableUpdate == null)
            {
                return;
            }

            ForceReboot = mutableUpdate.ForceReboot;
            InstallationStatus = mutableUpdate.InstallationStatus;
            InstallOptions = mutableUpdate.InstallOptions;
            ConfigurationVersion = mutableUpdate.ConfigurationVersion;
            TelemetryInstallAction = mutableUpdate.TelemetryInstallAction;
            InstallMode = mutableUpdate.InstallMode;
            ComponentCategory = mutableUpdate.ComponentCategory;
            InstallKind = mutableUpdate.InstallKind;
            // The registry change list is shared with the MutableUpdate, not copied.
            RegistryChanges = mutableUpdate.RegistryChanges;
            AllowSilentInstallation = mutableUpdate.AllowSilentInstallation;
        }

        /// <summary>
        /// Same as the registry constructor but with the install kind chosen by the caller and no
        /// registry changes set, so RegistryChanges stays null.
        /// </summary>
        internal UpdateInstall(SoftwareConfiguration configuration,
            string version,
            string versionNoMask,
            string localizedReleaseDate,
            bool isDownloaded,
            ComponentCategory componentCategory,
            InstallKind installKind)
            : base(configuration, version, versionNoMask, localizedReleaseDate, isDownloaded, componentCategory)
        {
            ForceReboot = configuration.ForceReboot;
            InstallOptions = configuration.InstallOptions;
            ConfigurationVersion = configuration.Version;
            InstallMode = InstallMode.Default;
            ComponentCategory = componentCategory;
            InstallKind = installKind;
            AllowSilentInstallation = configuration.AllowSilentInstallation;
        }

        /// <summary>
        /// Gets a value indicating whether a force reboot should follow this update.
        /// </summary>
        [DataMember]
        public bool ForceReboot { get; private set; }

        /// <summary>
        /// Gets or sets the installation status.
        /// </summary>
        [DataMember]
        public InstallationStatus InstallationStatus { get; set; }

        /// <summary>
        /// Gets any additional options that will be passed to the update file during installation.
        /// </summary>
        [DataMember]
        public string InstallOptions { get; private set; }

        /// <summary>
        /// Gets the configuration version for this update.
        /// </summary>
        /// <value>
        /// The configuration version.
        /// </value>
        [DataMember]
        public string ConfigurationVersion { get; private set; }

        /// <summary>Gets or sets the telemetry install action.</summary>
        [DataMember]
        public TelemetryEventUpdateAction TelemetryInstallAction { get; set; }

        /// <summary>
        /// Gets or sets the install mode.
        /// </summary>
        [DataMember]
        public InstallMode InstallMode { get; set; }

        /// <summary>
        /// Gets or sets the component category.
        /// </summary>
        /// <value>
        /// The component category.
        /// </value>
        [DataMember]
        public ComponentCategory ComponentCategory { get; set; }

        /// <summary>
        /// Gets or sets the install kind.
        /// </summary>
        [DataMember]
        public InstallKind InstallKind { get; set; }

        /// <summary>
        /// Gets or sets the registry changes.
        /// </summary>
        [DataMember]
        public List<RegistryChange> RegistryChanges { get; set; }

        /// <summary>
        /// Gets or sets whether this update is eligible for silent installation.
        /// </summary>
        [DataMember]
        public bool AllowSilentInstallation { get; set;}
    }
}
