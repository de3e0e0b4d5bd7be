using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers
{
    /// <summary>
    /// Writes trace lines to a log file in the directory that <see cref="Initialize"/> gets, and
    /// saves diagnostic files beside it. Until a log file is open, or where a line can't be
    /// written to it, errors and warnings go to the event log instead; information lines are
    /// dropped then.
    /// </summary>
    public class LoggingController : ILogging
    {
        private const string NETWORK_LOG_FILE_NAME = "Network.log";
        private const string BACKUP_EXTENSION = ".bak";

        private readonly object _lock = new object();
        private readonly bool _useEventLog;
        private StreamWriter _writer;
        private string _logDirectory;

        /// <summary>
        /// Creates a logger that writes nothing to a file until <see cref="Initialize"/>.
        /// </summary>
        /// <param name="useEventLog">True where the program registered an event log source: event
        /// log entries are written there, and errors and warnings fall back to it while no log file
        /// can be written. False writes event log entries to the log file instead.</param>
        public LoggingController(bool useEventLog)
        {
            _useEventLog = useEventLog;
        }

        /// <inheritdoc />
        public bool IsActive
        {
            get
            {
                lock (_lock)
                {
                    return _writer != null;
                }
            }
        }

        /// <summary>
        /// Starts writing to <paramref name="logFileName"/> in <paramref name="logDirectory"/>,
        /// closing the file written so far. When the name is null, a network log is named
        /// Network.log and any other log after the program (its entry assembly). The directory
        /// must exist. Throws when the file can't be opened.
        /// </summary>
        public void Initialize(string logDirectory, string logFileName, bool isNetworkLog, bool backupPrevious)
        {
            string fileName = logFileName ?? (isNetworkLog ? NETWORK_LOG_FILE_NAME : $"{Assembly.GetEntryAssembly()?.GetName().Name}.log");
            string path = Path.Combine(logDirectory, fileName);
            lock (_lock)
            {
                CloseWriter();
                if (backupPrevious && File.Exists(path))
                {
                    File.Move(path, path + BACKUP_EXTENSION, true);
                }

                var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read | FileShare.Delete);
                _writer = new StreamWriter(stream, Encoding.UTF8) { AutoFlush = true };
                _logDirectory = logDirectory;
            }
        }

        #region Trace

        /// <inheritdoc />
        public void TraceInformation(string message, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Information, message, null, null, type, memberName);
        }

        /// <summary>
        /// Traces a message with its data (e.g. a response's headers) on the lines after it.
        /// </summary>
        public void TraceInformation(string message, string data, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Information, message, data, null, type, memberName);
        }

        /// <inheritdoc />
        public void TraceWarning(string message, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Warning, message, null, null, type, memberName);
        }

        /// <inheritdoc />
        public void TraceWarning(string message, Exception exception, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Warning, message, null, exception, type, memberName);
        }

        /// <inheritdoc />
        public void TraceWarning(Exception exception, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Warning, exception.Message, null, exception, type, memberName);
        }

        /// <inheritdoc />
        public void TraceError(string message, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Error, message, null, null, type, memberName);
        }

        /// <inheritdoc />
        public void TraceError(string message, Exception exception, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Error, message, null, exception, type, memberName);
        }

        /// <inheritdoc />
        public void TraceError(Exception exception, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Error, exception.Message, null, exception, type, memberName);
        }

        /// <summary>
        /// Traces an exception with its data (e.g. the address of a failed download) on the lines
        /// after it.
        /// </summary>
        public void TraceError(Exception exception, string data, Type type, [CallerMemberName] string memberName = "")
        {
            Write(TraceLevel.Error, exception.Message, data, exception, type, memberName);
        }

        #endregion

        #region Event log

        /// <summary>
        /// Writes an error entry to the event log; to the log file where the logger doesn't use
        /// the event log or no source is registered. Never throws.
        /// </summary>
        public void WriteErrorToEventLog(string message, Type type, [CallerMemberName] string memberName = "")
        {
            WriteToEventLog(TraceLevel.Error, message, type, memberName);
        }

        /// <summary>
        /// Writes an information entry to the event log; to the log file where the logger doesn't
        /// use the event log or no source is registered. Never throws.
        /// </summary>
        public void WriteInfoToEventLog(string message, Type type, [CallerMemberName] string memberName = "")
        {
            WriteToEventLog(TraceLevel.Information, message, type, memberName);
        }

        #endregion

        #region Files beside the log

        /// <summary>
        /// Saves <paramref name="contents"/> as <paramref name="fileName"/> in the log directory,
        /// keeping the previous copy with .bak added. Nothing is saved before
        /// <see cref="Initialize"/>; a failure is traced, not thrown.
        /// </summary>
        public void SaveLogFile(string contents, string fileName)
        {
            SaveFile(fileName, true, path => File.WriteAllText(path, contents));
        }

        /// <inheritdoc cref="SaveLogFile(string, string)"/>
        public void SaveLogFile(XmlDocument document, string fileName)
        {
            SaveFile(fileName, true, document.Save);
        }

        /// <summary>
        /// Saves <paramref name="contents"/> as <paramref name="fileName"/> in the log directory,
        /// replacing any previous copy. Nothing is saved before <see cref="Initialize"/>; a failure
        /// is traced, not thrown.
        /// </summary>
        public void SaveLogFileNoBackup(string contents, string fileName)
        {
            SaveFile(fileName, false, path => File.WriteAllText(path, contents));
        }

        #endregion

        /// <summary>
        /// Closes the log file; later lines and files go where they go before
        /// <see cref="Initialize"/>.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                CloseWriter();
            }
        }

        private enum TraceLevel
        {
            Information,
            Warning,
            Error
        }

        private void Write(TraceLevel level, string message, string data, Exception exception, Type type, string memberName)
        {
            var line = new StringBuilder();
            line.Append($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level,-11} [{Environment.CurrentManagedThreadId}] {type?.FullName}.{memberName}: {message}");
            if (data != null)
            {
                line.AppendLine().Append(data);
            }
            if (exception != null)
            {
                line.AppendLine().Append(exception);
            }

            lock (_lock)
            {
                if (_writer != null)
                {
                    try
                    {
                        _writer.WriteLine(line.ToString());
                        return;
                    }
                    catch (Exception)
                    {
                        // The line goes to the event log below.
                    }
                }
            }

            if (_useEventLog && level != TraceLevel.Information)
            {
                string text = exception == null ? message : $"{message}: {exception}";
                WriteEventLogEntry(level, text, type, memberName);
            }
        }

        private void WriteToEventLog(TraceLevel level, string message, Type type, string memberName)
        {
            if (!_useEventLog || string.IsNullOrEmpty(Global.EventLogSource) || !WriteEventLogEntry(level, message, type, memberName))
            {
                Write(level, message, null, null, type, memberName);
            }
        }

        /// <summary>
        /// False when the entry could not be written.
        /// </summary>
        private static bool WriteEventLogEntry(TraceLevel level, string message, Type type, string memberName)
        {
            try
            {
                switch (level)
                {
                    case TraceLevel.Error:
                        EventLogHelper.WriteErrorToEventLog(message, type, memberName);
                        break;
                    case TraceLevel.Warning:
                        EventLogHelper.WriteWarningToEventLog(message, type, memberName);
                        break;
                    default:
                        EventLogHelper.WriteInfoToEventLog(message, type, memberName);
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void SaveFile(string fileName, bool backupPrevious, Action<string> save)
        {
            string directory;
            lock (_lock)
            {
                directory = _logDirectory;
            }
            if (directory == null)
            {
                return;
            }

            string path = Path.Combine(directory, fileName);
            try
            {
                if (backupPrevious && File.Exists(path))
                {
                    File.Move(path, path + BACKUP_EXTENSION, true);
                }
                save(path);
            }
            catch (Exception exception)
            {
                TraceWarning($"Saving {fileName} failed", exception, GetType());
            }
        }

        private void CloseWriter()
        {
            _writer?.Dispose();
            _writer = null;
            _logDirectory = null;
        }
    }
}
