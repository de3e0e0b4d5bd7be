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
        ScanFailure
    }
}
