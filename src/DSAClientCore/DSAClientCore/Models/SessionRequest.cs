namespace DSAClientCore.Models
{
    /// <summary>
    /// One request in the session's queue. The processor fills <see cref="ResultDetail"/> and then
    /// sets <see cref="CompletedEvent"/>, which releases the task that runs the request's action.
    /// </summary>
    public class SessionRequest
    {
        private static int _lastId;

        /// <summary>
        /// Number of the request, counted up from 1 over the process, for the log.
        /// </summary>
        public int Id { get; } = Interlocked.Increment(ref _lastId);

        /// <summary>
        /// What the request asks for; the processor decides from it and the session state whether
        /// it runs.
        /// </summary>
        public SessionRequestKind Kind { get; set; }

        /// <summary>
        /// Set by the processor once the request is decided (not on a retry).
        /// </summary>
        public AutoResetEvent CompletedEvent { get; set; }

        /// <summary>
        /// Null until the processor has looked at the request once.
        /// </summary>
        public SessionRequestProcessingResultDetail ResultDetail { get; set; }
    }
}
