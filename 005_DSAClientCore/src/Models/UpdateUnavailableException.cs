using System;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Exception for when an Update Forbidden status is received
    /// </summary>
    internal class UpdateUnavailableException : Exception
    {
        /// <summary>
        /// string.Empty makes Message empty rather than the runtime's default text.
        /// </summary>
        internal UpdateUnavailableException()
            : base(string.Empty)
        { }

        internal UpdateUnavailableException(string message)
            : base(message) { }

        internal UpdateUnavailableException(string message, Exception inner)
            : base(message, inner) { }
    }
}
