/*
 * An internal exception type with the usual empty, message, and message-plus-inner constructors,
 * so it is visible only within this assembly.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    class NewMutexTimeoutException : Exception
    {
        public NewMutexTimeoutException()
        {
        }

        public NewMutexTimeoutException(string message)
            : base(message)
        {
        }

        public NewMutexTimeoutException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
