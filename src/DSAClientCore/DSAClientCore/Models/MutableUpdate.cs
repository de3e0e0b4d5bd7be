using System.Collections.Generic;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using Intel.DSA.CommonCore.Helpers;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Editable form of an update, filled from a software configuration or copied from an
    /// UpdateInstall, then turned into an UpdateDownload or UpdateInstall snapshot. The three
    /// telemetry lists are get-only, so every constructor must create them; object initializers can
    /// only add to them, never replace them.
    /// </summary>
    public class MutableUpdate
    {
        /// <summary>
        /// Creates the empty lists so the factory methods can add to TelemetryMatchingHardware and
        /// AssociatedIdentifiers without a null check. InstallMode starts at Default.
        /// </summary>
        public MutableUpdate()
        {
            TelemetryMatchingHardware = new List<string>();
            TelemetryMatchingSoftware = new List<string>();
            TelemetryAdditionalMatching = new List<string>();
            AssociatedIdentifiers = new List<string>();
            InstallMode = InstallMode.Default;
        }

        /// <summary>
        /// Builds a driver update from the configuration's picked file. The configuration and its
        /// PickedFile must be non-null, since several fields are read from PickedFile.
        /// </summary>
        public static MutableUpdate CreateDriverUpdate(SoftwareConfiguration configuration, string version, string versionNoMask, string localizedReleaseDate, bool isDownloaded, string firstHardwareId, ComponentCategory componentCategory)
        {
            // The parameterless constructor runs before this initializer, so the lists already
            // exist when the hardware ID is added below.
            var mutableUpdate = new MutableUpdate
            {
                Id = configuration.Id,
                GroupId = configuration.GroupId,
                Name = configuration.Name,
                Description = configuration.Details,
                Version = version,
                Size = configuration.PickedFile.Size,
                ReleaseDate = localizedReleaseDate,
                IsDownloaded = isDownloaded,
                DownloadUrl = configuration.PickedFile.Url,
                VersionNoMask = versionNoMask,
                ExtendedDetails = configuration.ExtendedDetails,
                FileName = configuration.PickedFile.Name,
                Hash = configuration.PickedFile.Hash,
                ForceReboot = configuration.ForceReboot,
                InstallOptions = configuration.InstallOptions,
                ConfigurationVersion = configuration.Version,
                PackageUrl = configuration.Url,
                ComponentCategory = componentCategory,
                IsBeta = configuration.IsBeta,
                AllowSilentInstallation = configuration.AllowSilentInstallation,
                TelemetryReleaseDate = Common.GetInvariantDateString(configuration.DisplayReleaseDate),
                TelemetryComponentType = componentCategory.ToString("D"),
                InstallMode = InstallMode.Default,
                InstallKind = InstallKind.Driver
            };

            // Only the first hardware ID is recorded for telemetry; a null value is still added as
            // an entry.
            mutableUpdate.TelemetryMatchingHardware.Add(firstHardwareId);

            return mutableUpdate;
        }

        /// <summary>
        /// General constructor for any install kind. Unlike the factories it does not take a
        /// hardware ID, so all matching lists start empty and the caller fills them.
        /// </summary>
        public MutableUpdate(SoftwareConfiguration configuration, string version, string versionNoMask, string localizedReleaseDate, bool isDownloaded, ComponentCategory componentCategory, InstallKind installKind)
        {
            Id = configuration.Id;
            GroupId = configuration.GroupId;
            Name = configuration.Name;
            Description = configuration.Details;
            Version = version;
            Size = configuration.PickedFile.Size;
            ReleaseDate = localizedReleaseDate;
            IsDownloaded = isDownloaded;
            DownloadUrl = configuration.PickedFile.Url;
            VersionNoMask = versionNoMask;
            ExtendedDetails = configuration.ExtendedDetails;
            FileName = configuration.PickedFile.Name;
            Hash = configuration.PickedFile.Hash;
            ForceReboot = configuration.ForceReboot;
            InstallOptions = configuration.InstallOptions;
            ConfigurationVersion = configuration.Version;
            PackageUrl = configuration.Url;
            ComponentCategory = componentCategory;
            IsBeta = configuration.IsBeta;
            AllowSilentInstallation = configuration.AllowSilentInstallation;
            TelemetryReleaseDate = Common.GetInvariantDateString(configuration.DisplayReleaseDate);
            TelemetryComponentType = componentCategory.ToString("D");

            // These lists are built here because this constructor does not chain to the
            // parameterless one; dropping them would leave get-only lists null for good.
            TelemetryMatchingHardware = new List<string>();
            TelemetryMatchingSoftware = new List<string>();
            TelemetryAdditionalMatching = new List<string>();
            AssociatedIdentifiers = new List<string>();
            InstallMode = InstallMode.Default;
            InstallKind = installKind;
        }

        /// <summary>
        /// Builds a firmware update for a detected SSD. It sets no Size, DownloadUrl, FileName or
        /// Hash, so those stay at their defaults, and UseLaunchMessage is always true for this
        /// kind.
        /// </summary>
        public static MutableUpdate CreateFirmwareUpdate(SoftwareConfiguration ssdFirmwareConfiguration, DetectedIntelSsd detectedIntelSsd, string version, string versionNoMask, string localizedReleaseDate, ComponentCategory componentCategory)
        {
            var mutableUpdate = new MutableUpdate
            {
                Id = ssdFirmwareConfiguration.Id,
                GroupId = ssdFirmwareConfiguration.GroupId,
                Name = detectedIntelSsd.DeviceNameDisplay,
                Version = version,
                ReleaseDate = localizedReleaseDate,
                VersionNoMask = versionNoMask,
                UseLaunchMessage = true,
                ConfigurationVersion = ssdFirmwareConfiguration.Version,
                PackageUrl = ssdFirmwareConfiguration.Url,
                ComponentCategory = componentCategory,
                IsBeta = ssdFirmwareConfiguration.IsBeta,
                AllowSilentInstallation = ssdFirmwareConfiguration.AllowSilentInstallation,
                TelemetryInstalledVersion = detectedIntelSsd.InstalledFirmwareVersion,
                TelemetryReleaseDate = Common.GetInvariantDateString(ssdFirmwareConfiguration.DisplayReleaseDate),
                TelemetryComponentType = componentCategory.ToString("D"),
                InstallMode = InstallMode.Default,
                InstallKind = InstallKind.Firmware,
            };

            // A failure in GetModel is swallowed so the update is still built; the matching
            // hardware list simply stays empty.
            try
            {
                mutableUpdate.TelemetryMatchingHardware.Add(detectedIntelSsd.GetModel());
            }
            catch
            {
            }

            //The device id is added to the associated identifiers so that a block check
            //can also be done against the SSD device itself.
            mutableUpdate.AssociatedIdentifiers.Add(detectedIntelSsd.Device.DeviceId);

            return mutableUpdate;
        }

        /// <summary>
        /// Copies an UpdateInstall back into editable form. The telemetry lists are copied into new
        /// lists, so later edits here do not reach the source's read-only collections.
        /// </summary>
        public MutableUpdate(UpdateInstall updateToInstall)
        {

            this.Id = updateToInstall.Id;
            this.GroupId = updateToInstall.GroupId;
            this.Name = updateToInstall.Name;
            this.Description = updateToInstall.Description;
            this.Version = updateToInstall.Version;
            this.Size = updateToInstall.Size;
            this.ReleaseDate = updateToInstall.ReleaseDate;
            this.IsDownloaded = updateToInstall.IsDownloaded;
            this.IsBlocked = updateToInstall.IsBlocked;
            this.UseLaunchMessage = updateToInstall.ShowLaunchMessage;
            this.LaunchMessage = updateToInstall.LaunchMessage;
            this.IsIgccUpdate = updateToInstall.IsIgccUpdate;
            this.DownloadUrl = updateToInstall.DownloadUrl;
            this.VersionNoMask = updateToInstall.VersionNoMask;
            this.ExtendedDetails = updateToInstall.ExtendedDetails;
            this.FileName = updateToInstall.FileName;
            this.Hash = updateToInstall.Hash;
            this.ShowMessagePreExpand = updateToInstall.ShowMessagePreExpand;
            this.PreExpandMessageTitle = updateToInstall.PreExpandMessageTitle;
            this.PreExpandMessageContent = updateToInstall.PreExpandMessageContent;
            this.InstallOptInLabel = updateToInstall.InstallOptInLabel;
            this.ForceReboot = updateToInstall.ForceReboot;
            this.InstallationStatus = updateToInstall.InstallationStatus;
            this.InstallOptions = updateToInstall.InstallOptions;
            // AssociatedIdentifiers and RegistryChanges are taken by reference, so changes to them
            // here are shared with the UpdateInstall they came from.
            this.AssociatedIdentifiers = updateToInstall.AssociatedIdentifiers;
            this.IsHidden = updateToInstall.IsHidden;
            this.HiddenDuration = updateToInstall.HiddenDuration;
            this.HiddenUntil = updateToInstall.HiddenUntil;
            this.ConfigurationVersion = updateToInstall.ConfigurationVersion;
            this.PackageUrl = updateToInstall.PackageUrl;
            this.ComponentCategory = updateToInstall.ComponentCategory;
            this.IsBeta = updateToInstall.IsBeta;
            this.AllowSilentInstallation = updateToInstall.AllowSilentInstallation;
            this.LastDownloadSuccessful = updateToInstall.LastDownloadSuccessful;
            this.TelemetryReleaseDate = updateToInstall.TelemetryReleaseDate;
            this.TelemetryComponentType = updateToInstall.TelemetryComponentType;
            this.TelemetryInstalledVersion = updateToInstall.TelemetryInstalledVersion;
            this.TelemetryInstalledDate = updateToInstall.TelemetryInstalledDate;
            this.TelemetryDownloadAction = updateToInstall.TelemetryDownloadAction;
            this.TelemetryInstallAction = updateToInstall.TelemetryInstallAction;
            this.TelemetryMatchingHardware = new List<string>(updateToInstall.TelemetryMatchingHardware);
            this.TelemetryMatchingSoftware = new List<string>(updateToInstall.TelemetryMatchingSoftware);
            this.TelemetryAdditionalMatching = new List<string>(updateToInstall.TelemetryAdditionalMatching);
            this.InstallMode = updateToInstall.InstallMode;
            this.InstallKind = updateToInstall.InstallKind;
            this.RegistryChanges = updateToInstall.RegistryChanges;
        }

        /// <summary>
        /// Builds a BIOS update. AssociatedIdentifiers is replaced with a fresh empty list, and no
        /// matching hardware is recorded.
        /// </summary>
        public static MutableUpdate CreateBiosUpdate(SoftwareConfiguration configuration, string version, string versionNoMask, string localizedReleaseDate, bool isDownloaded, ComponentCategory componentCategory)
        {
            return new MutableUpdate
            {
                Id = configuration.Id,
                GroupId = configuration.GroupId,
                Name = configuration.Name,
                Description = configuration.Details,
                Version = version,
                Size = configuration.PickedFile.Size,
                ReleaseDate = localizedReleaseDate,
                IsDownloaded = isDownloaded,
                DownloadUrl = configuration.PickedFile.Url,
                VersionNoMask = versionNoMask,
                ExtendedDetails = configuration.ExtendedDetails,
                AssociatedIdentifiers = new List<string>(),
                PackageUrl = configuration.Url,
                IsBeta = configuration.IsBeta,
                AllowSilentInstallation = configuration.AllowSilentInstallation,
                Hash = configuration.PickedFile.Hash,
                FileName = configuration.PickedFile.Name,
                TelemetryReleaseDate = Common.GetInvariantDateString(configuration.DisplayReleaseDate),
                TelemetryComponentType = componentCategory.ToString("D"),
                ForceReboot = configuration.ForceReboot,
                InstallOptions = configuration.InstallOptions,
                ConfigurationVersion = configuration.Version,
                InstallMode = InstallMode.Default,
                ComponentCategory = componentCategory,
                InstallKind = InstallKind.Bios
            };
        }

        /// <summary>
        /// Builds a software update from rules. IsDownloaded is always false here whatever the file
        /// state, so the caller decides on download separately.
        /// </summary>
        public static MutableUpdate CreateRulesSoftwareUpdate(SoftwareConfiguration configuration, string version, string versionNoMask, string localizedReleaseDate, ComponentCategory componentCategory)
        {
            return new MutableUpdate
            {
                Id = configuration.Id,
                GroupId = configuration.GroupId,
                Name = configuration.Name,
                Description = configuration.Details,
                Version = version,
                Size = configuration.PickedFile.Size,
                ReleaseDate = localizedReleaseDate,
                IsDownloaded = false,
                DownloadUrl = configuration.PickedFile.Url,
                VersionNoMask = versionNoMask,
                ExtendedDetails = configuration.ExtendedDetails,
                AssociatedIdentifiers = new List<string>(),
                PackageUrl = configuration.Url,
                IsBeta = configuration.IsBeta,
                AllowSilentInstallation = configuration.AllowSilentInstallation,
                Hash = configuration.PickedFile.Hash,
                FileName = configuration.PickedFile.Name,
                TelemetryReleaseDate = Common.GetInvariantDateString(configuration.DisplayReleaseDate),
                TelemetryComponentType = componentCategory.ToString("D"),
                ForceReboot = configuration.ForceReboot,
                InstallOptions = configuration.InstallOptions,
                ConfigurationVersion = configuration.Version,
                InstallMode = InstallMode.Default,
                ComponentCategory = componentCategory,
                InstallKind = InstallKind.Software
            };
        }


        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the group ID.
        /// </summary>
        /// <value>
        /// The group ID.
        /// </value>
        public string GroupId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the release date.
        /// </summary>
        public string ReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file is been downloaded.
        /// </summary>
        public bool IsDownloaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file is been blocked.
        /// </summary>
        public bool IsBlocked { get; set; }

        /// <summary>
        /// Gets or sets whether the launch messages should appear, disregarding a strict DSA_SHOW_TOAST setting.
        /// </summary>
        public bool UseLaunchMessage { get; set; }

        /// <summary>
        /// Gets or sets the launchMessage.
        /// </summary>
        public string LaunchMessage { get; set; }

        /// <summary>
        /// Gets or sets whether this update is from IGCC.
        /// </summary>
        public bool IsIgccUpdate { get; set; }

        /// <summary>
        /// Gets or sets whether this update is a beta update.
        /// </summary>
        public bool IsBeta { get; set; }

        /// <summary>
        /// Gets or sets whether this update is eligible for silent installation.
        /// </summary>
        public bool AllowSilentInstallation { get; set;}

        /// <summary>
        /// Gets or sets the download URL.
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// Gets or sets the version with no mask.
        /// </summary>
        public string VersionNoMask { get; set; }

        /// <summary>
        /// Gets or sets the extended details.
        /// </summary>
        public string ExtendedDetails { get; set; }

        /// <summary>
        /// Gets or sets the name of the downloaded file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the downloaded file's hash.
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Gets or sets the value for whether/how the message content should automatically display before expanding details.
        /// </summary>
        public PreExpandMessageType ShowMessagePreExpand { get; set; }

        /// <summary>
        /// Gets or sets the pre-expand message title.
        /// </summary>
        public string PreExpandMessageTitle { get; set; }

        /// <summary>
        /// Gets or sets the pre-expand message content.
        /// </summary>
        public string PreExpandMessageContent { get; set; }

        /// <summary>
        /// Gets or sets the name for the opt-in controls.
        /// </summary>
        public string InstallOptInLabel { get; set; }

        /// <summary>
        /// Gets or sets whether a force reboot should follow this update.
        /// </summary>
        public bool ForceReboot { get; set; }

        /// <summary>
        /// Gets or sets the installation status.
        /// </summary>
        public InstallationStatus InstallationStatus { get; set; }

        /// <summary>
        /// Gets or sets any additional options that will be passed to the update file during installation.
        /// </summary>
        public string InstallOptions { get; set; }

        /// <summary>
        /// Gets or sets the telemetry release date.
        /// </summary>
        public string TelemetryReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets the telemetry component type.
        /// </summary>
        public string TelemetryComponentType { get; set; }

        /// <summary>
        /// Gets or sets the telemetry installed version.
        /// </summary>
        public string TelemetryInstalledVersion { get; set; }

        /// <summary>
        /// Gets or sets the telemetry installed date.
        /// </summary>
        public string TelemetryInstalledDate { get; set; }

        /// <summary>
        /// Gets or sets the telemetry download action.
        /// </summary>
        public TelemetryEventUpdateAction TelemetryDownloadAction { get; set; }

        /// <summary>
        /// Gets or sets the telemetry install action.
        /// </summary>
        public TelemetryEventUpdateAction TelemetryInstallAction { get; set; }

        /// <summary>
        /// Gets the telemetry matching hardware.
        /// </summary>
        public List<string> TelemetryMatchingHardware { get; }

        /// <summary>
        /// Gets the telemetry matching software.
        /// </summary>
        public List<string> TelemetryMatchingSoftware { get; }

        /// <summary>
        /// Gets the telemetry additional matching.
        /// </summary>
        public List<string> TelemetryAdditionalMatching { get; }

        /// <summary>
        /// Gets or sets the identifiers associated with this update (allows us to do a block check on these values).
        /// </summary>
        public List<string> AssociatedIdentifiers { get; set; }

        /// <summary>
        /// Gets or sets whether this update is hidden for this specific entity.
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets the hidden duration value configured for this update (this could be null).
        /// </summary>
        public string HiddenDuration { get; set; }

        /// <summary>
        /// Gets or sets the hidden until date configured for this update (this could be null).
        /// </summary>
        public string HiddenUntil { get; set; }

        /// <summary>
        /// Gets or sets the configuration version for this update.
        /// </summary>
        /// <value>
        /// The configuration version.
        /// </value>
        internal string ConfigurationVersion { get; set; }

        /// <summary>
        /// Gets or sets the package URL.
        /// </summary>
        public string PackageUrl { get; set; }

        /// <summary>
        /// Gets or sets the install mode.
        /// </summary>
        public InstallMode InstallMode { get; set; }

        /// <summary>
        /// Gets or sets the install kind.
        /// </summary>
        public InstallKind InstallKind { get; set; }

        /// <summary>
        /// Gets or sets the component category.
        /// </summary>
        public ComponentCategory ComponentCategory { get; set; }

        /// <summary>
        /// Gets or sets the registry changes.
        /// </summary>
        public List<RegistryChange> RegistryChanges { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the last download was successful (used for ready to download).
        /// </summary>
        public bool? LastDownloadSuccessful { get; set; } 
    }
}
