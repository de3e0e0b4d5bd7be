/*
 * An internal exception that only wraps an inner exception. Its null message makes Message fall
 * back to the default Exception text.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    class RunInstallException : Exception
    {
        internal RunInstallException(Exception innerException)
        : base(null, innerException)
        {
        }
    }
}
