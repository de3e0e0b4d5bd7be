namespace Intel.DSA.CommonCore.Models.Telemetry
{
    /// <summary>
    /// How a download or install of an update was asked for. An update starts at 0, which is not
    /// FromIntegrationBridge: the session marks only the updates the bridge asked for.
    /// </summary>
    public enum TelemetryEventUpdateAction
    {
        FromIntegrationBridge = 1
    }
}
