using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// Writes entries to the Windows event log under the source the program registered
    /// (<see cref="Global.EventLogSource"/>). Used where no log file can be written.
    /// </summary>
    public static class EventLogHelper
    {
        /// <summary>
        /// Writes an error entry naming the type and member it comes from.
        /// </summary>
        public static void WriteErrorToEventLog(string message, Type type, [CallerMemberName] string memberName = "")
        {
            Write(message, type, memberName, EventLogEntryType.Error);
        }

        /// <summary>
        /// Writes a warning entry naming the type and member it comes from.
        /// </summary>
        public static void WriteWarningToEventLog(string message, Type type, [CallerMemberName] string memberName = "")
        {
            Write(message, type, memberName, EventLogEntryType.Warning);
        }

        /// <summary>
        /// Writes an information entry naming the type and member it comes from.
        /// </summary>
        public static void WriteInfoToEventLog(string message, Type type, [CallerMemberName] string memberName = "")
        {
            Write(message, type, memberName, EventLogEntryType.Information);
        }

        /// <summary>
        /// Nothing is written while no source is registered; writing under an unregistered source
        /// would need the rights to create it.
        /// </summary>
        private static void Write(string message, Type type, string memberName, EventLogEntryType entryType)
        {
            if (string.IsNullOrEmpty(Global.EventLogSource))
            {
                return;
            }

            EventLog.WriteEntry(Global.EventLogSource, $"{type?.FullName}.{memberName}: {message}", entryType);
        }
    }
}
