// Stand-in for System.Diagnostics.EventLogEntryType off Windows (README, "Stand-ins").
namespace System.Diagnostics
{
    /// <summary>
    /// The kind of an event log entry.
    /// </summary>
    public enum EventLogEntryType
    {
        Error = 1,
        Warning = 2,
        Information = 4
    }
}
