/*
 * A public exception type with no members beyond the empty, message, and message-plus-inner
 * constructors, so callers can catch it separately.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    public class DirectoryNotSafeException : Exception
    {
        public DirectoryNotSafeException()
        {
        }

        public DirectoryNotSafeException(string message)
            : base(message)
        {
        }

        public DirectoryNotSafeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
