/*
 * Builds a small hierarchy in which SystemIdException is the base and SystemIdFailedException and
 * SystemIdChangedException derive from it. Catching the base therefore also handles both derived
 * cases, while catching a derived type leaves the other one to propagate. Every constructor only
 * passes the message and inner exception on to Exception.
 */
using System;

namespace DSAClientCore.Models
{
    public class SystemIdException : Exception
    {
        public SystemIdException() { }

        public SystemIdException(string message)
            : base(message) { }

        public SystemIdException(string message, Exception inner)
            : base(message, inner) { }
    }

    public class SystemIdFailedException : SystemIdException
    {
        public SystemIdFailedException() { }

        public SystemIdFailedException(string message)
            : base(message) { }

        public SystemIdFailedException(string message, Exception inner)
            : base(message, inner) { }
    }

    public class SystemIdChangedException : SystemIdException
    {
        public SystemIdChangedException() { }

        public SystemIdChangedException(string message)
            : base(message) { }

        public SystemIdChangedException(string message, Exception inner)
            : base(message, inner) { }
    }
}
