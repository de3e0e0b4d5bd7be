namespace DSAClientCore.Models
{
    // The failed requests that callers handle apart from other errors.

    /// <summary>
    /// The request failed because this machine has no connection; the message is the address.
    /// </summary>
    public class NoInternetException : Exception
    {
        public NoInternetException() { }
        public NoInternetException(string message) : base(message) { }
        public NoInternetException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// The server, or a proxy, answered 403 Forbidden.
    /// </summary>
    public class NetworkRequestForbiddenException : Exception
    {
        public NetworkRequestForbiddenException() { }
        public NetworkRequestForbiddenException(string message) : base(message) { }
        public NetworkRequestForbiddenException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// The server answered with a status code other than success.
    /// </summary>
    public class UnsuccessfulHttpResponseException : Exception
    {
        public UnsuccessfulHttpResponseException() { }
        public UnsuccessfulHttpResponseException(string message) : base(message) { }
        public UnsuccessfulHttpResponseException(string message, Exception inner) : base(message, inner) { }
    }
}
