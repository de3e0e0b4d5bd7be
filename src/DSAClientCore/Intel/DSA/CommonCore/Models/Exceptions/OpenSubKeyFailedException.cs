/*
 * An internal exception type whose three constructors are also internal, so only code in this
 * assembly can create or name it.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    class OpenSubKeyFailedException : Exception
    {
        internal OpenSubKeyFailedException()
        {
        }

        internal OpenSubKeyFailedException(string message)
        : base(message)
        {
        }

        internal OpenSubKeyFailedException(string message, Exception inner)
        : base(message, inner)
        {
        }
    }
}
