using System;
using System.Net;

namespace DSAClientCore.Models
{
    /// <summary>
    /// When unset, LastModified is DateTimeOffset.MinValue and Status is 0. Nothing here ties
    /// Content to Status.
    /// </summary>
    public class DownloadWrapper
    {
        /// <summary>
        /// Content of the download as a byte[]
        /// </summary>
        public byte[] Content { get; set; }

        /// <summary>
        /// Time associated with the Last-Modified header
        /// </summary>
        public DateTimeOffset LastModified { get; set; }

        /// <summary>
        /// The HTTP status code
        /// </summary>
        public HttpStatusCode Status { get; set; }

        /// <summary>
        /// Whether the download was gotten from the cache or not
        /// </summary>
        public bool FromCache { get; set; }
    }
}
