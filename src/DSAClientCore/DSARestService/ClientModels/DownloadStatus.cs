namespace DSARestService.ClientModels
{
    /// <summary>
    /// One entry per record in the session's download progress, built by DownloadProgress; Status
    /// carries the numeric value of the session's status enum.
    /// </summary>
    public class DownloadStatus
    {
        /// <summary>
        /// Record id narrowed from the session's key with an unchecked cast.
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// size of the download in bytes
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// current bytes downloaded (from the start of the current download, not including retries/resumes)
        /// </summary>
        public long BytesDownloaded { get; set; }

        /// <summary>
        /// 0 -> in progress (preparing, downloading, verifying, etc)
        /// 1 -> succeeded
        /// 2 -> failed
        /// 3 -> canceled
        /// </summary>
        public int Status { get; set; }
    }
}
