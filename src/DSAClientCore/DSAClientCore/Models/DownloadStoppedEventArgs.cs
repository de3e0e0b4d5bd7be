/*
 * Event data and handler delegate for a stopped download, carrying the update id and the final
 * DownloadState. Duration and BytesReceived default to 0 when the caller omits them, so a zero can
 * also mean the value was not supplied.
 */
using System;
using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    internal class DownloadStoppedEventArgs : EventArgs
    {
        internal DownloadStoppedEventArgs(int updateId, DownloadState stoppedState, long duration = 0, long bytesReceived = 0)
        {
            UpdateId = updateId;
            Status = stoppedState;
            Duration = duration;
            BytesReceived = bytesReceived;
        }
        internal long Duration { get; set; }
        internal long BytesReceived { get; set; }
        internal int UpdateId { get; set; }
        internal DownloadState Status { get; set; }
    }

    internal delegate void DownloadStoppedEvent(object sender, DownloadStoppedEventArgs e);
}
