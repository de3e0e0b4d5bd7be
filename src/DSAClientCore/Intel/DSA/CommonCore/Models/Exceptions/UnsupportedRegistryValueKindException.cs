/*
 * An internal exception type with internal empty, message, and message-plus-inner constructors, so
 * only this assembly can raise it.
 */
using System;

namespace Intel.DSA.CommonCore.Models.Exceptions
{
    class UnsupportedRegistryValueKindException : Exception
    {
        internal UnsupportedRegistryValueKindException()
        {
        }

        internal UnsupportedRegistryValueKindException(string message)
        : base(message)
        {
        }

        internal UnsupportedRegistryValueKindException(string message, Exception inner)
        : base(message, inner)
        {
        }
    }
}
