/*
 * Defines the library's exception types, each a thin subclass that only forwards the usual three
 * constructor shapes (none, message, message plus inner exception) to its base.
 * SystemIdFailedException and SystemIdChangedException derive from SystemIdException, so one catch
 * of SystemIdException handles both; every other type derives straight from Exception and shares
 * no base with its neighbours. Public types can be caught by name in callers of the library, while
 * the internal types can only be constructed and named inside this assembly and reach outside code
 * as plain Exception. Most internal types pass an empty message from their parameterless
 * constructor, so their Message is empty instead of the runtime's default text.
 */
using System;

namespace DSAClientCore.Models
{
    // The following solid exceptions are meant to be reused across multiple locations
    // and if needed can be subclassed for context specific exceptions

    // Base exception you should inherit when creating a subclass
    public class DocumentLoadException : Exception
    {
        /// <summary>
        /// The parameterless form sends no text to Exception, so Message falls back to the
        /// runtime's default, which names the exception type.
        /// </summary>
        public DocumentLoadException() { }
        public DocumentLoadException(string message) : base(message) { }
        public DocumentLoadException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Base for the system id exceptions: a handler for this type also receives
    /// SystemIdFailedException and SystemIdChangedException, so catch clauses for those subclasses
    /// must come before one for this type or the compiler rejects them.
    /// </summary>
    public class SystemIdException : Exception
    {
        public SystemIdException() { }
        public SystemIdException(string message) : base(message) { }
        public SystemIdException(string message, Exception inner) : base(message, inner) { }
    }

    // you should inherit SystemIdException when creating a subclass
    // when making multiple identical types of exceptions (which you never will need more than one) user example like this to make more descriptive exceptions names
    public class SystemIdFailedException : SystemIdException
    {
        /// <summary>
        /// Each constructor only chains to the matching SystemIdException constructor, which hands
        /// the message and inner exception on to Exception unchanged.
        /// </summary>
        public SystemIdFailedException() { }
        public SystemIdFailedException(string message) : base(message) { }
        public SystemIdFailedException(string message, Exception inner) : base(message, inner) { }
    }

    // you should inherit SystemIdException when creating a subclass
    // when making multiple identical types of exceptions (which you never will need more than one) user example like this to make more descriptive exceptions names
    public class SystemIdChangedException : SystemIdException
    {
        /// <summary>
        /// Same chain as SystemIdFailedException; the two differ only in type, which is what lets a
        /// catch clause tell one case from the other.
        /// </summary>
        public SystemIdChangedException() { }
        public SystemIdChangedException(string message) : base(message) { }
        public SystemIdChangedException(string message, Exception inner) : base(message, inner) { }
    }

    // Base exception you should inherit when creating a subclass
    public class RulesEngineFailedToLoadException : Exception
    {
        /// <summary>
        /// Derives directly from Exception rather than from RulesSignatureValidationException, so a
        /// handler for this type does not receive signature failures, and the reverse.
        /// </summary>
        public RulesEngineFailedToLoadException() { }
        public RulesEngineFailedToLoadException(string message) : base(message) { }
        public RulesEngineFailedToLoadException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when signature validation, or hash comparison validation fails
    internal class RulesSignatureValidationException : Exception
    {
        /// <summary>
        /// Unlike the other internal types, this parameterless constructor uses the base default,
        /// so Message holds the runtime's generated text rather than an empty string.
        /// </summary>
        internal RulesSignatureValidationException() { }
        internal RulesSignatureValidationException(string message) : base(message) { }
        internal RulesSignatureValidationException(string message, Exception inner) : base(message, inner) { }
    }

    public class BadConfigurationDataException : Exception
    {
        public BadConfigurationDataException() { }
        public BadConfigurationDataException(string message) : base(message) { }
        /// <summary>
        /// The third constructor keeps the underlying exception in InnerException, with its own
        /// stack trace, so the cause is not lost when rethrowing as this type.
        /// </summary>
        public BadConfigurationDataException(string message, Exception inner) : base(message, inner) { }
    }

    public class DownloadBinaryException : Exception
    {
        /// <summary>
        /// Thrown and caught as its own type only; it shares no base with the download size and
        /// hash exceptions below.
        /// </summary>
        public DownloadBinaryException() { }
        public DownloadBinaryException(string message) : base(message) { }
        public DownloadBinaryException(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidRegistryChangeAction : Exception
    {
        /// <summary>
        /// Named without the Exception suffix, as are InvalidAddKeyParameter and
        /// InvalidSetValueParameters, so catch clauses must use these names exactly as written.
        /// </summary>
        public InvalidRegistryChangeAction() { }
        public InvalidRegistryChangeAction(string message) : base(message) { }
        public InvalidRegistryChangeAction(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidAddKeyParameter : Exception
    {
        /// <summary>
        /// Separate from InvalidSetValueParameters with no common base, so a caller wanting to
        /// treat both alike must catch each or catch Exception.
        /// </summary>
        public InvalidAddKeyParameter() { }
        public InvalidAddKeyParameter(string message) : base(message) { }
        public InvalidAddKeyParameter(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidSetValueParameters : Exception
    {
        public InvalidSetValueParameters() { }
        public InvalidSetValueParameters(string message) : base(message) { }
        public InvalidSetValueParameters(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when update returns 204.
    internal class UpdateUnavailableException : Exception
    {
        /// <summary>
        /// Passing string.Empty instead of calling the base default makes Message an empty string,
        /// so a log that prints only Message shows nothing and the exception's type is the only
        /// signal.
        /// </summary>
        internal UpdateUnavailableException() : base(string.Empty) { }
        internal UpdateUnavailableException(string message) : base(message) { }
        internal UpdateUnavailableException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when the downloaded file doesn't match the file size in the header.
    internal class WrongDownloadSizeException : Exception
    {
        /// <summary>
        /// Carries no size values of its own; any expected or actual length must be put in the
        /// message text by the thrower.
        /// </summary>
        internal WrongDownloadSizeException() : base(string.Empty) { }
        internal WrongDownloadSizeException(string message) : base(message) { }
        internal WrongDownloadSizeException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when the downloaded file doesn't match the file hash in the header.
    internal class WrongDownloadHashException : Exception
    {
        /// <summary>
        /// Hash mismatch, empty hash and missing hash are three unrelated types, so code treating
        /// every hash problem alike has to catch each of them.
        /// </summary>
        internal WrongDownloadHashException() : base(string.Empty) { }
        internal WrongDownloadHashException(string message) : base(message) { }
        internal WrongDownloadHashException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when there is no file hash in the update header.
    internal class EmptyHashException : Exception
    {
        /// <summary>
        /// Differs from NoHashException only by type, which lets a handler separate an empty hash
        /// from an absent one.
        /// </summary>
        internal EmptyHashException() : base(string.Empty) { }
        internal EmptyHashException(string message) : base(message) { }
        internal EmptyHashException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when there is no hash in the update header.
    internal class NoHashException : Exception
    {
        internal NoHashException() : base(string.Empty) { }
        internal NoHashException(string message) : base(message) { }
        internal NoHashException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when there is no content size in the response header.
    internal class NoContentLengthException : Exception
    {
        /// <summary>
        /// Empty message by default, like the other internal types here, so supply a message when
        /// the missing header needs to be identified in logs.
        /// </summary>
        internal NoContentLengthException() : base(string.Empty) { }
        internal NoContentLengthException(string message) : base(message) { }
        internal NoContentLengthException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when the uri provided is invalid.
    internal class InvalidUriException : Exception
    {
        /// <summary>
        /// Unrelated to System.UriFormatException, so a catch for that framework type does not
        /// receive this one.
        /// </summary>
        internal InvalidUriException() : base(string.Empty) { }
        internal InvalidUriException(string message) : base(message) { }
        internal InvalidUriException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when the computer name provided is invalid or empty.
    internal class NameQueryException : Exception
    {
        /// <summary>
        /// The name, path and value query types share no base, so each needs its own catch clause.
        /// </summary>
        internal NameQueryException() : base(string.Empty) { }
        internal NameQueryException(string message) : base(message) { }
        internal NameQueryException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when value or datatype provided doesn't exist in the registry.
    internal class ValueQueryException : Exception
    {
        internal ValueQueryException() : base(string.Empty) { }
        internal ValueQueryException(string message) : base(message) { }
        internal ValueQueryException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when registry path doesn't exist.
    internal class RegistryPathNotFoundException : Exception
    {
        /// <summary>
        /// Internal, so code outside this assembly cannot catch it by name and sees only Exception.
        /// </summary>
        internal RegistryPathNotFoundException() : base(string.Empty) { }
        internal RegistryPathNotFoundException(string message) : base(message) { }
        internal RegistryPathNotFoundException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when file could not be found after searching a zip file.
    internal class ZipSearchException : Exception
    {
        /// <summary>
        /// The three zip types below are independent of each other; catching one leaves the others
        /// to propagate.
        /// </summary>
        internal ZipSearchException() : base(string.Empty) { }
        internal ZipSearchException(string message) : base(message) { }
        internal ZipSearchException(string message, Exception inner) : base(message, inner) { }
    }

    // Throw this exception when file from a zip file could not be read.
    internal class ZipReadException : Exception
    {
        internal ZipReadException() : base(string.Empty) { }
        internal ZipReadException(string message) : base(message) { }
        internal ZipReadException(string message, Exception inner) : base(message, inner) { }
    }

    internal class InvalidZipException : Exception
    {
        /// <summary>
        /// Parameterless form gives an empty Message, as with ZipSearchException and
        /// ZipReadException.
        /// </summary>
        internal InvalidZipException() : base(string.Empty) { }
        internal InvalidZipException(string message) : base(message) { }
        internal InvalidZipException(string message, Exception inner) : base(message, inner) { }
    }


    internal class PayloadUpdateInvalidException : Exception
	{
		/// <summary>
		/// Internal and empty by default, like the other internal types; pass a message to say
		/// which part of the payload update was rejected.
		/// </summary>
		internal PayloadUpdateInvalidException() : base(string.Empty) { }
		internal PayloadUpdateInvalidException(string message) : base(message) { }
		internal PayloadUpdateInvalidException(string message, Exception inner) : base(message, inner) { }
	}
}
