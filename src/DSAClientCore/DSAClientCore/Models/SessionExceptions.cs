namespace DSAClientCore.Models
{
    /// <summary>
    /// The session's request processor failed on the request, so its action did not run.
    /// </summary>
    public class SessionRequestProcessingException : Exception
    {
        public SessionRequestProcessingException() { }
        public SessionRequestProcessingException(string message) : base(message) { }
        public SessionRequestProcessingException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// No install progress is kept yet, so there is none to report.
    /// </summary>
    public class SessionNoProgressAvailableException : Exception
    {
        public SessionNoProgressAvailableException() { }
        public SessionNoProgressAvailableException(string message) : base(message) { }
        public SessionNoProgressAvailableException(string message, Exception inner) : base(message, inner) { }
    }
}
