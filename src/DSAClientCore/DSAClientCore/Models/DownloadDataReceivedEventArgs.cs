/*
 * Event data and handler delegate for download progress. Each event carries an update id with the
 * bytes received and the total size; the internal constructor sets all three, but the setters stay
 * writable.
 */
using System;

namespace DSAClientCore.Models
{
    internal class DownloadDataReceivedEventArgs : EventArgs
    {
        internal DownloadDataReceivedEventArgs(int updateId, long bytesReceived, long totalSize)
        {
            UpdateId = updateId;
            BytesReceived = bytesReceived;
            TotalSize = totalSize;
        }

        internal int UpdateId { get; set; }
        internal long BytesReceived { get; set; }
        internal long TotalSize { get; set; }
    }

    internal delegate void DownloadDataReceivedEvent(object sender, DownloadDataReceivedEventArgs e);
}
