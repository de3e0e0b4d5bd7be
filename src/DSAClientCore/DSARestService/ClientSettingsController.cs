/*
 * Builds the settings view for a REST client and applies its changes, with every outcome reported
 * as a result object or null instead of a thrown exception. Reads for display go through a
 * CachedSettingsController that wraps the same ISettings instance that writes go to.
 * GetAllSettings turns cached values into ClientSetting entries with localized text and option
 * lists. SetSetting parses string input per setting name and reports failures as numeric error
 * codes, also recording them to telemetry. Folder, tray-language and consent-dialog actions run
 * through delegates that the constructor fills with ServiceHelper-based defaults and that callers
 * can replace.
 */
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.DsaWebClient;
using static DSAClientCore.DsaApp;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using DSARestService.Resources;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using Microsoft.Win32;
using System.Diagnostics;

namespace DSARestService
{
    /// <summary>
    /// Holds no state of its own besides the injected settings, the cached reader and the action
    /// delegates, so each call reads or writes settings afresh through them.
    /// </summary>
    public class ClientSettingsController : IClientSettings
    {
        /// <summary>
        /// Target of every write and of the flag checks in SetSetting, so those checks see the
        /// uncached values.
        /// </summary>
        private readonly ISettings _settings;
        /// <summary>
        /// Read path for GetAllSettings and OpenFolder; it is built over _settings in the
        /// constructor.
        /// </summary>
        private readonly ISettingsRead _cachedSettings;
        private readonly ILogging _logging;
        private readonly ITelemetry _telemetry;
        /// <summary>
        /// Used both as the entry name in GetAllSettings and as the case label in SetSetting, so
        /// reading and writing agree on the name.
        /// </summary>
        private const string ICIP_OPT_IN_SETTING_NAME = "IcipOptIn";
        /// <summary>
        /// Receives a wait flag: the default waits for the tray-language helper and returns its
        /// exit code when true, and starts the helper and returns 0 when false.
        /// </summary>
        private Func<bool, int>? _updateTrayLanguage;
        /// <summary>
        /// These delegates have public setters and private getters, so outside code can swap the
        /// action but cannot read the current one back.
        /// </summary>
        public Func<string, int> OpenTargetFolder { private get; set; }
        public Action OpenIcipDialog { private get; set; }
        public Action<bool> IcipHandler { private get; set; }
        private Action? _openFolderDialogViaTray;

        /// <summary>
        /// Replaces the action that OpenFolderDialog invokes, which the constructor sets to
        /// OpenFolderDialogViaTray.
        /// </summary>
        public void SetOpenFolderDialogViaTray(Action openFolderDialogViaTray)
        {
            _openFolderDialogViaTray = openFolderDialogViaTray;
        }

        /// <summary>
        /// Replaces the language-update action that SetSetting calls for LanguageSetting; the int
        /// it returns is read as a UI language id.
        /// </summary>
        public void SetUpdateTrayLanguage(Func<bool, int> updateTrayLanguage)
        {
            _updateTrayLanguage = updateTrayLanguage;
        }


        /// <summary>
        /// ClientSettingsController Constructor.
        /// </summary>
        /// <param name="settings">ISettings contract.</param>
        public ClientSettingsController(ISettings settings)
        {
            // Every delegate gets a default here, so the null-forgiving calls later hold unless a
            // setter is later given null.
            _settings = settings;
            _cachedSettings = new CachedSettingsController(settings);
            _logging = Global.Logging;
            _telemetry = Global.Telemetry;
            OpenTargetFolder = ServiceHelper.OpenFolder;
            OpenIcipDialog = OpenIcipResult;
            IcipHandler = HandleIcipOpt;
            _updateTrayLanguage = UpdateTrayLanguageViaHelper;
            _openFolderDialogViaTray = OpenFolderDialogViaTray;
        }


        /// <summary>
        /// Method to retrieve all settings.
        /// </summary>
        /// <returns>List of ClientSetting object containing name, value, options, and flag.</returns>
        public List<object>? GetAllSettings(UserLanguage userLanguage)
        {
            // Any exception in building the list is recorded to telemetry and turns the whole
            // result into null rather than a partial list.
            try
            {
                // Set before any resource lookup below, so the localized strings come out in the
                // requested language.
                Global.Localization.SetThreadCulture(userLanguage);

                // The raw enum name is kept as the value, and the switch only swaps in localized
                // display text; a name outside the four cases is shown as is.
                string notificationFrequency = _cachedSettings.GetNotificationFrequency().ToString();
                string notificationFrequencyValue = notificationFrequency;
                switch(notificationFrequency)
                {
                    case "Never":
                        notificationFrequencyValue = Resources.Resources.NotificationFrequency_Never;
                        break;
                    case "Immediate":
                        notificationFrequencyValue = Resources.Resources.NotificationFrequency_Immediate;
                        break;
                    case "Daily":
                        notificationFrequencyValue = Resources.Resources.NotificationFrequency_Daily;
                        break;
                    case "Weekly":
                        notificationFrequencyValue = Resources.Resources.NotificationFrequency_Weekly;
                        break;
                    default:
                        break;
                }

                // Production builds get no suffix; other builds get " BETA" or " DEV" if the
                // matching check holds, and stay unsuffixed if neither does.
                string dsaVersion = Common.DsaVersionString;
                if (!Common.IsProdBuild())
                {
                    if (Common.IsBetaBuild())
                    {
                        dsaVersion += " BETA";
                    }
                    else if (Common.IsDevBuild())
                    {
                        dsaVersion += " DEV";
                    }
                }


                // List order here is the order the client receives; entries from
                // BuildSettingsObject can be null if building one failed.
                List<object> allSettings =
                [
                    BuildSettingsObject("InstalledVersion", dsaVersion),
                    BuildSettingsObject("NotificationFrequency", notificationFrequency, notificationFrequencyValue),
                    BuildSettingsObject("AutoDownload", _cachedSettings.GetAutoDownload().ToString()),
                    BuildSettingsObject("BetaOptIn", _cachedSettings.GetBetaOptIn().ToString()),
                    BuildSettingsObject("DownloadsDirectory", _cachedSettings.GetDownloadsDirectory()),
                    BuildSettingsObject("LanguageSetting", _cachedSettings.GetLanguageSetting().ToString())
                ];

                // The consent entry is always present: the telemetry opt-in as "True"/"False" when
                // the DCA check passes, otherwise the literal "Uninstalled".
                if (DcaHelper.IsDcaAvailable())
                {
                    allSettings.Add(BuildSettingsObject(ICIP_OPT_IN_SETTING_NAME, _telemetry.GetOptIn().ToString()));
                }
                else
                {
                    allSettings.Add(BuildSettingsObject(ICIP_OPT_IN_SETTING_NAME, "Uninstalled"));
                }

                // These three entries appear only while the data environment flag is set, matching
                // the flag checks that SetSetting applies before writing them.
                if (_cachedSettings.GetDataEnvironmentFlag())
                {
                    allSettings.Add(BuildSettingsObject("SourceEnvironment", _cachedSettings.GetSourceEnvironment().ToString()));
                    allSettings.Add(BuildSettingsObject("DisableAutoSelfUpdate", _cachedSettings.GetDisableAutoSelfUpdate().ToString()));
                    allSettings.Add(BuildSettingsObject("OverrideIntelDetection", _cachedSettings.GetOverrideIntelDetection().ToString()));
                }
                // The flag itself is always listed, while GraphicsDriverType is listed only when
                // it is true, the same condition SetSetting checks before writing the driver type.
                allSettings.Add(BuildSettingsObject("SelectableGraphics", _cachedSettings.GetSelectableGraphicsFlag().ToString()));
                if (_cachedSettings.GetSelectableGraphicsFlag())
                {
                    allSettings.Add(BuildSettingsObject("GraphicsDriverType", _cachedSettings.GetGraphicsDriverType().ToString()));
                }
                return allSettings;
            }
            catch (Exception e)
            {
                Global.Telemetry.RecordException(e, GetType(), false);
                return null;
            }
        }


        /// <summary>
        /// Method to perform a generic set based on the setting name.
        /// </summary>
        /// <param name="settingName">settingName string containing the name of the setting to update.</param>
        /// <param name="settingValue">settingValue object containing the type that the set methods require (typically enums or bools).</param>
        /// <returns>SettingsResult object.</returns>
        public object SetSetting(string settingName, string settingValue)
        {
            // Starts as success; each case only raises a flag or sets a code, and the flags are
            // turned into error codes after the switch.
            SettingsResult settingsResult = new SettingsResult() { Success = true, ErrorCode = 0 };
            bool wrongTypeCaught = false;
            bool noFlagCaught = false;
            try
            {
                switch (settingName)
                {
                    case "NotificationFrequency":
                        // Enum.TryParse also accepts numeric strings such as "99", which parse to
                        // undefined values, so IsDefined is needed to reject them as wrong type.
                        if (Enum.TryParse(settingValue, out NotificationFrequencyEnum notificationFrequencyEnumToSet))
                        {
                            if (Enum.IsDefined(typeof(NotificationFrequencyEnum), notificationFrequencyEnumToSet))
                            {
                                _settings.SetNotificationFrequency(notificationFrequencyEnumToSet);
                            }
                            else
                            {
                                wrongTypeCaught = true;
                            }
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case "AutoDownload":
                        // bool.TryParse accepts "true" or "false" in any letter case; anything
                        // else, including empty text, is reported as wrong type.
                        if (bool.TryParse(settingValue, out bool autoDownloadBoolToSet))
                        {
                            _settings.SetAutoDownload(autoDownloadBoolToSet);
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case "BetaOptIn":
                        if (bool.TryParse(settingValue, out bool betaOptInBoolToSet))
                        {
                            _settings.SetBetaOptIn(betaOptInBoolToSet);
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case "LanguageSetting":
                        if (Enum.TryParse(settingValue, out LanguageSetting languageSettingEnumToSet))
                        {
                            if (Enum.IsDefined(typeof(LanguageSetting), languageSettingEnumToSet) && !wrongTypeCaught)
                            {
                                // The setting is stored before the tray helper runs, and the
                                // helper's result then picks the culture for this thread.
                                _settings.SetLanguageSetting(languageSettingEnumToSet);
                                bool useSystemDefaultLanguage = languageSettingEnumToSet == LanguageSetting.SystemDefault;
                                // The system-default choice doubles as the wait flag: with the
                                // default delegate, only then is the helper awaited and its exit
                                // code used as a language id; otherwise 0 comes back and is
                                // ignored.
                                int uiLanguageId = _updateTrayLanguage!(useSystemDefaultLanguage); //wait for process to finish
                                // Starts at English. When the system default is chosen and the
                                // helper returns -1, the thread culture is set from this fallback.
                                UserLanguage userLanguage = UserLanguage.En;
                                // For the system default, a helper result of -1 leaves English;
                                // any other result is cast directly to UserLanguage, e.g. a result
                                // of 0 becomes the enum member with value 0.
                                if (useSystemDefaultLanguage)
                                {
                                    if (uiLanguageId != -1)
                                    {
                                        userLanguage = (UserLanguage)uiLanguageId;
                                    }
                                }
                                else
                                {
                                    // An explicit choice is mapped by the localization service,
                                    // which is also given the stored system default language.
                                    userLanguage = Global.Localization.GetUserLanguageFromLanguageSetting(languageSettingEnumToSet, _settings.GetSystemDefaultLanguage());
                                }
                                Global.Localization.SetThreadCulture(userLanguage);
                                // Only this case fills DsaUrl, picking the production or beta URL
                                // resource by build type.
                                settingsResult.DsaUrl = Common.IsProdBuild() ? Intel.DSA.CommonCore.Resources.Resources.DsaUrl : Intel.DSA.CommonCore.Resources.Resources.DsaBetaUrl;
                            }
                            else
                            {
                                wrongTypeCaught = true;
                            }
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case ICIP_OPT_IN_SETTING_NAME:
                        if (bool.TryParse(settingValue, out bool icipOptInBoolValue))
                        {
                            // With the default handler, this writes the consent value to the
                            // registry; it does not go through ISettings.
                            IcipHandler(icipOptInBoolValue);
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case "SourceEnvironment":
                        // Parse and IsDefined are combined, so an undefined value counts as wrong
                        // type and is rejected before the flag is looked at.
                        if (Enum.TryParse(settingValue, out SourceEnvironment sourceEnvironmentEnum) && Enum.IsDefined(typeof(SourceEnvironment), sourceEnvironmentEnum))
                        {
                            // A valid value with the flag off is not stored and yields error code
                            // 3.
                            if (_settings.GetDataEnvironmentFlag())
                            {
                                _settings.SetSourceEnvironment(sourceEnvironmentEnum);
                            }
                            else
                            {
                                noFlagCaught = true;
                            }
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case "OverrideIntelDetection":
                        if (bool.TryParse(settingValue, out bool overrideIntelDetectionBool))
                        {
                            if (_settings.GetDataEnvironmentFlag())
                            {
                                _settings.SetOverrideIntelDetection(overrideIntelDetectionBool);
                            }
                            else
                            {
                                noFlagCaught = true;
                            }
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    case "GraphicsDriverType":
                        // Stored only while selectable graphics is enabled, the same flag that
                        // decides whether GetAllSettings lists this entry.
                        if (Enum.TryParse(settingValue, out GraphicsDriverType graphicsDriverTypeEnum) && Enum.IsDefined(typeof(GraphicsDriverType), graphicsDriverTypeEnum))
                        {
                            if (_settings.GetSelectableGraphicsFlag())
                            {
                                _settings.SetGraphicsDriverType(graphicsDriverTypeEnum);
                            }
                            else
                            {
                                noFlagCaught = true;
                            }
                        }
                        else
                        {
                            wrongTypeCaught = true;
                        }
                        break;
                    // Names without a case, including ones GetAllSettings reports such as
                    // InstalledVersion, DownloadsDirectory or DisableAutoSelfUpdate, return error
                    // code 1 with no telemetry.
                    default:
                        settingsResult.Success = false;
                        settingsResult.ErrorCode = 1;
                        break;
                }
                // Within one case only one flag can be raised, since the flag check runs only
                // after a successful parse; the telemetry message is the value followed by the
                // name.
                if (noFlagCaught)
                {
                    settingsResult.Success = false;
                    settingsResult.ErrorCode = 3;
                    Global.Telemetry.RecordException(new SettingsNoFlagException(settingValue + " " + settingName), GetType(), false);
                }
                if (wrongTypeCaught)
                {
                    settingsResult.Success = false;
                    settingsResult.ErrorCode = 2;
                    Global.Telemetry.RecordException(new SettingsWrongTypeException(settingValue + " " + settingName), GetType(), false);
                }
            }
            catch (Exception e)
            {
                settingsResult.Success = false;
                settingsResult.ErrorCode = 4;
                Global.Telemetry.RecordException(new SettingsSetFailedException($"{settingValue} {settingName} {e.GetType()}"), GetType(), false);
            }
            return settingsResult;
        }


        /// <summary>
        /// Method to open the currently set folder.
        /// </summary>
        /// <returns>SettingsResult object.</returns>
        public object OpenFolder()
        {
            // Code 1 means no downloads directory is set (null or empty), code 2 means opening it
            // threw; the int from OpenTargetFolder is not checked.
            SettingsResult settingsResult = new SettingsResult() { Success = true, ErrorCode = 0 };
            try
            {
                string? folderPath = _cachedSettings.GetDownloadsDirectory();
                if (!string.IsNullOrEmpty(folderPath))
                {
                    OpenTargetFolder(folderPath);
                }
                else
                {
                    settingsResult.Success = false;
                    settingsResult.ErrorCode = 1;
                    Global.Telemetry.RecordException(new SettingsFolderPathNullOrEmptyException(), GetType(), false);
                }
            }
            catch (Exception e)
            {
                settingsResult.Success = false;
                settingsResult.ErrorCode = 2;
                Global.Telemetry.RecordException(new SettingsOpenFolderFailedException($"{e.GetType()}"), GetType(), false);
            }
            return settingsResult;
        }


        /// <summary>
        /// Method to open Icip consent dialog.
        /// </summary>
        /// <returns>SettingsResult object.</returns>
        public object OpenIcip()
        {
            // Codes differ from OpenFolder: 2 means the DCA check failed, 1 means starting the
            // dialog threw.
            SettingsResult settingsResult = new SettingsResult() { Success = true, ErrorCode = 0 };
            try
            {
                if (DcaHelper.IsDcaAvailable())
                {
                    // The default action returns once the background task is queued, so success
                    // here only means the launch was started, not that consent was given.
                    OpenIcipDialog();
                }
                else
                {
                    settingsResult.Success = false;
                    settingsResult.ErrorCode = 2;
                    Global.Telemetry.RecordException(new IcipNotInstalledException(), GetType(), false);
                }
            }
            catch (Exception e)
            {
                settingsResult.Success = false;
                settingsResult.ErrorCode = 1;
                Global.Telemetry.RecordException(new IcipOpenDialogFailedException(e.GetType().ToString()), GetType(), false);
            }
            return settingsResult;
        }


        /// <summary>
        /// Method to open the folder dialog in the system tray.
        /// </summary>
        /// <returns>SettingsResult object.</returns>
        public object OpenFolderDialog()
        {
            // Any exception maps to code 1, and unlike the other actions nothing is recorded to
            // telemetry.
            SettingsResult settingsResult = new SettingsResult() { Success = true, ErrorCode = 0 };
            try
            {
                _openFolderDialogViaTray!();
            }
            catch
            {
                settingsResult.Success = false;
                settingsResult.ErrorCode = 1;
            }
            return settingsResult;
        }

        /// <summary>
        /// Returns at once without sending anything over the web socket if a process with the
        /// consent executable's name is already running.
        /// </summary>
        public void OpenIcipResult()
        {
            // Check if IcipConsent is already running before launching
            string processName = Path.GetFileNameWithoutExtension(DcaHelper.DcaExecutablePath());
            var existingProcess = Process.GetProcesses()
                .Where(p => p.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            if (existingProcess is not null)
                return;

            // Run the process wait in a background task to avoid thread pool starvation
            _ = Task.Run(async () =>
            {
                var webSocketController = new WebSocketController();
                try
                {
                    // always elevated from tray
                    int helperProcessId = ServiceHelper.OpenIcip();
                    int helperProcessExitCode = ProcessController.GetInstance().WaitForProcess(helperProcessId);
                    if (helperProcessExitCode != -1)
                    {
                        // The helper's exit code is treated as the process id of the consent
                        // dialog it launched, so a successful helper run never exits with -1.
                        int icipProcessId = helperProcessExitCode; // OpenIcip returns the PID of the IcipConsent process upon success
                        int icipProcessExitCode = ProcessController.GetInstance().WaitForProcess(icipProcessId);
                        if(icipProcessExitCode != -1)
                        {
                            // Wait for all IcipConsent processes to finish
                            Process? icipProcess = Process.GetProcesses()
                                .Where(p => p.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                                .FirstOrDefault();
                            // Waits on whichever matching process is found, then searches again,
                            // so the result is sent only after no process with that name remains.
                            while (icipProcess != null)
                            {
                                ProcessController.GetInstance().WaitForProcess(icipProcess.Id);
                                // Check again for more processes (in case user reopened dialog)
                                icipProcess = Process.GetProcesses()
                                    .Where(p => p.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                                    .FirstOrDefault();
                            }

                            // The reported result is read from telemetry opt-in state after the
                            // dialog closes, not from any process exit code.
                            await webSocketController.SendIcipDialogResult(_telemetry.GetOptIn().ToString());
                        }
                        else
                        {
                            _logging!.TraceError("SurConsent returned error", GetType(), "OpenIcipResult");
                            await webSocketController.SendIcipDialogResult(WebSocketErrorCode.OpenIcipDialog_ErrorGettingResult, "SurConsent returned error");
                        }
                    }
                    else
                    {
                        _logging!.TraceError("Unelevated ServiceHelper returned error", GetType(), "OpenIcipResult");
                        await webSocketController.SendIcipDialogResult(WebSocketErrorCode.OpenIcipDialog_ErrorGettingResult, "Unelevated ServiceHelper returned error");
                    }
                }
                catch (Exception e)
                {
                    _logging!.TraceError(e, GetType(), "OpenIcipResult");
                    await webSocketController.SendIcipDialogResult(WebSocketErrorCode.OpenIcipDialog_ErrorGettingResult, "Exception");
                }
            });
        }

        /// <summary>
        /// When waiting, the exit code of the tray-language helper is the return value; otherwise
        /// the helper is started and 0 is returned without waiting.
        /// </summary>
        private int UpdateTrayLanguageViaHelper(bool waitForProcess)
        {
            if (waitForProcess)
            {
                return ProcessController.GetInstance().WaitForProcess(ServiceHelper.UpdateTrayLanguage());
            }
            else
            {
                ServiceHelper.UpdateTrayLanguage();
                return 0;
            }
        }

        /// <summary>
        /// Writes 1 for opt-in and 0 for opt-out to the Consent value under the LocalMachine hive,
        /// overwriting whatever is stored.
        /// </summary>
        private void HandleIcipOpt(bool opt)
        {
            if (opt)
            {
                //set ICIP to opt in
                Global.Registry.SetIntvalue(RegistryHive.LocalMachine, "SOFTWARE\\Intel\\SUR\\ICIP", "Consent", 1);
            }
            else
            {
                //set ICIP to opt out - unlikely but maybe possible
                Global.Registry.SetIntvalue(RegistryHive.LocalMachine, "SOFTWARE\\Intel\\SUR\\ICIP", "Consent", 0);
            }
        }

        /// <summary>
        /// Default for _openFolderDialogViaTray; it hands the dialog off to ServiceHelper.
        /// </summary>
        private void OpenFolderDialogViaTray()
        {
            ServiceHelper.OpenFolderDialog();
        }

        /// <summary>
        /// Helper method building ClientSetting object.<br />
        /// </summary>
        /// <param name="settingName">settingName string containing the name of the setting.</param>
        /// <param name="settingValue">settingValue string containing the value of the setting.</param>
        /// <param name="translatedValue">translatedValue string containing the translated value of the setting.</param>
        /// <returns>ClientSetting object.</returns>
        private ClientSetting? BuildSettingsObject(string settingName, string settingValue, string? translatedValue = null)
        {
            // Only the four names handled below get an option list; every other setting leaves
            // Values null.
            List<ClientSetting>? clientSettings = null;
            // Without a translated value, the raw value is shown, as for every entry except
            // NotificationFrequency.
            translatedValue = translatedValue ?? settingValue;
            try
            {
                switch (settingName)
                {
                    case "NotificationFrequency":
                        // Option values are the enum names that SetSetting parses, while their
                        // display text comes from localized resources.
                        clientSettings =
                        [
                            new ClientSetting(){ Value = "Never", TranslatedValue = Resources.Resources.NotificationFrequency_Never },
                            new ClientSetting(){ Value = "Immediate", TranslatedValue = Resources.Resources.NotificationFrequency_Immediate },
                            new ClientSetting(){ Value = "Daily", TranslatedValue = Resources.Resources.NotificationFrequency_Daily },
                            new ClientSetting(){ Value = "Weekly", TranslatedValue = Resources.Resources.NotificationFrequency_Weekly }
                        ];
                        break;
                    case "LanguageSetting":
                        // Apart from SystemDefault, each language is shown by its own fixed native
                        // name, so these labels do not change with the thread culture.
                        clientSettings =
                        [
                            new ClientSetting(){ Value = "SystemDefault", TranslatedValue = Resources.Resources.Settings_DefaultLanguageText },
                            new ClientSetting(){ Value = "En", TranslatedValue = "English" },
                            new ClientSetting(){ Value = "Fr", TranslatedValue = "Français" },
                            new ClientSetting(){ Value = "De", TranslatedValue = "Deutsch" },
                            new ClientSetting(){ Value = "Es", TranslatedValue = "Español" },
                            new ClientSetting(){ Value = "Id", TranslatedValue = "Bahasa Indonesia" },
                            new ClientSetting(){ Value = "PtBr", TranslatedValue = "Português (Brasil)" },
                            new ClientSetting(){ Value = "Ja", TranslatedValue = "日本語" },
                            new ClientSetting(){ Value = "Th", TranslatedValue = "ภาษาไทย" },
                            new ClientSetting(){ Value = "Vi", TranslatedValue = "Tiếng Việt" },
                            new ClientSetting(){ Value = "Ko", TranslatedValue = "한국어" },
                            new ClientSetting(){ Value = "ZhCn", TranslatedValue = "简体中文" },
                            new ClientSetting(){ Value = "ZhTw", TranslatedValue = "繁體中文" }
                        ];
                        break;
                    case "SourceEnvironment":
                        List<ClientSetting> sourceEnvironmentSettings = [];
                        // Options are built from the enum names, so a member added to
                        // SourceEnvironment appears here with its name as both value and display
                        // text.
                        string[] envNames = Enum.GetNames(typeof(SourceEnvironment));
                        for (int i = 0; i < envNames.Length; i++)
                        {
                            string env = envNames[i];
                            sourceEnvironmentSettings.Add(new ClientSetting(){ Value = env, TranslatedValue = env });
                        }
                        clientSettings = sourceEnvironmentSettings;
                        break;
                    case "GraphicsDriverType":
                        List<ClientSetting> graphicsDriverTypeSettings = [];
                        // Same pattern as SourceEnvironment: one option per GraphicsDriverType
                        // name, untranslated.
                        string[] graphicsDriverTypeNames = Enum.GetNames(typeof(GraphicsDriverType));
                        for (int i = 0; i < graphicsDriverTypeNames.Length; ++i)
                        {
                            var graphicsDriverType = graphicsDriverTypeNames[i];
                            graphicsDriverTypeSettings.Add(new ClientSetting() { Value = graphicsDriverType, TranslatedValue = graphicsDriverType });
                        }
                        clientSettings = graphicsDriverTypeSettings;
                        break;
                    default:
                        break;
                }
                return new ClientSetting
                {
                    Name = settingName,
                    Value = settingValue,
                    TranslatedValue = translatedValue,
                    Values = clientSettings
                };
            }
            catch (Exception e)
            {
                // A failure is recorded as a settings-set failure with value, name and exception
                // type, and null is returned, which GetAllSettings adds to its list as is.
                Global.Telemetry.RecordException(new SettingsSetFailedException($"{settingValue} {settingName} {e.GetType()}"), GetType(), false);
                return null;
            }
        }
    }
}
