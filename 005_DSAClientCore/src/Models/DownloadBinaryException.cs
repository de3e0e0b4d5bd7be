/*
 * Exception type for a failed binary download; its constructors pass the message and inner
 * exception straight to Exception.
 */
using System;

namespace DSAClientCore.Models
{
    public class DownloadBinaryException : Exception
    {
        public DownloadBinaryException() { }

        public DownloadBinaryException(string message)
            : base(message) { }

        public DownloadBinaryException(string message, Exception inner)
            : base(message, inner) { }
    }
}
