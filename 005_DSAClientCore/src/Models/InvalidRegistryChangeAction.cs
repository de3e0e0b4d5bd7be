/*
 * Defines three exception types, named for an invalid registry change action, invalid add-key
 * parameters and invalid set-value parameters. Each derives directly from Exception rather than
 * from a shared base, so a caller must catch each one separately, and every constructor only
 * passes the message and inner exception on.
 */
using System;

namespace DSAClientCore.Models
{
    public class InvalidRegistryChangeAction : Exception
    {
        public InvalidRegistryChangeAction() { }

        public InvalidRegistryChangeAction(string message)
            : base(message) { }

        public InvalidRegistryChangeAction(string message, Exception inner)
            : base(message, inner) { }
    }

    public class InvalidAddKeyParameter : Exception
    {
        public InvalidAddKeyParameter() { }

        public InvalidAddKeyParameter(string message)
            : base(message) { }

        public InvalidAddKeyParameter(string message, Exception inner)
            : base(message, inner) { }
    }

    public class InvalidSetValueParameters : Exception
    {
        public InvalidSetValueParameters() { }

        public InvalidSetValueParameters(string message)
            : base(message) { }

        public InvalidSetValueParameters(string message, Exception inner)
            : base(message, inner) { }
    }
}
