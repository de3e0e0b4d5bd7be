using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Reads the DSA settings, with their defaults and validation (SettingsReadController).
    /// </summary>
    public interface ISettingsRead
    {
        LanguageSetting GetLanguageSetting();
        bool IsLanguageSettingValid();
        UserLanguage GetSystemDefaultLanguage();
        bool GetSelectableGraphicsFlag();
        GraphicsDriverType GetGraphicsDriverType();
        bool GetDataEnvironmentFlag();
        SourceEnvironment GetSourceEnvironment();
        bool GetDisableAutoSelfUpdate();
        bool GetOverrideIntelDetection();
        int GetResultsRefreshCount();
        long GetResultsRefreshTicks();
        int GetNumberUpdatesAvailable();
        NotificationFrequencyEnum GetNotificationFrequency();
        bool GetAutoDownload();
        bool GetBetaOptIn();
        string GetAvailableUpdateIds();
        string GetDsaDirectory();
        string GetDsaDirectoryNoFallback();
        bool GetDsaDirectoryFallback();
        string GetDownloadsDirectory();
        string GetDownloadsDirectoryBase();
        bool GetDownloadsDirectoryFallback();
        bool IsCustomDownloadsDirectory();
        string GetDsaDataDirectory();
        string GetDsaLogDirectory();
        string GetDsaServiceLogDirectory();
        string GetDsaLocalLogDirectory();
        string GetDsaInstallsLogDirectory();
        void LogSettings(ILogging logging);
    }
}
