/*
 * Plain data holder for a download result: body bytes, last-modified time, HTTP status and cache
 * flag.
 */
using System;
using System.Net;

namespace DSAClientCore.Models
{
    public class DownloadWrapper
    {
        public byte[] Content { get; set; }
        public DateTimeOffset LastModified { get; set; }
        public HttpStatusCode Status { get; set; }
        public bool FromCache { get; set; }
    }
}
