using System.Collections.Generic;
using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// What the results show of one update: the package, its version and file, and whether it is
    /// downloaded, blocked or hidden. It is fixed once built, except that the download state can
    /// be set again when the downloads directory is checked; <see cref="UpdateDownload"/> and
    /// <see cref="UpdateInstall"/> add what downloading and installing need.
    /// </summary>
    [DataContract]
    public class Update
    {
        /// <summary>
        /// Takes the package details from the configuration and its picked file, which must be
        /// set. No identifiers are associated yet.
        /// </summary>
        public Update(SoftwareConfiguration configuration, string version, string versionNoMask, string localizedReleaseDate, bool isDownloaded)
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
            PackageUrl = configuration.Url;
            IsBeta = configuration.IsBeta;
            AssociatedIdentifiers = new List<string>();
        }

        /// <summary>
        /// Copies the editable form. A null argument leaves every member at its default. The
        /// associated identifiers are taken by reference, as the derived types take the registry
        /// changes.
        /// </summary>
        public Update(MutableUpdate mutableUpdate)
        {
            if (mutableUpdate == null)
            {
                return;
            }

            Id = mutableUpdate.Id;
            GroupId = mutableUpdate.GroupId;
            Name = mutableUpdate.Name;
            Description = mutableUpdate.Description;
            Version = mutableUpdate.Version;
            Size = mutableUpdate.Size;
            ReleaseDate = mutableUpdate.ReleaseDate;
            IsDownloaded = mutableUpdate.IsDownloaded;
            IsBlocked = mutableUpdate.IsBlocked;
            ShowLaunchMessage = mutableUpdate.UseLaunchMessage;
            LaunchMessage = mutableUpdate.LaunchMessage;
            IsIgccUpdate = mutableUpdate.IsIgccUpdate;
            DownloadUrl = mutableUpdate.DownloadUrl;
            VersionNoMask = mutableUpdate.VersionNoMask;
            ExtendedDetails = mutableUpdate.ExtendedDetails;
            ShowMessagePreExpand = mutableUpdate.ShowMessagePreExpand;
            PreExpandMessageTitle = mutableUpdate.PreExpandMessageTitle;
            PreExpandMessageContent = mutableUpdate.PreExpandMessageContent;
            InstallOptInLabel = mutableUpdate.InstallOptInLabel;
            AssociatedIdentifiers = mutableUpdate.AssociatedIdentifiers;
            IsHidden = mutableUpdate.IsHidden;
            HiddenDuration = mutableUpdate.HiddenDuration;
            HiddenUntil = mutableUpdate.HiddenUntil;
            PackageUrl = mutableUpdate.PackageUrl;
            IsBeta = mutableUpdate.IsBeta;
        }

        /// <summary>
        /// Gets the package id.
        /// </summary>
        [DataMember]
        public int Id { get; private set; }

        /// <summary>
        /// Gets the id of the group of packages this one belongs to.
        /// </summary>
        [DataMember]
        public string GroupId { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the version to show (display mask applied).
        /// </summary>
        [DataMember]
        public string Version { get; private set; }

        /// <summary>
        /// Gets the size of the file in bytes.
        /// </summary>
        [DataMember]
        public long Size { get; private set; }

        /// <summary>
        /// Gets the release date, localized for the session's language.
        /// </summary>
        [DataMember]
        public string ReleaseDate { get; private set; }

        /// <summary>
        /// Gets or sets whether the file is in the downloads directory, whole and with its hash.
        /// </summary>
        [DataMember]
        public bool IsDownloaded { get; set; }

        /// <summary>
        /// Gets whether a rule blocks this update.
        /// </summary>
        [DataMember]
        public bool IsBlocked { get; private set; }

        /// <summary>
        /// Gets whether the launch message is shown.
        /// </summary>
        [DataMember]
        public bool ShowLaunchMessage { get; private set; }

        /// <summary>
        /// Gets the launch message.
        /// </summary>
        [DataMember]
        public string LaunchMessage { get; private set; }

        /// <summary>
        /// Gets whether this update is from IGCC.
        /// </summary>
        [DataMember]
        public bool IsIgccUpdate { get; private set; }

        /// <summary>
        /// Gets the URL of the file.
        /// </summary>
        [DataMember]
        public string DownloadUrl { get; private set; }

        /// <summary>
        /// Gets the version without the display mask.
        /// </summary>
        [DataMember]
        public string VersionNoMask { get; private set; }

        /// <summary>
        /// Gets the extended details.
        /// </summary>
        [DataMember]
        public string ExtendedDetails { get; private set; }

        /// <summary>
        /// Gets whether and how the message shows before the details are expanded.
        /// </summary>
        [DataMember]
        public PreExpandMessageType ShowMessagePreExpand { get; private set; }

        /// <summary>
        /// Gets the pre-expand message title.
        /// </summary>
        [DataMember]
        public string PreExpandMessageTitle { get; private set; }

        /// <summary>
        /// Gets the pre-expand message content.
        /// </summary>
        [DataMember]
        public string PreExpandMessageContent { get; private set; }

        /// <summary>
        /// Gets the label of the opt-in control.
        /// </summary>
        [DataMember]
        public string InstallOptInLabel { get; private set; }

        /// <summary>
        /// Gets the identifiers (device ids) this update applies to.
        /// </summary>
        [DataMember]
        public List<string> AssociatedIdentifiers { get; private set; }

        /// <summary>
        /// Gets whether the user has hidden this update.
        /// </summary>
        [DataMember]
        public bool IsHidden { get; private set; }

        /// <summary>
        /// Gets the duration the update is hidden for, or null.
        /// </summary>
        [DataMember]
        public string HiddenDuration { get; private set; }

        /// <summary>
        /// Gets the text saying until when the update is hidden, or null.
        /// </summary>
        [DataMember]
        public string HiddenUntil { get; private set; }

        /// <summary>
        /// Gets the URL of the package's page.
        /// </summary>
        [DataMember]
        public string PackageUrl { get; private set; }

        /// <summary>
        /// Gets whether this is a beta update.
        /// </summary>
        [DataMember]
        public bool IsBeta { get; private set; }
    }
}
