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
}
