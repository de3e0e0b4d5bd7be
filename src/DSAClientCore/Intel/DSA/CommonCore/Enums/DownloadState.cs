namespace Intel.DSA.CommonCore.Enums
{
    public enum DownloadState
    {
        Unstarted = 0,
        Failed = 1,
        Downloading = 3,
        Stopped = 4,
        Downloaded = 5,
        Cancelled = 9,
        /// <summary>
        /// Unavailable refers to the remote update storage, not to a missing cached file.
        /// </summary>
        Unavailable = 10, // refers to the remote update storage location, not to file availability in the download cache
        Timeout = 11,
        WriteError = 12,
        OutOfDiskSpace = 13,
        COMPLETED = 14,
        FAILED = 15,
        HTTP_REQUEST_ERROR = 16,
        INSUFFICIENT_DISK_SPACE = 17,
        IO_ERROR = 18,
        PAUSED = 19,
        SUSPENDED = 20,
        UPDATE_ID_ERROR = 21
    }
}
