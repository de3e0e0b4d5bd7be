namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// The event id a telemetry event is written with. The installer writes its events to the
    /// Application event log with ids of this enum, and the service forwards them under the same
    /// id.
    /// </summary>
    public enum TelemetryEventIds
    {
        /// <summary>
        /// An exception recorded by <see cref="Interfaces.ITelemetry.RecordException"/>.
        /// </summary>
        Exception = 1,

        /// <summary>
        /// The devices, drivers and applications found by a scan.
        /// </summary>
        Snapshot = 2
    }
}
