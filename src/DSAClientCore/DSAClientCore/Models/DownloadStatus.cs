using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// The progress of one update's download, as the download manager keeps it.
    /// </summary>
    public class DownloadStatus
    {
        /// <summary>
        /// Gets or sets the update id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the size of the file in bytes.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the bytes of the file written so far, those kept from an earlier run
        /// included.
        /// </summary>
        public long BytesDownloaded { get; set; }

        /// <summary>
        /// Gets or sets the state of the download.
        /// </summary>
        public DownloadState Status { get; set; }
    }
}
