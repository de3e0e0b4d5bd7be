using System;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Exception for when a download is not the expected file size
    /// </summary>
    internal class WrongDownloadSizeException : Exception
    {
        /// <summary>
        /// Passing string.Empty leaves Message blank instead of the runtime's generic text.
        /// </summary>
        internal WrongDownloadSizeException()
            : base(string.Empty)
        { }

        internal WrongDownloadSizeException(string message)
            : base(message) { }

        internal WrongDownloadSizeException(string message, Exception inner)
            : base(message, inner) { }
    }
}
