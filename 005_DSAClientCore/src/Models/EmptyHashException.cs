/*
 * Internal exception type named for an empty hash; the parameterless constructor sets an empty
 * message instead of the default Exception message.
 */
using System;

namespace DSAClientCore.Models
{
    internal class EmptyHashException : Exception
    {
        internal EmptyHashException()
            : base(string.Empty)
        { }

        internal EmptyHashException(string message)
            : base(message) { }

        internal EmptyHashException(string message, Exception inner)
            : base(message, inner) { }
    }
}
