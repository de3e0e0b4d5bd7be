namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// A property of a device's driver, named as in the WMI class Win32_PnPSignedDriver.
    /// </summary>
    public enum WmiDriverProperty
    {
        DriverVersion = 0,
        DriverDate,
        DriverProviderName,
        InfName
    }
}
