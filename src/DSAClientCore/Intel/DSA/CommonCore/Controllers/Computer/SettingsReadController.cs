/*
 * Reads the application's settings through an ISettingsSource and turns each one into a typed
 * value that is always usable. Every getter catches read and parse failures, logs them, and
 * returns a fixed default, so absent, out-of-range and corrupt values all become the same
 * fallback. Integer settings are checked with Enum.IsDefined before they are cast. The
 * DataEnvironment flag gates the SourceEnvironment, DisableAutoSelfUpdate and
 * OverrideIntelDetection getters, and SelectableGraphics gates GraphicsDriverType. Every path
 * method starts from GetDsaDirectory, which picks one of two static directories that the
 * constructor fills in, so a path is only meaningful once an instance has been built. LogSettings
 * reads the values back through the same getters.
 */
using System;
using System.IO;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.Common.Rules.Enums;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Controller class for reading DSA application settings.
    /// </summary>
    public class SettingsReadController : ISettingsRead
    {
        /// <summary>
        /// The registry value name for the <see cref="LanguageSetting"/> setting.
        /// </summary>
        public const String LANGUAGE_SETTING_NAME = "LanguageSetting";
        /// <summary>
        /// The registry value name for the system default user language.
        /// </summary>
        public const String SYSTEM_DEFAULT_LANGUAGE = "SystemDefaultLanguage";
        /// <summary>
        /// The registry value name for the <see cref="SourceEnvironment"/> setting.
        /// </summary>
        public const String SOURCE_ENVIRONMENT_SETTING_NAME = "SourceEnvironment";
        /// <summary>
        /// The registry value name for the OverrideIntelDetection setting.
        /// </summary>
        public const String OVERRIDE_INTEL_DETECTION_SETTING_NAME = "OverrideIntelDetection";
        /// <summary>
        /// The registry value name for the ResultsRefreshCount setting.
        /// </summary>
        public const String RESULTS_REFRESH_COUNT_SETTING_NAME = "ResultsRefreshCount";
        /// <summary>
        /// The registry value name for the ResultsRefreshTicks setting.
        /// </summary>
        public const String RESULTS_REFRESH_TICKS_SETTING_NAME = "ResultsRefreshTicks";
        /// <summary>
        /// The registry value name for the NumberUpdatesAvailable setting.
        /// </summary>
        public const String NUMBER_UPDATES_AVAILABLE_SETTING_NAME = "NumberUpdatesAvailable";
        /// <summary>
        /// The registry value name for the AvailableUpdateIds setting.
        /// </summary>
        public const String AVAILABLE_UPDATE_IDS_SETTING_NAME = "AvailableUpdateIds";
        /// <summary>
        /// The registry value name for the <see cref="NotificationFrequencyEnum"/> setting.
        /// </summary>
        public const String NOTIFICATION_FREQUENCY_SETTING_NAME = "NotificationFrequency";
        /// <summary>
        /// The registry value name for the AutoDownload setting.
        /// </summary>
        public const String AUTO_DOWNLOAD_SETTING_NAME = "AutoDownload";
        /// <summary>
        /// The registry value name for the BetaOptIn setting.
        /// </summary>
        public const String BETA_OPT_IN_SETTING_NAME = "BetaOptIn";
        /// <summary>
        /// The registry value name for the DownloadsDirectory setting.
        /// </summary>
        public const String DOWNLOADS_DIRECTORY_SETTING_NAME = "DownloadsDirectory";
        /// <summary>
        /// The registry value name for the DownloadsDirectoryFallback setting.
        /// </summary>
        public const String DOWNLOADS_DIRECTORY_FALLBACK_SETTING_NAME = "DownloadsDirectoryFallback";
        /// <summary>
        /// The registry value name for the DsaDirectory setting.
        /// </summary>
        public const String DSA_DIRECTORY_SETTING_NAME = "DsaDirectory";
        /// <summary>
        /// The registry value name for the <see cref="DsaDirectoryFallback"/> setting.
        /// </summary>
        public const String DSA_DIRECTORY_FALLBACK_SETTING_NAME = "DsaDirectoryFallback";
        /// <summary>
        /// The registry value name for the DataEnvironment setting.
        /// </summary>
        public const String DATA_ENVIRONMENT_SETTING_NAME = "DataEnvironment";
        /// <summary>
        /// The registry value name for the DisableAutoSelfUpdate setting.
        /// </summary>
        public const String DISABLE_AUTO_SELF_UPDATE_SETTING_NAME = "DisableAutoSelfUpdate";
        /// <summary>
        /// The registry value name for the SelectableGraphics setting.
        /// </summary>
        public const String SELECTABLE_GRAPHICS_SETTING_NAME = "SelectableGraphics";
        /// <summary>
        /// The registry value name for the GraphicsDriverType setting.
        /// </summary>
        public const String GRAPHICS_DRIVER_TYPE_SETTING_NAME = "GraphicsDriverType";
        /// <summary>
        /// The subdirectory name for the DSA directory that holds data.
        /// </summary>
        public const String DATA_DIR_NAME = "Data";
        /// <summary>
        /// The subdirectory name for the DSA directory that holds downloads.
        /// </summary>
        public const String DOWNLOADS_DIR_NAME = "Downloads";
        /// <summary>
        /// The subdirectory name for the DSA directory that holds all DSA logs.
        /// </summary>
        public const String LOGS_DIR_NAME = "Logs";
        /// <summary>
        /// The subdirectory name for the DSA logs directory that holds service logs.
        /// </summary>
        public const String SERVICE_LOGS_DIR_NAME = "Service";
        /// <summary>
        /// The subdirectory name for the DSA logs directory that holds client logs.
        /// </summary>
        public const String LOCAL_LOGS_DIR_NAME = "Local";
        /// <summary>
        /// The subdirectory name for the DSA local logs directory that holds install logs.
        /// </summary>
        public const String INSTALLS_LOGS_DIR_NAME = "Installs";

        /// <summary>
        /// Interface for accessing operations from <see cref="SettingsSourceController"/>.
        /// </summary>
        public ISettingsSource SettingsSourceController { protected get; set; }

        /// <summary>
        /// Interface for accessing operations from <see cref="BuildKindController"/>.
        /// </summary>
        public IBuildKind BuildKind { protected get; set; }

        /// <summary>
        /// Interface for accessing logging operations.
        /// </summary>
        public ILogging Logging { protected get; set; }

        /// <summary>
        /// Interface for accessing file system safety operations.
        /// </summary>
        public IFileSystemSafety FileSystemSafety { protected get; set; }

        /// <summary>
        /// The default DSA directory depending on the operating system.
        /// </summary>
        public static string DefaultDsaDirectory { get; private set; }

        /// <summary>
        /// The fallback DSA directory if the user has not set it.
        /// </summary>
        public static string DsaDirectoryFallback { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SettingsReadController()
        {
            // Each dependency is created here, but the setters are public, so a caller can replace
            // any of them after construction. The getters are protected, so only this class and
            // its subclasses read them back.
            SettingsSourceController = new SettingsSourceController();
            Logging = Global.Logging;

            // This one file-system instance serves both the safety controller and the common
            // application data lookup below.
            IFileSystem fileSystem = new FileSystemController();
            FileSystemSafety = new FileSystemSafetyController(fileSystem);

            BuildKind = new BuildKindController();

            // Get the common application data folder.
            String commonAppDataFolder = fileSystem.GetCommonApplicationDataFolder();
            // DefaultDsaDirectory and DsaDirectoryFallback are static but set in this instance
            // constructor. Every new instance therefore recomputes them for all instances, and
            // they stay null until the first instance is built.
            DefaultDsaDirectory = Path.Combine(commonAppDataFolder, "Intel", "DSA");
            // ExpandEnvironmentVariables leaves %SystemRoot% as literal text if the variable is
            // undefined. With SystemRoot set to C:\Windows, the fallback is C:\Windows\Temp
            // followed by the two fixed segments.
            DsaDirectoryFallback = Path.Combine(Environment.ExpandEnvironmentVariables("%SystemRoot%"), "Temp", "Intel", "DSA");
        }

        /// <inheritdoc />
        public LanguageSetting GetLanguageSetting()
        {
            // Three cases end in SystemDefault: the value is absent, the number is not a
            // LanguageSetting, or the text cannot be parsed. For example, stored "999" is logged
            // and rejected, while stored "abc" makes ReadIntSetting throw
            // ArgumentOutOfRangeException into the catch.
            try
            {
                int? setting = SettingsSourceController.ReadIntSetting(LANGUAGE_SETTING_NAME);
                if (setting is null)
                {
                    return LanguageSetting.SystemDefault;
                }

                // This check is needed because casting an int to an enum never fails. Without it,
                // (LanguageSetting)999 would be returned as a value with no name.
                if (!Enum.IsDefined(typeof(LanguageSetting), setting.Value))
                {
                    Global.Logging.TraceError(
                        $"{setting.Value} is not a valid {LANGUAGE_SETTING_NAME} setting",
                        GetType(), nameof(GetLanguageSetting));
                    return LanguageSetting.SystemDefault;
                }

                return (LanguageSetting)setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get LanguageSetting setting", ex,
                    GetType(), nameof(GetLanguageSetting));
                return LanguageSetting.SystemDefault;
            }
        }

        /// <inheritdoc />
        public bool IsLanguageSettingValid()
        {
            try
            {
                int? setting = SettingsSourceController.ReadIntSetting(LANGUAGE_SETTING_NAME);
                if (setting is null)
                {
                    return true; // LanguageSetting setting is valid because it doesn't exist yet.
                }

                // A stored number that LanguageSetting does not define is the case that gives
                // false.
                if (!Enum.IsDefined(typeof(LanguageSetting), setting.Value))
                {
                    Global.Logging.TraceError(
                        $"{setting.Value} is not a valid {LANGUAGE_SETTING_NAME} setting",
                        GetType(), nameof(IsLanguageSettingValid));
                    return false;
                }
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get LanguageSetting setting", ex,
                    GetType(), nameof(IsLanguageSettingValid));
            }
            return true;
        }

        /// <inheritdoc />
        public UserLanguage GetSystemDefaultLanguage()
        {
            // The LocalizationController is created inside the try, so a failure while building it
            // also ends at UserLanguage.En.
            try
            {
                LocalizationController localizationController = new LocalizationController();

                // An absent or undefined value falls back to the lookup based on the current
                // culture. Only an exception gives the fixed En.
                int? setting = SettingsSourceController.ReadIntSetting(SYSTEM_DEFAULT_LANGUAGE);
                if (setting is null)
                {
                    // No system default language set, see if we can find one using the system current culture.
                    return localizationController.GetUserLanguageFromSystemDefault();
                }

                if (!Enum.IsDefined(typeof(UserLanguage), setting.Value))
                {
                    Global.Logging.TraceError(
                        $"{setting.Value} is not a valid {SYSTEM_DEFAULT_LANGUAGE} setting",
                        GetType(), nameof(GetSystemDefaultLanguage));
                    // Fallback to getting from system default culture
                    return localizationController.GetUserLanguageFromSystemDefault();
                }

                return (UserLanguage)setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get SystemDefaultLanguage setting", ex,
                    GetType(), nameof(GetSystemDefaultLanguage));
                return UserLanguage.En;
            }
        }

        /// <inheritdoc />
        public bool GetSelectableGraphicsFlag()
        {
            try
            {
                // ReadFlag only reports whether the value exists as a string. Any stored text,
                // even "False", makes this return true.
                return SettingsSourceController.ReadFlag(SELECTABLE_GRAPHICS_SETTING_NAME);
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get SelectableGraphics setting", ex,
                    GetType(), nameof(GetSelectableGraphicsFlag));
                return false;
            }
        }

        /// <inheritdoc />
        public GraphicsDriverType GetGraphicsDriverType()
        {
            try
            {
                // GraphicsDriverType is read only when the SelectableGraphics flag is present;
                // otherwise the result is NotApplicable, whatever is stored.
                // GetSelectableGraphicsFlag catches its own errors, so this call cannot throw.
                if (!GetSelectableGraphicsFlag())
                {
                    return GraphicsDriverType.NotApplicable;
                }

                int? setting = SettingsSourceController.ReadIntSetting(GRAPHICS_DRIVER_TYPE_SETTING_NAME);
                if (setting is null)
                {
                    return GraphicsDriverType.NotApplicable;
                }

                if (!Enum.IsDefined(typeof(GraphicsDriverType), setting.Value))
                {
                    Global.Logging.TraceError(
                        $"{setting.Value} is not a valid {GRAPHICS_DRIVER_TYPE_SETTING_NAME} setting",
                        GetType(), nameof(GetGraphicsDriverType));
                    return GraphicsDriverType.NotApplicable;
                }

                return (GraphicsDriverType)setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get GraphicsDriverType setting", ex,
                    GetType(), nameof(GetGraphicsDriverType));
                return GraphicsDriverType.NotApplicable;
            }
        }

        /// <inheritdoc />
        public bool GetDataEnvironmentFlag()
        {
            try
            {
                // Whether DataEnvironment is present decides if the source environment,
                // disable-auto-self-update and override-detection settings are read at all.
                return SettingsSourceController.ReadFlag(DATA_ENVIRONMENT_SETTING_NAME);
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get DataEnvironment setting", ex,
                    GetType(), nameof(GetDataEnvironmentFlag));
                return false;
            }
        }

        /// <inheritdoc />
        public SourceEnvironment GetSourceEnvironment()
        {
            // This is only applicable in data environment.
            bool dataEnvironment = GetDataEnvironmentFlag();
            // GetDataEnvironmentFlag sits outside the try because it already catches its own
            // errors and returns false. Without the flag, any stored SourceEnvironment is ignored.
            if (!dataEnvironment)
            {
                return SourceEnvironment.Production;
            }

            try
            {
                int? setting = SettingsSourceController.ReadIntSetting(SOURCE_ENVIRONMENT_SETTING_NAME);
                if (setting is null)
                {
                    return SourceEnvironment.Production;
                }

                // Production is also the answer for a number SourceEnvironment does not define,
                // for unparsable text, and for an absent value.
                if (!Enum.IsDefined(typeof(SourceEnvironment), setting.Value))
                {
                    Global.Logging.TraceError(
                        $"{setting.Value} is not a valid {SOURCE_ENVIRONMENT_SETTING_NAME} setting",
                        GetType(), nameof(GetSourceEnvironment));
                    return SourceEnvironment.Production;
                }

                return (SourceEnvironment)setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get SourceEnvironment setting", ex,
                    GetType(), nameof(GetSourceEnvironment));
                return SourceEnvironment.Production;
            }
        }

        /// <inheritdoc />
        public bool GetDisableAutoSelfUpdate()
        {
            // This is only applicable in data environment.
            bool dataEnvironment = GetDataEnvironmentFlag();
            // Without the DataEnvironment flag this returns false, even when DisableAutoSelfUpdate
            // is stored as "True".
            if (!dataEnvironment)
            {
                return false;
            }

            try
            {
                // ReadBoolSetting accepts only text that Boolean.TryParse understands. Stored "1"
                // throws and ends in the catch, which returns false.
                bool? setting = SettingsSourceController.ReadBoolSetting(DISABLE_AUTO_SELF_UPDATE_SETTING_NAME);
                if (setting is null)
                {
                    return false;
                }

                return setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get DisableAutoSelfUpdate setting", ex,
                    GetType(), nameof(GetDisableAutoSelfUpdate));
                return false;
            }
        }

        /// <inheritdoc />
        public bool GetOverrideIntelDetection()
        {
            // This is only applicable in data environment.
            bool dataEnvironment = GetDataEnvironmentFlag();
            // The same gating applies here: OverrideIntelDetection is ignored unless
            // DataEnvironment is present.
            if (!dataEnvironment)
            {
                return false;
            }

            try
            {
                bool? setting = SettingsSourceController.ReadBoolSetting(OVERRIDE_INTEL_DETECTION_SETTING_NAME);
                if (setting is null)
                {
                    return false;
                }

                return setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get OverrideIntelDetection setting", ex,
                    GetType(), nameof(GetOverrideIntelDetection));
                return false;
            }
        }

        /// <inheritdoc />
        public int GetResultsRefreshCount()
        {
            try
            {
                // Any parsed Int32 is returned unchanged, including negative values. An absent
                // value and unparsable text both give 0.
                int? setting = SettingsSourceController.ReadIntSetting(RESULTS_REFRESH_COUNT_SETTING_NAME);
                if (setting is null)
                {
                    return 0;
                }

                return setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get ResultsRefreshCount setting", ex,
                    GetType(), nameof(GetResultsRefreshCount));
                return 0;
            }
        }

        /// <inheritdoc />
        public long GetResultsRefreshTicks()
        {
            try
            {
                // The value is read as a string and parsed as Int64 because tick counts go beyond
                // Int32's range, so ReadIntSetting would throw on them.
                string? setting = SettingsSourceController.ReadStringSetting(RESULTS_REFRESH_TICKS_SETTING_NAME);
                if (setting is null)
                {
                    // There has not been a refresh yet
                    return DateTime.MinValue.Ticks;
                }

                // This path, the absent path and the catch all return DateTime.MinValue.Ticks,
                // which is 0.
                if (!Int64.TryParse(setting, out long ticks))
                {
                    Global.Logging.TraceError(
                         $"{setting} is not a valid {RESULTS_REFRESH_TICKS_SETTING_NAME} setting",
                        GetType(), nameof(GetResultsRefreshTicks));
                    return DateTime.MinValue.Ticks;
                }

                return ticks;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get ResultsRefreshTicks setting", ex,
                    GetType(), nameof(GetResultsRefreshTicks));
                return DateTime.MinValue.Ticks;
            }
        }

        /// <inheritdoc />
        public int GetNumberUpdatesAvailable()
        {
            try
            {
                // -1 is the result both for an absent value and, in the catch, for a read error.
                int? setting = SettingsSourceController.ReadIntSetting(NUMBER_UPDATES_AVAILABLE_SETTING_NAME);
                if (setting is null)
                {
                    return -1;
                }
                // Values below -1 are logged and clamped to 0, not to -1. For example, "-5" gives
                // 0, "-1" gives -1 and "3" gives 3.
                if (setting.Value < -1)
                {
                    Global.Logging.TraceError(
                            $"{setting.Value} is not a valid {NUMBER_UPDATES_AVAILABLE_SETTING_NAME} setting",
                            GetType(), nameof(GetNumberUpdatesAvailable));
                    return 0;
                }
                return setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get NumberUpdatesAvailable setting", ex,
                    GetType(), nameof(GetNumberUpdatesAvailable));
                return -1;
            }
        }

        /// <inheritdoc />
        public NotificationFrequencyEnum GetNotificationFrequency()
        {
            try
            {
                int? setting = SettingsSourceController.ReadIntSetting(NOTIFICATION_FREQUENCY_SETTING_NAME);
                if (setting is null)
                {
                    return NotificationFrequencyEnum.Daily;
                }

                if (!Enum.IsDefined(typeof(NotificationFrequencyEnum), setting.Value))
                {
                    // This throw is caught by the catch below in the same method. An undefined
                    // number is therefore logged there and Daily is returned, as for any other
                    // read failure.
                    throw new Exception(
                        $"{setting.Value} is not a valid {NOTIFICATION_FREQUENCY_SETTING_NAME} setting");
                }

                return (NotificationFrequencyEnum)setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get NotificationFrequency setting", ex,
                    GetType(), nameof(GetNotificationFrequency));
                return NotificationFrequencyEnum.Daily;
            }
        }

        /// <inheritdoc />
        public bool GetAutoDownload()
        {
            try
            {
                // AutoDownload and BetaOptIn are read whatever the DataEnvironment flag says.
                // Absent, "False" and unparsable text all give false.
                bool? setting = SettingsSourceController.ReadBoolSetting(AUTO_DOWNLOAD_SETTING_NAME);
                if (setting is null)
                {
                    return false;
                }

                return setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                     "Unable to get AutoDownload setting", ex,
                    GetType(), nameof(GetAutoDownload));
                return false;
            }
        }

        /// <inheritdoc />
        public bool GetBetaOptIn()
        {
            try
            {
                bool? setting = SettingsSourceController.ReadBoolSetting(BETA_OPT_IN_SETTING_NAME);
                if (setting is null)
                {
                    return false;
                }

                return setting.Value;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                     "Unable to get BetaOptIn setting", ex,
                    GetType(), nameof(GetBetaOptIn));
                return false;
            }
        }

        /// <inheritdoc />
        public string GetAvailableUpdateIds()
        {
            try
            {
                // ?? turns an absent value into an empty string, so callers never receive null.
                // Stored text is returned without parsing.
                return SettingsSourceController.ReadStringSetting(AVAILABLE_UPDATE_IDS_SETTING_NAME) ?? String.Empty;
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError(
                    "Unable to get AvailableUpdateIds setting", ex,
                    GetType(), nameof(GetAvailableUpdateIds));
                return String.Empty;
            }
        }

        /// <inheritdoc />
        public string GetDsaDirectory()
        {
            // The DsaDirectoryFallback flag is checked on every call. Adding or deleting it
            // changes the data, log and downloads paths built on this method at their next call.
            if (GetDsaDirectoryFallback())
            {
                return DsaDirectoryFallback;
            }

            return DefaultDsaDirectory;
        }

        /// <inheritdoc />
        public string GetDsaDirectoryNoFallback()
        {
            // This ignores the fallback flag and returns the static default, which is null if no
            // instance has been constructed yet.
            return DefaultDsaDirectory;
        }

        /// <inheritdoc />
        public bool GetDsaDirectoryFallback()
        {
            try
            {
                // A failed read is logged through CrossSolutionCommon.SafeLogError and gives
                // false, so the default directory is used.
                return SettingsSourceController.ReadFlag(DSA_DIRECTORY_FALLBACK_SETTING_NAME);
            }
            catch (Exception ex)
            {
                CrossSolutionCommon.SafeLogError(
                    "Unable to get DsaDirectoryFallback setting", ex,
                    GetType(), nameof(GetDsaDirectoryFallback));
                return false;
            }
        }

        /// <inheritdoc />
        public string GetDownloadsDirectory()
        {
            // The fallback is worked out first and follows the DSA-directory choice. For a DSA
            // directory X, it is X\Downloads.
            string fallback = Path.Combine(GetDsaDirectory(), DOWNLOADS_DIR_NAME);
            // When DownloadsDirectoryFallback is present, the custom DownloadsDirectory is never
            // read.
            if (GetDownloadsDirectoryFallback())
            {
                return fallback;
            }

            try
            {
                string? setting = SettingsSourceController.ReadStringSetting(DOWNLOADS_DIRECTORY_SETTING_NAME);
                if (setting is null)
                {
                    return fallback;
                }

                // The custom base gets the Downloads subfolder added: "D:\Files" becomes
                // "D:\Files\Downloads".
                return Path.Combine(setting, DOWNLOADS_DIR_NAME);
            }
            catch (Exception ex)
            {
                CrossSolutionCommon.SafeLogError(
                    "Unable to get DownloadsDirectory setting", ex,
                    GetType(), nameof(GetDownloadsDirectory));
                return fallback;
            }
        }

        /// <inheritdoc />
        public string GetDownloadsDirectoryBase()
        {
            // This returns the stored base without the Downloads suffix and never checks
            // DownloadsDirectoryFallback. With nothing stored, it returns the DSA directory
            // itself, not its Downloads subfolder.
            string fallback = GetDsaDirectory();
            try
            {
                string? setting = SettingsSourceController.ReadStringSetting(DOWNLOADS_DIRECTORY_SETTING_NAME);
                if (setting is null)
                {
                    return fallback;
                }

                return setting;
            }
            catch (Exception ex)
            {
                CrossSolutionCommon.SafeLogError(
                    "Unable to get DownloadsDirectory setting", ex,
                    GetType(), nameof(GetDownloadsDirectoryBase));
                return fallback;
            }
        }

        /// <inheritdoc />
        public bool GetDownloadsDirectoryFallback()
        {
            try
            {
                return SettingsSourceController.ReadFlag(DOWNLOADS_DIRECTORY_FALLBACK_SETTING_NAME);
            }
            catch (Exception ex)
            {
                CrossSolutionCommon.SafeLogError(
                    "Unable to get DownloadsDirectoryFallback setting", ex,
                    GetType(), nameof(GetDownloadsDirectoryFallback));
                return false;
            }
        }

        /// <inheritdoc />
        public bool IsCustomDownloadsDirectory()
        {
            // There is no try/catch here, so an exception from the read reaches the caller. Null
            // and empty text both count as not custom.
            return !String.IsNullOrEmpty(SettingsSourceController.ReadStringSetting(DOWNLOADS_DIRECTORY_SETTING_NAME));
        }

        /// <inheritdoc />
        public string GetDsaDataDirectory()
        {
            // Each path method below starts from GetDsaDirectory and so follows the fallback flag.
            // For example, install logs resolve to <dsa dir>\Logs\Local\Installs.
            return Path.Combine(GetDsaDirectory(), DATA_DIR_NAME);
        }

        /// <inheritdoc />
        public string GetDsaLogDirectory()
        {
            return Path.Combine(GetDsaDirectory(), LOGS_DIR_NAME);
        }

        /// <inheritdoc />
        public string GetDsaServiceLogDirectory()
        {
            return Path.Combine(GetDsaDirectory(), LOGS_DIR_NAME, SERVICE_LOGS_DIR_NAME);
        }

        /// <inheritdoc />
        public string GetDsaLocalLogDirectory()
        {
            return Path.Combine(GetDsaDirectory(), LOGS_DIR_NAME, LOCAL_LOGS_DIR_NAME);
        }

        /// <inheritdoc />
        public string GetDsaInstallsLogDirectory()
        {
            return Path.Combine(GetDsaDirectory(), LOGS_DIR_NAME, LOCAL_LOGS_DIR_NAME, INSTALLS_LOGS_DIR_NAME);
        }

        /// <inheritdoc />
        public void LogSettings(ILogging logging)
        {
            // Every value is read up front, including ones that are logged only under conditions.
            // Each getter handles its own errors, so an unreadable setting shows up as its default
            // instead of stopping the logging.
            LanguageSetting languageSetting = GetLanguageSetting();
            SourceEnvironment sourceEnvironment = GetSourceEnvironment();
            bool overrideIntelDetection = GetOverrideIntelDetection();
            NotificationFrequencyEnum notificationFrequency = GetNotificationFrequency();
            bool autoDownload = GetAutoDownload();
            bool betaOptIn = GetBetaOptIn();
            string dsaDirectory = GetDsaDirectory();
            string downloadsDirectory = GetDownloadsDirectoryBase();
            bool dataEnvironment = GetDataEnvironmentFlag();
            bool disableAutoSelfUpdate = GetDisableAutoSelfUpdate();

            // The build-kind lines are written only for builds that are not production builds.
            if (!BuildKind.IsProdBuild())
            {
                logging.TraceInformation($"IsDevBuild: {BuildKind.IsDevBuild()}", GetType(), nameof(LogSettings));
                logging.TraceInformation($"IsBetaBuild: {BuildKind.IsBetaBuild()}", GetType(), nameof(LogSettings));
            }

            logging.TraceInformation($"LanguageSetting: {languageSetting}", GetType(), nameof(LogSettings));
            // Source environment and override detection are logged only when DataEnvironment is
            // set, matching the gating in their getters. DisableAutoSelfUpdate also needs a dev
            // build.
            if (dataEnvironment)
            {
                logging.TraceInformation("DataEnvironment: enabled", GetType(), nameof(LogSettings));
                logging.TraceInformation($"SourceEnvironment: {sourceEnvironment}", GetType(), nameof(LogSettings));
                logging.TraceInformation($"OverrideIntelDetection: {overrideIntelDetection}", GetType(), nameof(LogSettings));

                if (BuildKind.IsDevBuild())
                {
                    logging.TraceInformation($"DisableAutoSelfUpdate: {disableAutoSelfUpdate}", GetType(), nameof(LogSettings));
                }
            }
            logging.TraceInformation($"NotificationFrequency: {notificationFrequency}", GetType(), nameof(LogSettings));
            logging.TraceInformation($"AutoDownload: {autoDownload}", GetType(), nameof(LogSettings));
            logging.TraceInformation($"BetaOptIn: {betaOptIn}", GetType(), nameof(LogSettings));
            if (dsaDirectory.Equals(DefaultDsaDirectory, StringComparison.OrdinalIgnoreCase))
            {
                logging.TraceInformation("DsaDirectory: " + dsaDirectory, GetType(), nameof(LogSettings));
            }
            if (downloadsDirectory.Equals(DefaultDsaDirectory, StringComparison.OrdinalIgnoreCase))
            {
                logging.TraceInformation("DownloadsDirectory: " + downloadsDirectory, GetType(), nameof(LogSettings));
            }
        }
    }
}
