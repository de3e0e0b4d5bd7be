using System.Collections.Generic;

namespace DSAClientCore.Models
{
    /// <summary>
    /// The progress of every download the download manager knows, as the REST API returns it.
    /// </summary>
    public class AllDownloadsStatus
    {
        /// <summary>
        /// Gets or sets one entry per download.
        /// </summary>
        public List<DownloadStatus> Downloads { get; set; }
    }
}
