namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// The names of the command line arguments that carry installation telemetry details from one
    /// DSA to the next, written as name=value.
    /// </summary>
    public enum TelemetryCommandLineArg
    {
        DsaSourceEnvironment,
        DsaInvokedProgramName,
        DsaRequestInitiator
    }
}
