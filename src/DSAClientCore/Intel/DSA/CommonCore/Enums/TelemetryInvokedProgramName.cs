namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// The program that invoked the DSA, passed on to the DSA that does the installation follow
    /// ups (InstallationTelemetryDetails).
    /// </summary>
    public enum TelemetryInvokedProgramName
    {
        Dsa
    }
}
