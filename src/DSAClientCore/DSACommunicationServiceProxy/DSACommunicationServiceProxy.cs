namespace DSACommunicationServiceProxy {
    using System.Runtime.Serialization;
    using System;
    using DSAClientCore.WcfModels;
    using Intel.DSA.CommonCore.WcfModels;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventNotificationTypes", Namespace="http://schemas.datacontract.org/2004/07/DSAClientCore.Models")]
    public enum EventNotificationTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToCheckForUpdates = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutomaticUpdateFailed = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DSACommunicationServiceProxy.IDsa")]
    public interface IDsa {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInstall/GetInstallDetail", ReplyAction="http://tempuri.org/IInstall/GetInstallDetailResponse")]
        InstallDetail GetInstallDetail(int updateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInstall/GetInstallDetail", ReplyAction="http://tempuri.org/IInstall/GetInstallDetailResponse")]
        System.Threading.Tasks.Task<InstallDetail> GetInstallDetailAsync(int updateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotification/GetLastScanDetails", ReplyAction="http://tempuri.org/INotification/GetLastScanDetailsResponse")]
        AutoDetectDetails GetLastScanDetails();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotification/GetLastScanDetails", ReplyAction="http://tempuri.org/INotification/GetLastScanDetailsResponse")]
        System.Threading.Tasks.Task<AutoDetectDetails> GetLastScanDetailsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotification/AddEventNotification", ReplyAction="http://tempuri.org/INotification/AddEventNotificationResponse")]
        void AddEventNotification(EventNotificationTypes notificationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotification/AddEventNotification", ReplyAction="http://tempuri.org/INotification/AddEventNotificationResponse")]
        System.Threading.Tasks.Task AddEventNotificationAsync(EventNotificationTypes notificationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettings/OpenFolderDialogResult", ReplyAction="http://tempuri.org/ISettings/OpenFolderDialogResultResponse")]
        void OpenFolderDialogResult(SelectFolderResult selectFolderResult, string selectedFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettings/OpenFolderDialogResult", ReplyAction="http://tempuri.org/ISettings/OpenFolderDialogResultResponse")]
        System.Threading.Tasks.Task OpenFolderDialogResultAsync(SelectFolderResult selectFolderResult, string selectedFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettings/SetSystemDefaultLanguage", ReplyAction="http://tempuri.org/ISettings/SetSystemDefaultLanguageResponse")]
        void SetSystemDefaultLanguage(string currentCultureName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettings/SetSystemDefaultLanguage", ReplyAction="http://tempuri.org/ISettings/SetSystemDefaultLanguageResponse")]
        System.Threading.Tasks.Task SetSystemDefaultLanguageAsync(string currentCultureName);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageIds", Namespace="http://schemas.datacontract.org/2004/07/Intel.DSA.CommonCore.Rules.Enums")]
    public enum MessageIds : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArcOsNotCompatible = 1000,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArcResizableBarNotSupported = 1001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArcResizableBarNotEnabled = 1002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArcCheckResizableBarError = 1003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArcNotRunningInUefiMode = 1004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArcCompatibilityPass = 1005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckPlatformError = 2000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckAmdPlatform = 2001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlatformFwUpdateAvailable = 2002,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlatformFwWithoutReBar = 2003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlatformFwOnOdm = 2004,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlatformLegacy = 2005,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        IntelArcReady = 2006,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupNoConfigDataNoInternet = 4000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupNoConfigDataNetworkError = 4001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupNoConfigDataUnknown = 4002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupInvalidConfigData = 4003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupPopulateException = 4004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionBadRulesEngine = 4005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionForceRefreshNoConfigDataNoInternet = 4006,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionForceRefreshNoConfigDataNetworkError = 4007,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionForceRefreshInvalidConfigData = 4008,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionForceRefreshPopulateException = 4009,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionAfterInstallPopulateException = 4010,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupPersistentSessionNotStarted = 4011,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionForceRefreshNoInternetFallbackData = 4012,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionForceRefreshNetworkErrorFallbackData = 4013,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupStaleConfigDataNoInternet = 4014,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStartupStaleConfigDataNetworkError = 4015,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStaleDeviceData = 4016,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStaleUpdateData = 4017,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStaleStorageDeviceData = 4018,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionStaleSystemInventoryData = 4019,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionNoDsaOs = 4020,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionNoSafeDsaDirectory = 4021,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdatePopulateException = 4022,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdateNoConfigDataNoInternet = 4023,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdateStaleConfigDataNoInternet = 4024,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdateNoConfigDataNetworkError = 4025,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdateStaleConfigDataNetworkError = 4026,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdateInvalidConfigData = 4027,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionUpdateStaleConfigData = 4028,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionNoSoftwareConfigurations = 4029,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionRefreshLimitNoConfigData = 4030,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectFolderResult", Namespace="http://schemas.datacontract.org/2004/07/DSAClientCore.Models")]
    public enum SelectFolderResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FolderSelected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ErrorDialogOpen = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ErrorServiceHelper = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidFolderSelected = 4,
    }
}
