/*
 * A public exception type with only the empty, message, and message-plus-inner constructors,
 * letting callers catch it apart from other exceptions.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    public class FileNotSafeException : Exception
    {
        public FileNotSafeException()
        {
        }

        public FileNotSafeException(string message)
            : base(message)
        {
        }

        public FileNotSafeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
