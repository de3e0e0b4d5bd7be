/*
 * Property bag for one cached download: payload id, file name, last-modified and last-retrieved
 * times, and the raw content bytes.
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
