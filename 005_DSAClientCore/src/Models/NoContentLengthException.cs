/*
 * Internal exception type named for a missing content length; the parameterless constructor sets
 * an empty message rather than the default one.
 */
using System;

namespace DSAClientCore.Models
{
    internal class NoContentLengthException : Exception
    {
        internal NoContentLengthException()
            : base(string.Empty)
        { }

        internal NoContentLengthException(string message)
            : base(message) { }

        internal NoContentLengthException(string message, Exception inner)
            : base(message, inner) { }
    }
}
