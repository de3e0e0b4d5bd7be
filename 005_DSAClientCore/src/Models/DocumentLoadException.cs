/*
 * Exception type for a failed document load; its constructors pass the message and inner exception
 * straight to Exception.
 */
using System;

namespace DSAClientCore.Models
{
    public class DocumentLoadException : Exception
    {
        public DocumentLoadException() { }

        public DocumentLoadException(string message)
            : base(message) { }

        public DocumentLoadException(string message, Exception inner)
            : base(message, inner) { }
    }
}
