namespace DSAClientCore.Models
{
    /// <summary>
    /// Represents an install history entry for a pending status, which can have additional info
    /// </summary>
    public class PendingStatusInstallHistoryEntry : PersistentInstallHistoryEntry
    {
        /// <summary>
        /// Gets or sets the installation duration time in seconds
        /// </summary>
        public long InstallationDuration { get; set; }

        /// <summary>
        /// Gets or sets the update object. This is used to retrieve the install from DMV, if needed for the status report when graceful or force restart is selected 
        /// </summary>
        public UpdateInstall Update { get; set; }
    }
}
