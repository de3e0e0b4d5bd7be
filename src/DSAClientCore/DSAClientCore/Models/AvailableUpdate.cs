using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// One update of the scan results, as the client shows it.
    /// </summary>
    public class AvailableUpdate
    {
        /// <summary>
        /// Gets or sets the package id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the package's group.
        /// </summary>
        public string GroupId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the extended details.
        /// </summary>
        public string LongDescription { get; set; }

        /// <summary>
        /// Gets or sets the version to show (display mask applied).
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the localized release date.
        /// </summary>
        public string ReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets the size of the file in bytes.
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets whether a rule blocks the update.
        /// </summary>
        public bool IsBlockedByDependency { get; set; }

        /// <summary>
        /// Gets or sets whether the file is already in the downloads directory.
        /// </summary>
        public bool PreviouslyDownloaded { get; set; }

        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets the text saying until when the update is hidden.
        /// </summary>
        public string HiddenUntil { get; set; }

        public bool IsBeta { get; set; }

        public bool IsIgccUpdate { get; set; }

        public bool ShowLaunchMessage { get; set; }

        public string LaunchMessage { get; set; }

        public PreExpandMessageType ShowMessagePreExpand { get; set; }

        public string PreExpandMessageTitle { get; set; }

        public string PreExpandMessageContent { get; set; }

        public string InstallOptInLabel { get; set; }

        /// <summary>
        /// Gets or sets the URL of the file.
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// Gets or sets the URL of the package's page.
        /// </summary>
        public string DcRecordUrl { get; set; }
    }
}
