/*
 * Declares the numeric codes that session, download, install, folder-dialog, system-report and
 * notification code pass around. Many enums also give a second name to an existing member's value.
 * Both names parse and compare as equal, but turning such a value back into text may give either
 * name. Members with explicit numbers keep them if the list is reordered. All other members are
 * numbered by position, so inserting a member in the middle moves every later member to a new
 * number.
 */
using System;
using System.ComponentModel;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Flags values combine bitwise: Downloading | Installing is 3, and None (0) means neither is
    /// set. Once values are combined, test them with HasFlag or a mask instead of equality.
    /// </summary>
    [Flags]
    public enum ReadySessionStateDetail
    {
        None = 0,
        Downloading = 1 << 0,
        Installing = 1 << 1,
    }

    /// <summary>
    /// The numbers are explicit and have gaps: 2 and 3 are unused. Casting 2 gives a value with no
    /// name, which Enum.IsDefined rejects. StartingUp is the only negative value.
    /// </summary>
    public enum SessionState
    {
        StartingUp = -1,
        Ready = 0,
        Scanning = 1,
        WaitingForReboot = 4,
        SelfUpdating = 5,
        Error = 6,
    }

    /// <summary>
    /// Members are numbered by position: Test 0, OpenDialogFolderResult 1, IcipDialogResult 2. The
    /// second names reuse those numbers and add no new ones.
    /// </summary>
    public enum WebSocketMessageType
    {
        Test,
        OpenDialogFolderResult,
        IcipDialogResult,
        // The names an earlier caller gives the members above.
        OpenDialogFileFolder = OpenDialogFolderResult,
        OpenICIPDialog = IcipDialogResult,
    }

    /// <summary>
    /// Because numbering is by position, None is 2, not 0. A field of this type that is never
    /// assigned therefore reads as Populating.
    /// </summary>
    public enum ScanningSessionStateDetail
    {
        Populating,
        Updating,
        None,
        GetNewConfigurationData,
    }

    /// <summary>
    /// Members are numbered by position, from GetResults 0 to GetResultsRefreshAfterUpgrade 21. A
    /// new kind added after the last numbered-by-position member, and before the second names,
    /// leaves every existing number unchanged.
    /// </summary>
    public enum SessionRequestKind
    {
        GetResults,
        GetResultsWrongLanguage,
        GetResultsWrongSourceEnvironment,
        GetResultsWrongOverrideIntelDetection,
        GetResultsRefresh,
        GetResultsAfterInstall,
        GetResultsAfterInstallWrongLanguage,
        BackgroundDataUpdate,
        StartDownloads,
        GetDownloadProgress,
        CancelDownload,
        StartInstalls,
        GetInstallProgress,
        CancelInstall,
        UpdateUserLanguage,
        UpdateSourceEnvironment,
        UpdateOverrideIntelDetection,
        GetResultsWrongBetaOptIn,
        GetResultsWrongGraphicsDriverType,
        ReportInstallStatus,
        GetComponentConfiguration,
        GetResultsRefreshAfterUpgrade,
        // The names an earlier caller gives the members above.
        GetResultsBecauseOfLangChange = GetResultsWrongLanguage,
        GetResultsBecauseOfEnvChange = GetResultsWrongSourceEnvironment,
        GetResultsBecauseOfOverrideChange = GetResultsWrongOverrideIntelDetection,
        GetResultsBecauseOfBetaOptInChange = GetResultsWrongBetaOptIn,
        GetResultsAfterInstallBecauseOfLangChange = GetResultsAfterInstallWrongLanguage,
        /// <summary>
        /// ReportDownloadStatus has the same value as GetDownloadProgress. A switch therefore
        /// cannot hold separate case labels for both, because the compiler rejects duplicate case
        /// values.
        /// </summary>
        ReportDownloadStatus = GetDownloadProgress,
    }

    /// <summary>
    /// NoResult is 0, so it is the value of a field that was never assigned. Each second name below
    /// matches exactly one member.
    /// </summary>
    public enum SessionRequestProcessingResult
    {
        NoResult,
        ReadyToRun,
        Skip,
        Blocked,
        ProcessingError,
        // The names an earlier caller gives the members above.
        RunImmediately = ReadyToRun,
        DoNotRun = Skip,
        Retry = Blocked,
        Error = ProcessingError,
    }

    /// <summary>
    /// Error sits at -1, outside the 0..1 range. default(RefreshResult) is Repopulate, which its
    /// second name Unknown also refers to.
    /// </summary>
    public enum RefreshResult
    {
        Error = -1,
        Repopulate = 0,
        RefreshAndRepopulate = 1,
        // The names an earlier caller gives the members above.
        Failure = Error,
        Unknown = Repopulate,
        Completed = RefreshAndRepopulate,
    }

    /// <summary>
    /// NotApplicable is 0, which makes it the default. Blocked means NeedsUpdateBlocked (3), not a
    /// separate state.
    /// </summary>
    public enum UpdateStatus
    {
        NotApplicable = 0,
        UpToDate = 1,
        NeedsUpdate = 2,
        NeedsUpdateBlocked = 3,
        // The names an earlier caller gives the members above.
        NoUpdate = NotApplicable,
        Update = NeedsUpdate,
        Blocked = NeedsUpdateBlocked,
    }

    /// <summary>
    /// Error is -1, below the 0..3 run. UnknownUpdate refers to it, and NoUpdate refers to None
    /// (0), the default.
    /// </summary>
    public enum PayloadUpdateType
    {
        Error = -1,
        None = 0,
        Full = 1,
        Patch = 2,
        Invalid = 3,
        // The names an earlier caller gives the members above.
        NoUpdate = None,
        FullUpdate = Full,
        PartialUpdate = Patch,
        InvalidUpdate = Invalid,
        UnknownUpdate = Error,
    }

    public enum UpdateType
    {
        Driver,
        Firmware,
    }

    public enum DownloadPriorityLevel
    {
        Automatic = 0,
        UserInitiated = 1,
    }

    /// <summary>
    /// Cancelled is 0, the default. InvalidFolderSelected (4) has no second name.
    /// </summary>
    public enum SelectFolderResult
    {
        Cancelled = 0,
        FolderSelected = 1,
        ErrorDialogOpen = 2,
        ErrorServiceHelper = 3,
        InvalidFolderSelected = 4,
        // The names an earlier caller gives the members above.
        UnexecutedByTray = ErrorDialogOpen,
        FailedToCallTray = ErrorServiceHelper,
    }

    /// <summary>
    /// Each of the three error-code enums below uses 0 for NoError, so a value that was never
    /// assigned reports success.
    /// </summary>
    public enum OpenFolderErrorCodes
    {
        NoError = 0,
        DirectoryNotFound = 1,
        OpenFailed = 2,
    }

    public enum OpenIcipErrorCodes
    {
        NoError = 0,
        OpenFailed = 1,
        NotInstalled = 2,
    }

    public enum OpenFolderDialogErrorCodes
    {
        NoError = 0,
        TrayRequestFailed = 1,
    }

    /// <summary>
    /// Members are numbered by position with Test at 0. Only the folder-dialog members get second
    /// names.
    /// </summary>
    public enum WebSocketErrorCode
    {
        Test,
        OpenFolderDialog_InvalidDirectoryChosen,
        OpenFolderDialog_ErrorSavingSetting,
        OpenFolderDialog_UserCancelled,
        OpenFolderDialog_ErrorOpeningDialog,
        OpenIcipDialog_ErrorGettingResult,
        // The names an earlier caller gives the members above.
        InvalidFolderSelected = OpenFolderDialog_InvalidDirectoryChosen,
        NewFolderNotSavedToRegistry = OpenFolderDialog_ErrorSavingSetting,
        UserCancelledFolderDialog = OpenFolderDialog_UserCancelled,
        FailedToExecuteByTray = OpenFolderDialog_ErrorOpeningDialog,
    }

    /// <summary>
    /// Members are numbered by position from WrongVersion 0 to GraphicsDriverTypeChanged 7. That
    /// last member has no second name.
    /// </summary>
    public enum InvalidSessionReason
    {
        WrongVersion,
        OsChanged,
        UserLanguageChanged,
        SourceEnvironmentChanged,
        OverrideIntelDetectionChanged,
        InvalidSessionState,
        BetaOptInChanged,
        GraphicsDriverTypeChanged,
        // The names an earlier caller gives the members above.
        WrongSessionFileVersion = WrongVersion,
        DifferentDetectedOS = OsChanged,
        WrongLanguage = UserLanguageChanged,
        WrongSourceEnvironment = SourceEnvironmentChanged,
        WrongOverrideIntelDetection = OverrideIntelDetectionChanged,
        BadState = InvalidSessionState,
        WrongBetaOptIn = BetaOptInChanged
    }

    /// <summary>
    /// Default and HardwareID share 0 and carry the same Description, so a description lookup gives
    /// the same text whichever name the runtime reports. Custom has no Description. File needs its
    /// explicit 3: without it, it would follow HardwareID (0), take 1, and collide with Guid.
    /// </summary>
    public enum DetectionType
    {
        [Description("Default - By Hardware Id")]
        Default = 0,
        [Description("Installer GUID")]
        Guid = 1,
        Custom = 2,
        // The name an earlier caller gives Default.
        [Description("Default - By Hardware Id")]
        HardwareID = Default,
        File = 3
    }

    /// <summary>
    /// Unknown is set to 0 explicitly and the rest follow by position: Computer 1 through
    /// Unspecified 11.
    /// </summary>
    public enum SystemReportCategory
    {
        Unknown = 0,
        Computer,
        OperatingSystem,
        Processor,
        Chipset,
        Graphics,
        Audio,
        NetworkingAndIo,
        Memory,
        Storage,
        Other,
        Unspecified
    }

    /// <summary>
    /// Members are numbered by position: Unknown 0 through InstanceManufacturerAndModel 16.
    /// </summary>
    public enum SystemGatherQueryType
    {
        Unknown,
        Resources,
        WmiProperties,
        WmiProperty,
        WmiComputerSystem,
        WmiDriverProperty,
        RegistryValue,
        RegistryDotNetFrameworkVersions,
        RegistryInstalledInternetBrowsers,
        ThunderboltControllerProperty,
        ThunderboltDeviceProperties,
        Resource,
        WmiPropertyValue,
        WmiPropertyDriverProperty,
        WmiPropertyMultiple,
        ThunderboltDeviceMultiple,
        InstanceManufacturerAndModel
    }

    /// <summary>
    /// Members are numbered by position, so None is 0 and AudioRevision is 28.
    /// </summary>
    public enum SystemGatherQueryValueConversionType
    {
        None,
        Culture,
        BytesToGbsRound,
        BytesToGbs,
        KbsToGbs,
        MbsToGbs,
        FixedWidthDate,
        OnOff,
        DeviceAvailability,
        ConfigManagerErrorCode,
        ProcessorArchitecture,
        ProcessorVoltage,
        SystemType,
        ChipsetName,
        IntelBios,
        Revision,
        ProcessorId,
        CultureFromHexLcid,
        GigabytesRoundupFromBytes,
        MegabytesRoundupFromBytes,
        GigabytesRoundupFromKilobytes,
        GigabytesRoundupFromMegabytes,
        DateTime,
        OnOffBoolean,
        DeviceProblems,
        DeviceId,
        ChipsetString,
        IntelBiosFamilyVersion,
        AudioRevision
    }

    /// <summary>
    /// Numbering by position puts Default at 0 and None at 5. A value that was never assigned is
    /// therefore Default, not None.
    /// </summary>
    public enum SystemGatherNodeType
    {
        Default,
        WmiClassCollapse,
        WmiClassInstances,
        ThunderboltControllers,
        ThunderboltDevices,
        None,
        RootNode,
        WmiForceSingleNode,
        WmiChildSameClass,
        ThunderboltParent,
        ThunderboltChild
    }

    public enum SystemGatherNodeWmiFilterType
    {
        None,
        LogicalDisk,
        GrandparentLogicalDisk
    }

    /// <summary>
    /// Tray is a second name for Html (1), and Unknown (0) is the default.
    /// </summary>
    public enum SystemReportOutputType
    {
        Unknown = 0,
        Html = 1,
        // The name an earlier caller gives Html.
        Tray = Html
    }

    /// <summary>
    /// None is 0. The two second names equal 1 and 2.
    /// </summary>
    public enum EventNotificationTypes
    {
        None = 0,
        UnableToCheckForUpdates = 1,
        AutomaticUpdateFailed = 2,
        // The names an earlier caller gives the members above.
        CheckForUpdatesFailed = UnableToCheckForUpdates,
        AutoUpdateFailed = AutomaticUpdateFailed
    }
}
