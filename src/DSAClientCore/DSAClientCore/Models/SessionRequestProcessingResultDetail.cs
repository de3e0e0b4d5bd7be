namespace DSAClientCore.Models
{
    /// <summary>
    /// The processor's decision on a session request and the session state it was taken in.
    /// </summary>
    public class SessionRequestProcessingResultDetail
    {
        /// <summary>
        /// Whether the request runs, waits or is skipped.
        /// </summary>
        public SessionRequestProcessingResult ProcessingResult { get; set; }

        /// <summary>
        /// The session state when the request was processed.
        /// </summary>
        public SessionState StateDuringProcessing { get; set; }

        /// <summary>
        /// The Ready flags then; null unless the state was Ready.
        /// </summary>
        public ReadySessionStateDetail? ReadyStateDetailFlagsDuringProcessing { get; set; }

        /// <summary>
        /// The scanning detail then; null unless the state was Scanning.
        /// </summary>
        public ScanningSessionStateDetail? ScanningStateDetailDuringProcessing { get; set; }
    }
}
