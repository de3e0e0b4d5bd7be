/*
 * A stored download: payload id, file name, content bytes, server Last-Modified and time of last
 * retrieval.
 */
using System;

namespace DSAClientCore.Models
{
    public class DownloadCache
    {
        public string PayloadId { get; set; }
        public string FileName { get; set; }
        public DateTimeOffset LastModified { get; set; }
        public DateTimeOffset LastRetrieved { get; set; }
        public byte[] Content { get; set; }
    }
}
