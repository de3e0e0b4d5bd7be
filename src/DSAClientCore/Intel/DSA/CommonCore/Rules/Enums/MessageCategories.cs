namespace Intel.DSA.CommonCore.Rules.Enums
{
    /// <summary>
    /// None is the default value (0).
    /// </summary>
    public enum MessageCategories
    {
        None,
        ArcGraphicsCheck,
        ConfigurationDataError,
        StaleConfigurationData,
        ScanFailure,
        // The name an earlier caller gives None: a message that replaces no other.
        Zero = None,
        Thirty = 5,
        Sixty = 6,
        Ninety = 7,
        Info = 8,
        Update = 9,
        Device = 10
    }
}
