namespace Intel.DSA.CommonCore.Models.Telemetry
{
    // The exceptions that are recorded to telemetry: the type names the event, the message
    // carries its details. Most are recorded without being thrown.

    public class CompareDriversNullVersionException : Exception
    {
        public CompareDriversNullVersionException() { }
        public CompareDriversNullVersionException(string message) : base(message) { }
        public CompareDriversNullVersionException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyConfirmSafeDirectoryException : Exception
    {
        public CreateOrVerifyConfirmSafeDirectoryException() { }
        public CreateOrVerifyConfirmSafeDirectoryException(string message) : base(message) { }
        public CreateOrVerifyConfirmSafeDirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyCreateDirectoryFailedException : Exception
    {
        public CreateOrVerifyCreateDirectoryFailedException() { }
        public CreateOrVerifyCreateDirectoryFailedException(string message) : base(message) { }
        public CreateOrVerifyCreateDirectoryFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyCreateFuncFailedException : Exception
    {
        public CreateOrVerifyCreateFuncFailedException() { }
        public CreateOrVerifyCreateFuncFailedException(string message) : base(message) { }
        public CreateOrVerifyCreateFuncFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyInvalidPathLengthException : Exception
    {
        public CreateOrVerifyInvalidPathLengthException() { }
        public CreateOrVerifyInvalidPathLengthException(string message) : base(message) { }
        public CreateOrVerifyInvalidPathLengthException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyMissingDirectoryException : Exception
    {
        public CreateOrVerifyMissingDirectoryException() { }
        public CreateOrVerifyMissingDirectoryException(string message) : base(message) { }
        public CreateOrVerifyMissingDirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyMissingTempDirectoryException : Exception
    {
        public CreateOrVerifyMissingTempDirectoryException() { }
        public CreateOrVerifyMissingTempDirectoryException(string message) : base(message) { }
        public CreateOrVerifyMissingTempDirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyUnsafeDirectoryException : Exception
    {
        public CreateOrVerifyUnsafeDirectoryException() { }
        public CreateOrVerifyUnsafeDirectoryException(string message) : base(message) { }
        public CreateOrVerifyUnsafeDirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class CreateOrVerifyUnsafeTreeException : Exception
    {
        public CreateOrVerifyUnsafeTreeException() { }
        public CreateOrVerifyUnsafeTreeException(string message) : base(message) { }
        public CreateOrVerifyUnsafeTreeException(string message, Exception inner) : base(message, inner) { }
    }

    public class DownloadCacheEmptyException : Exception
    {
        public DownloadCacheEmptyException() { }
        public DownloadCacheEmptyException(string message) : base(message) { }
        public DownloadCacheEmptyException(string message, Exception inner) : base(message, inner) { }
    }

    public class DsaVersionOutOfDateException : Exception
    {
        public DsaVersionOutOfDateException() { }
        public DsaVersionOutOfDateException(string message) : base(message) { }
        public DsaVersionOutOfDateException(string message, Exception inner) : base(message, inner) { }
    }

    public class ErrorPayloadUpdateException : Exception
    {
        public ErrorPayloadUpdateException() { }
        public ErrorPayloadUpdateException(string message) : base(message) { }
        public ErrorPayloadUpdateException(string message, Exception inner) : base(message, inner) { }
    }

    public class FailedToStartSelfUpdateProcess : Exception
    {
        public FailedToStartSelfUpdateProcess() { }
        public FailedToStartSelfUpdateProcess(string message) : base(message) { }
        public FailedToStartSelfUpdateProcess(string message, Exception inner) : base(message, inner) { }
    }

    public class FileSizeIncorrectException : Exception
    {
        public FileSizeIncorrectException() { }
        public FileSizeIncorrectException(string message) : base(message) { }
        public FileSizeIncorrectException(string message, Exception inner) : base(message, inner) { }
    }

    public class GetMostRecentDriverNullVersionException : Exception
    {
        public GetMostRecentDriverNullVersionException() { }
        public GetMostRecentDriverNullVersionException(string message) : base(message) { }
        public GetMostRecentDriverNullVersionException(string message, Exception inner) : base(message, inner) { }
    }

    public class GetProductsAndDownloadsResultsNullException : Exception
    {
        public GetProductsAndDownloadsResultsNullException() { }
        public GetProductsAndDownloadsResultsNullException(string message) : base(message) { }
        public GetProductsAndDownloadsResultsNullException(string message, Exception inner) : base(message, inner) { }
    }

    public class HashCalculationFailedException : Exception
    {
        public HashCalculationFailedException() { }
        public HashCalculationFailedException(string message) : base(message) { }
        public HashCalculationFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class HashIncorrectException : Exception
    {
        public HashIncorrectException() { }
        public HashIncorrectException(string message) : base(message) { }
        public HashIncorrectException(string message, Exception inner) : base(message, inner) { }
    }

    public class IcipNotInstalledException : Exception
    {
        public IcipNotInstalledException() { }
        public IcipNotInstalledException(string message) : base(message) { }
        public IcipNotInstalledException(string message, Exception inner) : base(message, inner) { }
    }

    public class IcipOpenDialogFailedException : Exception
    {
        public IcipOpenDialogFailedException() { }
        public IcipOpenDialogFailedException(string message) : base(message) { }
        public IcipOpenDialogFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class InstallStartFailedException : Exception
    {
        public InstallStartFailedException() { }
        public InstallStartFailedException(string message) : base(message) { }
        public InstallStartFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidDownloadRecordIdException : Exception
    {
        public InvalidDownloadRecordIdException() { }
        public InvalidDownloadRecordIdException(string message) : base(message) { }
        public InvalidDownloadRecordIdException(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidPayloadUpdateException : Exception
    {
        public InvalidPayloadUpdateException() { }
        public InvalidPayloadUpdateException(string message) : base(message) { }
        public InvalidPayloadUpdateException(string message, Exception inner) : base(message, inner) { }
    }

    public class KillProcessException : Exception
    {
        public KillProcessException() { }
        public KillProcessException(string message) : base(message) { }
        public KillProcessException(string message, Exception inner) : base(message, inner) { }
    }

    public class NetworkRefreshFailed : Exception
    {
        public NetworkRefreshFailed() { }
        public NetworkRefreshFailed(string message) : base(message) { }
        public NetworkRefreshFailed(string message, Exception inner) : base(message, inner) { }
    }

    public class NetworkRefreshFailedNoFallback : Exception
    {
        public NetworkRefreshFailedNoFallback() { }
        public NetworkRefreshFailedNoFallback(string message) : base(message) { }
        public NetworkRefreshFailedNoFallback(string message, Exception inner) : base(message, inner) { }
    }

    public class NoRegistryFileException : Exception
    {
        public NoRegistryFileException() { }
        public NoRegistryFileException(string message) : base(message) { }
        public NoRegistryFileException(string message, Exception inner) : base(message, inner) { }
    }

    public class NoSoftwareConfigurations : Exception
    {
        public NoSoftwareConfigurations() { }
        public NoSoftwareConfigurations(string message) : base(message) { }
        public NoSoftwareConfigurations(string message, Exception inner) : base(message, inner) { }
    }

    public class NoVersionFromConfigurationDataException : Exception
    {
        public NoVersionFromConfigurationDataException() { }
        public NoVersionFromConfigurationDataException(string message) : base(message) { }
        public NoVersionFromConfigurationDataException(string message, Exception inner) : base(message, inner) { }
    }

    public class OnStartDotNetFrameworkNotInstalledException : Exception
    {
        public OnStartDotNetFrameworkNotInstalledException() { }
        public OnStartDotNetFrameworkNotInstalledException(string message) : base(message) { }
        public OnStartDotNetFrameworkNotInstalledException(string message, Exception inner) : base(message, inner) { }
    }

    public class RefreshLimitNoFallback : Exception
    {
        public RefreshLimitNoFallback() { }
        public RefreshLimitNoFallback(string message) : base(message) { }
        public RefreshLimitNoFallback(string message, Exception inner) : base(message, inner) { }
    }

    public class RegistryUpdateCheckException : Exception
    {
        public RegistryUpdateCheckException() { }
        public RegistryUpdateCheckException(string message) : base(message) { }
        public RegistryUpdateCheckException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestInvalidDataException : Exception
    {
        public RestInvalidDataException() { }
        public RestInvalidDataException(string message) : base(message) { }
        public RestInvalidDataException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestMethodFailedException : Exception
    {
        public RestMethodFailedException() { }
        public RestMethodFailedException(string message) : base(message) { }
        public RestMethodFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestNoCountryException : Exception
    {
        public RestNoCountryException() { }
        public RestNoCountryException(string message) : base(message) { }
        public RestNoCountryException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestNoDataException : Exception
    {
        public RestNoDataException() { }
        public RestNoDataException(string message) : base(message) { }
        public RestNoDataException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestNoIdException : Exception
    {
        public RestNoIdException() { }
        public RestNoIdException(string message) : base(message) { }
        public RestNoIdException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestNoLanguageException : Exception
    {
        public RestNoLanguageException() { }
        public RestNoLanguageException(string message) : base(message) { }
        public RestNoLanguageException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestNoPageIndexException : Exception
    {
        public RestNoPageIndexException() { }
        public RestNoPageIndexException(string message) : base(message) { }
        public RestNoPageIndexException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestNoPageSizeException : Exception
    {
        public RestNoPageSizeException() { }
        public RestNoPageSizeException(string message) : base(message) { }
        public RestNoPageSizeException(string message, Exception inner) : base(message, inner) { }
    }

    public class RestUnsupportedMethodException : Exception
    {
        public RestUnsupportedMethodException() { }
        public RestUnsupportedMethodException(string message) : base(message) { }
        public RestUnsupportedMethodException(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionGetComputerDsaOperatingSystemFailedException : Exception
    {
        public SessionGetComputerDsaOperatingSystemFailedException() { }
        public SessionGetComputerDsaOperatingSystemFailedException(string message) : base(message) { }
        public SessionGetComputerDsaOperatingSystemFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionNoDsaOs : Exception
    {
        public SessionNoDsaOs() { }
        public SessionNoDsaOs(string message) : base(message) { }
        public SessionNoDsaOs(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionOnStartBadState : Exception
    {
        public SessionOnStartBadState() { }
        public SessionOnStartBadState(string message) : base(message) { }
        public SessionOnStartBadState(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionOnStartInitConfigDataFailed : Exception
    {
        public SessionOnStartInitConfigDataFailed() { }
        public SessionOnStartInitConfigDataFailed(string message) : base(message) { }
        public SessionOnStartInitConfigDataFailed(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionOnStartInitConfigDataStaleFailed : Exception
    {
        public SessionOnStartInitConfigDataStaleFailed() { }
        public SessionOnStartInitConfigDataStaleFailed(string message) : base(message) { }
        public SessionOnStartInitConfigDataStaleFailed(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionOnStartOsDataError : Exception
    {
        public SessionOnStartOsDataError() { }
        public SessionOnStartOsDataError(string message) : base(message) { }
        public SessionOnStartOsDataError(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionOsDetailsCollectionNullException : Exception
    {
        public SessionOsDetailsCollectionNullException() { }
        public SessionOsDetailsCollectionNullException(string message) : base(message) { }
        public SessionOsDetailsCollectionNullException(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionWrongBetaOptInException : Exception
    {
        public SessionWrongBetaOptInException() { }
        public SessionWrongBetaOptInException(string message) : base(message) { }
        public SessionWrongBetaOptInException(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionWrongLanguageException : Exception
    {
        public SessionWrongLanguageException() { }
        public SessionWrongLanguageException(string message) : base(message) { }
        public SessionWrongLanguageException(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionWrongOverrideIntelDetectionException : Exception
    {
        public SessionWrongOverrideIntelDetectionException() { }
        public SessionWrongOverrideIntelDetectionException(string message) : base(message) { }
        public SessionWrongOverrideIntelDetectionException(string message, Exception inner) : base(message, inner) { }
    }

    public class SessionWrongSourceEnvironmentException : Exception
    {
        public SessionWrongSourceEnvironmentException() { }
        public SessionWrongSourceEnvironmentException(string message) : base(message) { }
        public SessionWrongSourceEnvironmentException(string message, Exception inner) : base(message, inner) { }
    }

    public class SettingsFolderPathNullOrEmptyException : Exception
    {
        public SettingsFolderPathNullOrEmptyException() { }
        public SettingsFolderPathNullOrEmptyException(string message) : base(message) { }
        public SettingsFolderPathNullOrEmptyException(string message, Exception inner) : base(message, inner) { }
    }

    public class SettingsNoFlagException : Exception
    {
        public SettingsNoFlagException() { }
        public SettingsNoFlagException(string message) : base(message) { }
        public SettingsNoFlagException(string message, Exception inner) : base(message, inner) { }
    }

    public class SettingsOpenFolderFailedException : Exception
    {
        public SettingsOpenFolderFailedException() { }
        public SettingsOpenFolderFailedException(string message) : base(message) { }
        public SettingsOpenFolderFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class SettingsSetFailedException : Exception
    {
        public SettingsSetFailedException() { }
        public SettingsSetFailedException(string message) : base(message) { }
        public SettingsSetFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class SettingsWrongTypeException : Exception
    {
        public SettingsWrongTypeException() { }
        public SettingsWrongTypeException(string message) : base(message) { }
        public SettingsWrongTypeException(string message, Exception inner) : base(message, inner) { }
    }

    public class StaleDeviceDataFallback : Exception
    {
        public StaleDeviceDataFallback() { }
        public StaleDeviceDataFallback(string message) : base(message) { }
        public StaleDeviceDataFallback(string message, Exception inner) : base(message, inner) { }
    }

    public class StaleSoftwareConfigurationsFallback : Exception
    {
        public StaleSoftwareConfigurationsFallback() { }
        public StaleSoftwareConfigurationsFallback(string message) : base(message) { }
        public StaleSoftwareConfigurationsFallback(string message, Exception inner) : base(message, inner) { }
    }

    public class StaleStorageDeviceDataFallback : Exception
    {
        public StaleStorageDeviceDataFallback() { }
        public StaleStorageDeviceDataFallback(string message) : base(message) { }
        public StaleStorageDeviceDataFallback(string message, Exception inner) : base(message, inner) { }
    }

    public class StaleSystemInventoryDataFallback : Exception
    {
        public StaleSystemInventoryDataFallback() { }
        public StaleSystemInventoryDataFallback(string message) : base(message) { }
        public StaleSystemInventoryDataFallback(string message, Exception inner) : base(message, inner) { }
    }

    public class StopServiceFailedException : Exception
    {
        public StopServiceFailedException() { }
        public StopServiceFailedException(string message) : base(message) { }
        public StopServiceFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class SystemInventoryFailedTranslations : Exception
    {
        public SystemInventoryFailedTranslations() { }
        public SystemInventoryFailedTranslations(string message) : base(message) { }
        public SystemInventoryFailedTranslations(string message, Exception inner) : base(message, inner) { }
    }

    public class SystemInventoryFailedXmlDocument : Exception
    {
        public SystemInventoryFailedXmlDocument() { }
        public SystemInventoryFailedXmlDocument(string message) : base(message) { }
        public SystemInventoryFailedXmlDocument(string message, Exception inner) : base(message, inner) { }
    }

    public class UnexpectedStartSessionState : Exception
    {
        public UnexpectedStartSessionState() { }
        public UnexpectedStartSessionState(string message) : base(message) { }
        public UnexpectedStartSessionState(string message, Exception inner) : base(message, inner) { }
    }

    public class UnknownOem : Exception
    {
        public UnknownOem() { }
        public UnknownOem(string message) : base(message) { }
        public UnknownOem(string message, Exception inner) : base(message, inner) { }
    }

    public class UnsafeFileException : Exception
    {
        public UnsafeFileException() { }
        public UnsafeFileException(string message) : base(message) { }
        public UnsafeFileException(string message, Exception inner) : base(message, inner) { }
    }

    public class UpdatePendingInstallsIdMismatchException : Exception
    {
        public UpdatePendingInstallsIdMismatchException() { }
        public UpdatePendingInstallsIdMismatchException(string message) : base(message) { }
        public UpdatePendingInstallsIdMismatchException(string message, Exception inner) : base(message, inner) { }
    }

    public class VerifyDirectoryCheckPermFuncFailedException : Exception
    {
        public VerifyDirectoryCheckPermFuncFailedException() { }
        public VerifyDirectoryCheckPermFuncFailedException(string message) : base(message) { }
        public VerifyDirectoryCheckPermFuncFailedException(string message, Exception inner) : base(message, inner) { }
    }

    public class VerifyDirectoryMissingDirectoryException : Exception
    {
        public VerifyDirectoryMissingDirectoryException() { }
        public VerifyDirectoryMissingDirectoryException(string message) : base(message) { }
        public VerifyDirectoryMissingDirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class VerifyDirectoryUnsafeDirectoryException : Exception
    {
        public VerifyDirectoryUnsafeDirectoryException() { }
        public VerifyDirectoryUnsafeDirectoryException(string message) : base(message) { }
        public VerifyDirectoryUnsafeDirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class WaitForChildProcessExitFailedToKillException : Exception
    {
        public WaitForChildProcessExitFailedToKillException() { }
        public WaitForChildProcessExitFailedToKillException(string message) : base(message) { }
        public WaitForChildProcessExitFailedToKillException(string message, Exception inner) : base(message, inner) { }
    }

    public class WaitForChildProcessExitTimeoutException : Exception
    {
        public WaitForChildProcessExitTimeoutException() { }
        public WaitForChildProcessExitTimeoutException(string message) : base(message) { }
        public WaitForChildProcessExitTimeoutException(string message, Exception inner) : base(message, inner) { }
    }
}
