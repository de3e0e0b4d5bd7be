using System.Runtime.CompilerServices;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers
{
    /// <summary>
    /// Base of the classes that trace the start and end of their methods to the global log.
    /// </summary>
    public abstract class LoggingBaseClass
    {
        /// <summary>
        /// The global log; null until the program's start assigns it.
        /// </summary>
        protected static ILogging Logging => Global.Logging;

        /// <summary>
        /// The global telemetry.
        /// </summary>
        protected static ITelemetry Telemetry => Global.Telemetry;

        /// <summary>
        /// The global localization.
        /// </summary>
        protected static ILocalization Localization => Global.Localization;

        /// <summary>
        /// Traces the start of the calling method with its arguments.
        /// </summary>
        protected void TraceMethodStart(string arguments = "", [CallerMemberName] string memberName = "")
        {
            TraceMethodStart(GetType(), arguments, memberName);
        }

        /// <summary>
        /// Traces the start of a method of <paramref name="type"/> with its arguments.
        /// </summary>
        protected static void TraceMethodStart(Type type, string arguments, string memberName)
        {
            Logging?.TraceInformation($"Start {memberName}({arguments})", type, memberName);
        }

        /// <summary>
        /// Traces the end of the calling method with its result.
        /// </summary>
        protected void TraceMethodEnd(object result, [CallerMemberName] string memberName = "")
        {
            TraceMethodEnd(GetType(), result, memberName);
        }

        /// <summary>
        /// Traces the end of a method of <paramref name="type"/> with its result.
        /// </summary>
        protected static void TraceMethodEnd(Type type, object result, string memberName)
        {
            Logging?.TraceInformation($"End {memberName}: {result}", type, memberName);
        }
    }
}
