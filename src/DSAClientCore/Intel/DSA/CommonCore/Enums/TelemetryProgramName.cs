namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// The program that sends a request or an event; its name goes into the user agent.
    /// </summary>
    public enum TelemetryProgramName
    {
        Dsa
    }
}
