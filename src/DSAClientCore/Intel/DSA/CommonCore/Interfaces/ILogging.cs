using System.Runtime.CompilerServices;
using System.Xml;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Writes trace lines to the log files, and to the event log where a log file can't be used.
    /// The type and member name say where a line comes from.
    /// </summary>
    public interface ILogging : IDisposable
    {
        /// <summary>
        /// True once the logger writes to its log file.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Starts writing to <paramref name="logFileName"/> (the default name when null) in
        /// <paramref name="logDirectory"/>. A network log holds the network traffic only; with
        /// <paramref name="backupPrevious"/> the previous log is kept as a backup.
        /// </summary>
        void Initialize(string logDirectory, string logFileName, bool isNetworkLog, bool backupPrevious);

        void TraceInformation(string message, Type type, [CallerMemberName] string memberName = "");
        void TraceInformation(string message, string data, Type type, [CallerMemberName] string memberName = "");
        void TraceWarning(string message, Type type, [CallerMemberName] string memberName = "");
        void TraceWarning(string message, Exception exception, Type type, [CallerMemberName] string memberName = "");
        void TraceWarning(Exception exception, Type type, [CallerMemberName] string memberName = "");
        void TraceError(string message, Type type, [CallerMemberName] string memberName = "");
        void TraceError(string message, Exception exception, Type type, [CallerMemberName] string memberName = "");
        void TraceError(Exception exception, Type type, [CallerMemberName] string memberName = "");
        void TraceError(Exception exception, string data, Type type, [CallerMemberName] string memberName = "");

        void WriteErrorToEventLog(string message, Type type, [CallerMemberName] string memberName = "");
        void WriteInfoToEventLog(string message, Type type, [CallerMemberName] string memberName = "");

        /// <summary>
        /// Saves a file beside the log, keeping the previous copy as a backup.
        /// </summary>
        void SaveLogFile(string contents, string fileName);

        /// <inheritdoc cref="SaveLogFile(string, string)"/>
        void SaveLogFile(XmlDocument document, string fileName);

        /// <summary>
        /// Saves a file beside the log, replacing any previous copy.
        /// </summary>
        void SaveLogFileNoBackup(string contents, string fileName);
    }
}
