using System.Runtime.CompilerServices;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Records exceptions and snapshots as telemetry events.
    /// </summary>
    public partial interface ITelemetry
    {
        /// <summary>
        /// Records an exception raised in <paramref name="type"/>.
        /// </summary>
        void RecordException(Exception exception, Type type, bool fromIntegrationBridge = false, [CallerMemberName] string memberName = "");

        /// <summary>
        /// Finds where an exception was thrown: the method name and its type, falling back to
        /// <paramref name="type"/> and <paramref name="defaultMethodName"/>.
        /// </summary>
        void GetExceptionLocation(Exception exception, Type type, out string methodName, out Type typeOfExceptionSource, string defaultMethodName);

        /// <summary>
        /// True when the user opted in to telemetry.
        /// </summary>
        bool GetOptIn();

        /// <summary>
        /// Sets the DSA operating-system id sent with later events.
        /// </summary>
        void SetOsId(string osId);
    }
}
