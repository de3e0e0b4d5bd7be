namespace Intel.DSA.CommonCore.Rules.Enums
{
    /// <summary>
    /// Ids of the messages the rules engine and the Arc detection report; the members and values
    /// are those of the 013 proxy copy, which carries this type over the wire.
    /// </summary>
    public enum MessageIds
    {
        None = 0,
        ArcOsNotCompatible = 1000,
        ArcResizableBarNotSupported = 1001,
        ArcResizableBarNotEnabled = 1002,
        ArcCheckResizableBarError = 1003,
        ArcNotRunningInUefiMode = 1004,
        ArcCompatibilityPass = 1005,
        CheckPlatformError = 2000,
        CheckAmdPlatform = 2001,
        PlatformFwUpdateAvailable = 2002,
        PlatformFwWithoutReBar = 2003,
        PlatformFwOnOdm = 2004,
        PlatformLegacy = 2005,
        IntelArcReady = 2006,
        SessionStartupNoConfigDataNoInternet = 4000,
        SessionStartupNoConfigDataNetworkError = 4001,
        SessionStartupNoConfigDataUnknown = 4002,
        SessionStartupInvalidConfigData = 4003,
        SessionStartupPopulateException = 4004,
        SessionBadRulesEngine = 4005,
        SessionForceRefreshNoConfigDataNoInternet = 4006,
        SessionForceRefreshNoConfigDataNetworkError = 4007,
        SessionForceRefreshInvalidConfigData = 4008,
        SessionForceRefreshPopulateException = 4009,
        SessionAfterInstallPopulateException = 4010,
        SessionStartupPersistentSessionNotStarted = 4011,
        SessionForceRefreshNoInternetFallbackData = 4012,
        SessionForceRefreshNetworkErrorFallbackData = 4013,
        SessionStartupStaleConfigDataNoInternet = 4014,
        SessionStartupStaleConfigDataNetworkError = 4015,
        SessionStaleDeviceData = 4016,
        SessionStaleUpdateData = 4017,
        SessionStaleStorageDeviceData = 4018,
        SessionStaleSystemInventoryData = 4019,
        SessionNoDsaOs = 4020,
        SessionNoSafeDsaDirectory = 4021,
        SessionUpdatePopulateException = 4022,
        SessionUpdateNoConfigDataNoInternet = 4023,
        SessionUpdateStaleConfigDataNoInternet = 4024,
        SessionUpdateNoConfigDataNetworkError = 4025,
        SessionUpdateStaleConfigDataNetworkError = 4026,
        SessionUpdateInvalidConfigData = 4027,
        SessionUpdateStaleConfigData = 4028,
        SessionNoSoftwareConfigurations = 4029,
        SessionRefreshLimitNoConfigData = 4030
    }
}
