// Stand-in for System.Diagnostics.EventLogEntry off Windows (README, "Stand-ins"): an entry of the
// event log stand-in.
namespace System.Diagnostics
{
    /// <summary>
    /// An entry of an event log.
    /// </summary>
    public sealed class EventLogEntry
    {
        internal EventLogEntry(string source, string message, long instanceId, DateTime timeGenerated)
        {
            Source = source;
            Message = message;
            InstanceId = instanceId;
            TimeGenerated = timeGenerated;
        }

        /// <summary>
        /// The event source that wrote the entry.
        /// </summary>
        public string Source { get; }

        /// <summary>
        /// The entry's text.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// The event identifier the source gave the entry.
        /// </summary>
        public long InstanceId { get; }

        /// <summary>
        /// When the entry was written, in local time.
        /// </summary>
        public DateTime TimeGenerated { get; }
    }
}
