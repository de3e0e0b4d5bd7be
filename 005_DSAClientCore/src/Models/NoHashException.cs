/*
 * Internal exception type named for a missing hash; the parameterless constructor sets an empty
 * message rather than the default one.
 */
using System;

namespace DSAClientCore.Models
{
    internal class NoHashException : Exception
    {
        internal NoHashException()
            : base(string.Empty)
        { }

        internal NoHashException(string message)
            : base(message) { }

        internal NoHashException(string message, Exception inner)
            : base(message, inner) { }
    }
}
