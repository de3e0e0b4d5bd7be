namespace DSAExternalService.ClientModels
{
    /// <summary>
    /// Update details for one device. When no matching available update exists, only Id, IsUpdate
    /// and Is4Id are set.
    /// </summary>
    public class AvailableUpdate
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string UnmodifiedVersion { get; set; }
        public string ReleaseDate { get; set; }
        public long FileSize { get; set; }
        public string Description { get; set; }
        public string ExtendedDescription { get; set; }
        /// <summary>
        /// False when the device's update id had no matching available update.
        /// </summary>
        public bool IsUpdate { get; set; }
        public bool UpdateAllowed { get; set; }
        public bool Is4Id { get; set; }
        public bool IsBlockedByDependency { get; set; }
        public bool PreviouslyDownloaded { get; set; }
        public bool ShowMessagePreInstall { get; set; }
        public string PreInstallMessage { get; set; }
        /// <summary>
        /// True exactly when Is4Id is true for a matched update.
        /// </summary>
        public bool RequirePreInstallOptIn { get; set; }

        // These properties are not expected to be populated in the results of GetProductsAndDownloads. They are meant to be included in the request of the StartDownload function
        public uint LearnMoreRecordId { get; set; }
        public string DownloadUrl { get; set; }
        public string DcRecordUrl { get; set; }
    }
}
