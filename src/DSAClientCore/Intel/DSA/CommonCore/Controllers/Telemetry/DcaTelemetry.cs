using System.Diagnostics.Tracing;
using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Controllers.Telemetry
{
    /// <summary>
    /// Writes telemetry events for the collector (see <see cref="Helpers.DcaHelper"/>), which
    /// listens to the event source named DSA-Telemetry (on Windows an ETW provider). Where no
    /// collector listens, an event goes nowhere.
    /// </summary>
    public class DcaTelemetry
    {
        private const string EVENT_SOURCE_NAME = "DSA-Telemetry";

        /// <summary>
        /// One source for the process: a second source of the same name would not be registered.
        /// </summary>
        private static readonly EventSource _eventSource = new EventSource(EVENT_SOURCE_NAME);

        /// <summary>
        /// Writes an event named after <paramref name="eventId"/>, carrying the id and
        /// <paramref name="message"/>.
        /// </summary>
        public void WriteEvent(string message, TelemetryEventIds eventId)
        {
            _eventSource.Write(eventId.ToString(), new { EventId = (int)eventId, Message = message });
        }
    }
}
