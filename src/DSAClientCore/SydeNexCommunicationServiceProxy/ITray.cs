namespace SydeNexCommunicationServiceProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SydeNexCommunicationServiceProxy.ITray")]
    public interface ITray {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrayControl/Stop", ReplyAction="http://tempuri.org/ITrayControl/StopResponse")]
        void Stop();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrayControl/Stop", ReplyAction="http://tempuri.org/ITrayControl/StopResponse")]
        System.Threading.Tasks.Task StopAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettingsSupport/OpenFolderDialog", ReplyAction="http://tempuri.org/ISettingsSupport/OpenFolderDialogResponse")]
        void OpenFolderDialog();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettingsSupport/OpenFolderDialog", ReplyAction="http://tempuri.org/ISettingsSupport/OpenFolderDialogResponse")]
        System.Threading.Tasks.Task OpenFolderDialogAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettingsSupport/UpdateLanguage", ReplyAction="http://tempuri.org/ISettingsSupport/UpdateLanguageResponse")]
        int UpdateLanguage();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettingsSupport/UpdateLanguage", ReplyAction="http://tempuri.org/ISettingsSupport/UpdateLanguageResponse")]
        System.Threading.Tasks.Task<int> UpdateLanguageAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettingsSupport/RestartLogging", ReplyAction="http://tempuri.org/ISettingsSupport/RestartLoggingResponse")]
        void RestartLogging();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISettingsSupport/RestartLogging", ReplyAction="http://tempuri.org/ISettingsSupport/RestartLoggingResponse")]
        System.Threading.Tasks.Task RestartLoggingAsync();
    }
}
