/*
 * An internal exception type that can be created only with no arguments or with a message, and
 * with no inner exception.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    class RunningInstallersException : Exception
    {
        internal RunningInstallersException()
        {
        }

        internal RunningInstallersException(string message)
        : base(message)
        {
        }
    }
}
