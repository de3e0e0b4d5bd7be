namespace Intel.DSA.CommonCore.Models.Telemetry
{
    /// <summary>
    /// How a download or install of an update was asked for. An update starts at None: the
    /// session marks only the updates the bridge asked for. None is named so that the session,
    /// which holds the updates, can be saved (its serializer writes an enum by member name).
    /// </summary>
    public enum TelemetryEventUpdateAction
    {
        None = 0,
        FromIntegrationBridge = 1
    }
}
