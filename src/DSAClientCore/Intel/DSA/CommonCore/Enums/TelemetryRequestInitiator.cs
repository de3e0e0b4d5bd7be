namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// Who asked for a self-update: the update service's poll, the integration bridge, or the
    /// client UI.
    /// </summary>
    public enum TelemetryRequestInitiator
    {
        UpdateService,
        IB,
        Client
    }
}
