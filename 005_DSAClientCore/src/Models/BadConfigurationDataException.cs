/*
 * Exception type for bad configuration data; its constructors pass the message and inner exception
 * unchanged to Exception.
 */
using System;

namespace DSAClientCore.Models
{
    public class BadConfigurationDataException : Exception
    {
        public BadConfigurationDataException() { }

        public BadConfigurationDataException(string message)
            : base(message) { }

        public BadConfigurationDataException(string message, Exception inner)
            : base(message, inner) { }
    }
}
