using System;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Exception for when a download is not the expected hash
    /// </summary>
    internal class WrongDownloadHashException : Exception
    {
        /// <summary>
        /// Message is empty here rather than the runtime's default text.
        /// </summary>
        internal WrongDownloadHashException()
            : base(string.Empty)
        { }

        internal WrongDownloadHashException(string message)
            : base(message) { }

        internal WrongDownloadHashException(string message, Exception inner)
            : base(message, inner) { }
    }
}
