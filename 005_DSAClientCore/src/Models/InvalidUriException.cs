/*
 * Internal exception type named for an invalid URI; the parameterless constructor sets an empty
 * message instead of the default Exception message.
 */
using System;

namespace DSAClientCore.Models
{
    internal class InvalidUriException : Exception
    {
        internal InvalidUriException()
            : base(string.Empty)
        { }

        internal InvalidUriException(string message)
            : base(message) { }

        internal InvalidUriException(string message, Exception inner)
            : base(message, inner) { }
    }
}
