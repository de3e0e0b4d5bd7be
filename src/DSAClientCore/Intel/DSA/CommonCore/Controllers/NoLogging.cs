/*
 * Implements every ILogging member with an empty body and reports IsActive as false, so code
 * holding it can trace, save and dispose freely while no file, event or exception results.
 */
using System.Runtime.CompilerServices;
using System.Xml;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers
{
    /// <summary>
    /// A logger that writes nothing: it stands in where logging is off or failed to start.
    /// </summary>
    public class NoLogging : ILogging
    {
        /// <inheritdoc />
        public bool IsActive => false;

        /// <summary>
        /// Nothing is opened here, so traces and saves need no prior Initialize call.
        /// </summary>
        public void Initialize(string logDirectory, string logFileName, bool isNetworkLog, bool backupPrevious) { }
        /// <summary>
        /// The member name the compiler fills in is discarded along with the message.
        /// </summary>
        public void TraceInformation(string message, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceInformation(string message, string data, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceWarning(string message, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceWarning(string message, Exception exception, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceWarning(Exception exception, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceError(string message, Type type, [CallerMemberName] string memberName = "") { }
        /// <summary>
        /// The exception is neither recorded nor rethrown; it simply vanishes.
        /// </summary>
        public void TraceError(string message, Exception exception, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceError(Exception exception, Type type, [CallerMemberName] string memberName = "") { }
        public void TraceError(Exception exception, string data, Type type, [CallerMemberName] string memberName = "") { }
        /// <summary>
        /// Event log writes are dropped too, so nothing reaches the system event log.
        /// </summary>
        public void WriteErrorToEventLog(string message, Type type, [CallerMemberName] string memberName = "") { }
        public void WriteInfoToEventLog(string message, Type type, [CallerMemberName] string memberName = "") { }
        /// <summary>
        /// No file named fileName is created, with or without a backup.
        /// </summary>
        public void SaveLogFile(string contents, string fileName) { }
        public void SaveLogFile(XmlDocument document, string fileName) { }
        public void SaveLogFileNoBackup(string contents, string fileName) { }
        /// <summary>
        /// Holds no resources, so repeated disposal is harmless.
        /// </summary>
        public void Dispose() { }
    }
}
