using System;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Exception for when a restart is detected.
    /// </summary>
    public class RebootRequiredException : Exception
    {
        public RebootRequiredException() { }

        public RebootRequiredException(string message, SessionState state)
            : base(message) { }

        public RebootRequiredException(string message, Exception inner, SessionState state)
            : base(message, inner) { }
    }

    /// <summary>
    /// Public, unlike the signature exception below, so callers outside this assembly can catch it
    /// by type.
    /// </summary>
    public class RulesEngineFailedToLoadException : Exception
    {
        public RulesEngineFailedToLoadException() { }

        public RulesEngineFailedToLoadException (string message)
            : base(message) { }

        public RulesEngineFailedToLoadException (string message, Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Internal, so only this assembly can catch it by type. Code outside sees only Exception.
    /// </summary>
    internal class RulesSignatureValidationException : Exception
    {
        internal RulesSignatureValidationException() { }

        internal RulesSignatureValidationException (string message)
            : base(message) { }

        internal RulesSignatureValidationException (string message, Exception inner)
            : base(message, inner) { }
    }
}
