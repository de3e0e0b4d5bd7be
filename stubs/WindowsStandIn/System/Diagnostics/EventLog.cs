// Stand-in for System.Diagnostics.EventLog off Windows (README, "Stand-ins"): the Windows event
// log, kept in the file EventLog.jsonl of the run folder (beside the registry file), one JSON
// object per entry and line; event sources are registered in the registry, as on Windows.
using System.Collections;
using System.Text.Json;
using Microsoft.Win32;
using WindowsStandIn;

namespace System.Diagnostics
{
    /// <summary>
    /// An event log of the machine ("Application", …) and the writing of entries under an event
    /// source.
    /// </summary>
    public class EventLog : IDisposable
    {
        private const string FileName = "EventLog.jsonl";
        private const string DefaultLogName = "Application";
        private const string SourcesKey = @"SYSTEM\CurrentControlSet\Services\EventLog";
        private static readonly object _fileLock = new object();

        private readonly string _logName;

        /// <summary>
        /// An event log object not yet tied to a log.
        /// </summary>
        public EventLog()
            : this("")
        {
        }

        /// <summary>
        /// The event log named <paramref name="logName"/>.
        /// </summary>
        public EventLog(string logName)
        {
            _logName = logName;
        }

        /// <summary>
        /// The entries of the log, oldest first, as the file holds them when enumerated.
        /// </summary>
        public EventLogEntryCollection Entries => new EventLogEntryCollection(() => ReadEntries(_logName));

        /// <summary>
        /// Whether an event source of this name is registered in any log.
        /// </summary>
        public static bool SourceExists(string source)
        {
            return LogOfSource(source) != null;
        }

        /// <summary>
        /// Registers the event source in the log <paramref name="logName"/> ("Application" when
        /// null or empty).
        /// </summary>
        /// <exception cref="ArgumentException">The source is already registered.</exception>
        public static void CreateEventSource(string source, string logName)
        {
            if (SourceExists(source))
            {
                throw new ArgumentException($"Source {source} already exists on the local computer.");
            }
            string log = string.IsNullOrEmpty(logName) ? DefaultLogName : logName;
            MachineKey().CreateSubKey($@"{SourcesKey}\{log}\{source}").Dispose();
        }

        /// <summary>
        /// Appends an entry to the log of the source; an unregistered source is registered in
        /// "Application" first, as Windows does.
        /// </summary>
        public static void WriteEntry(string source, string message, EventLogEntryType type)
        {
            string log = LogOfSource(source);
            if (log == null)
            {
                CreateEventSource(source, DefaultLogName);
                log = DefaultLogName;
            }

            var entry = new StoredEntry
            {
                Log = log,
                Source = source,
                EntryType = type.ToString(),
                InstanceId = 0,
                TimeGenerated = DateTimeOffset.Now,
                Message = message
            };
            string line = JsonSerializer.Serialize(entry) + "\n";
            lock (_fileLock)
            {
                using (var file = new FileStream(RunFolder.PathOf(FileName), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using (var writer = new StreamWriter(file))
                {
                    writer.Write(line);
                }
            }
        }

        /// <summary>
        /// Nothing to release: the file is opened for each read and write.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The log the source is registered in, or null.
        /// </summary>
        private static string LogOfSource(string source)
        {
            using (RegistryKey logs = MachineKey().OpenSubKey(SourcesKey))
            {
                if (logs == null)
                {
                    return null;
                }
                foreach (string log in logs.GetSubKeyNames())
                {
                    using (RegistryKey logKey = logs.OpenSubKey(log))
                    {
                        if (logKey.GetSubKeyNames().Contains(source, StringComparer.OrdinalIgnoreCase))
                        {
                            return log;
                        }
                    }
                }
            }
            return null;
        }

        private static RegistryKey MachineKey()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
        }

        private static List<EventLogEntry> ReadEntries(string logName)
        {
            string path = RunFolder.PathOf(FileName);
            string[] lines;
            lock (_fileLock)
            {
                if (!File.Exists(path))
                {
                    return new List<EventLogEntry>();
                }
                using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(file))
                {
                    lines = reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
                }
            }

            return lines.Select(line => JsonSerializer.Deserialize<StoredEntry>(line))
                .Where(e => string.Equals(e.Log, logName, StringComparison.OrdinalIgnoreCase))
                .Select(e => new EventLogEntry(e.Source, e.Message, e.InstanceId, e.TimeGenerated.LocalDateTime))
                .ToList();
        }

        /// <summary>
        /// An entry as a line of the file holds it.
        /// </summary>
        private class StoredEntry
        {
            public string Log { get; set; }
            public string Source { get; set; }
            public string EntryType { get; set; }
            public long InstanceId { get; set; }
            public DateTimeOffset TimeGenerated { get; set; }
            public string Message { get; set; }
        }
    }

    /// <summary>
    /// The entries of an event log.
    /// </summary>
    public class EventLogEntryCollection : IEnumerable
    {
        private readonly Func<List<EventLogEntry>> _read;

        internal EventLogEntryCollection(Func<List<EventLogEntry>> read)
        {
            _read = read;
        }

        /// <summary>
        /// Enumerates the entries the log holds now.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _read().GetEnumerator();
        }
    }
}
