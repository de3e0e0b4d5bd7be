using Intel.DSA.CommonCore.Models.Telemetry;

namespace Intel.DSA.CommonCore.Interfaces
{
    public partial interface ITelemetry
    {
        /// <summary>
        /// Records what a scan found; with <paramref name="saveToLog"/> the snapshot is also saved
        /// beside the log.
        /// </summary>
        void RecordSnapshot(TelemetrySnapshot snapshot, bool saveToLog);
    }
}
