/*
 * Writes individual client settings through SettingsSourceController, the store it shares with the
 * read-side base class, and logs each change. Each setter saves under a fixed setting name: enums
 * are cast to int, booleans go to bool or flag storage, and ticks are saved as text. Some setters
 * check a guard flag first and return without saving when it is off. The downloads directory
 * setter validates its input and throws ArgumentException before anything is saved.
 */
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using DSAClientCore.Interfaces;
using System;
using Intel.DSA.Common.Rules.Enums;

namespace DSAClientCore.Controllers.Computer
{
    public class SettingsController : SettingsReadController, ISettings
    {        
        /// <summary>
        /// Leaves SettingsSourceController as the base constructor sets it.
        /// </summary>
        public SettingsController()
        {
        }

        /// <summary>
        /// Replaces the source after the base constructor has run, so every save in this class goes
        /// to settingsOverride.
        /// </summary>
        public SettingsController(ISettingsSource settingsOverride)
        {
            SettingsSourceController = settingsOverride;
        }


        public void SetLanguageSetting(LanguageSetting value)
        {
            // Enums are stored by their numeric value, so renumbering an enum member changes what
            // previously saved settings mean.
            SettingsSourceController.SaveIntSetting("LanguageSetting", (int)value);
            Logging.TraceInformation($"LanguageSetting changed to {value}", GetType(), nameof(SetLanguageSetting));
        }

        public void SetSystemDefaultLanguage(UserLanguage value)
        {
            SettingsSourceController.SaveIntSetting("SystemDefaultLanguage", (int)value);
            Logging.TraceInformation($"SystemDefaultLanguage changed to {value}", GetType(), nameof(SetSystemDefaultLanguage));
        }

        public void SetSelectableGraphicsFlag(bool value)
        {
            SettingsSourceController.SaveFlagSetting("SelectableGraphics", value);
            Logging.TraceInformation($"SelectableGraphics changed to {value}", GetType(), nameof(SetSelectableGraphicsFlag));
        }

        public void SetGraphicsDriverType(GraphicsDriverType value)
        {
            // Without the selectable graphics flag the call is ignored and only logged; the caller
            // gets no error.
            if (!GetSelectableGraphicsFlag())
            {
                Logging.TraceInformation("GraphicsDriverType is not selectable", GetType(), nameof(SetGraphicsDriverType));
                return;
            }

            SettingsSourceController.SaveIntSetting("GraphicsDriverType", (int)value);
            Logging.TraceInformation($"GraphicsDriverType changed to {value}", GetType(), nameof(SetGraphicsDriverType));
        }

        public void SetSourceEnvironment(SourceEnvironment value)
        {
            // When the data environment flag is off, the call returns silently with nothing saved
            // or logged. SetOverrideIntelDetection uses the same guard.
            if (!GetDataEnvironmentFlag())
            {
                return;
            }

            SettingsSourceController.SaveIntSetting("SourceEnvironment", (int)value);
            Logging.TraceInformation($"SourceEnvironment changed to {value}", GetType(), nameof(SetSourceEnvironment));
        }

        public void SetOverrideIntelDetection(bool value)
        {
            if (!GetDataEnvironmentFlag())
            {
                return;
            }

            SettingsSourceController.SaveBoolSetting("OverrideIntelDetection", value);
            Logging.TraceInformation($"OverrideIntelDetection changed to {value}", GetType(), nameof(SetOverrideIntelDetection));
        }

        public void SetResultsRefreshCount(int value)
        {
            SettingsSourceController.SaveIntSetting("ResultsRefreshCount", value);
            Logging.TraceInformation($"ResultsRefreshCount changed to {value}", GetType(), nameof(SetResultsRefreshCount));
        }

        public void SetResultsRefreshTicks(long value)
        {
            // The long goes to the string store as its ToString text, so a reader has to parse it
            // back into a long.
            SettingsSourceController.SaveStringSetting("ResultsRefreshTicks", value.ToString());
            Logging.TraceInformation($"ResultsRefreshTicks changed to {value}", GetType(), nameof(SetResultsRefreshTicks));
        }

        public void SetNumberUpdatesAvailable(int value)
        {
            // -1 and all larger values pass through unchanged. Anything lower is logged and
            // clamped to 0, so -5 is stored as 0.
            if (value < -1)
            {
                Logging.TraceError($"Attempted to set NumberUpdatesAvailable to {value}", GetType(), nameof(SetNumberUpdatesAvailable));
                value = 0;
            }
            
            SettingsSourceController.SaveIntSetting("NumberUpdatesAvailable", value);
            Logging.TraceInformation($"NumberUpdatesAvailable changed to {value}", GetType(), nameof(SetNumberUpdatesAvailable));
        }

        public void SetAvailableUpdateIds(string value)
        {
            // Null, empty and whitespace-only input are all stored as an empty string.
            if (String.IsNullOrWhiteSpace(value))
            {
                value = String.Empty;
            }

            SettingsSourceController.SaveStringSetting("AvailableUpdateIds", value);
            Logging.TraceInformation("AvailableUpdateIds changed to " + value, GetType(), nameof(SetAvailableUpdateIds));
        }

        public void SetNotificationFrequency(NotificationFrequencyEnum value)
        {
            SettingsSourceController.SaveIntSetting("NotificationFrequency", (int)value);
            Logging.TraceInformation($"NotificationFrequency changed to {value}", GetType(), nameof(SetNotificationFrequency));
        }

        public void SetAutoDownload(bool value)
        {
            SettingsSourceController.SaveBoolSetting("AutoDownload", value);
            Logging.TraceInformation($"AutoDownload changed to {value}", GetType(), nameof(SetAutoDownload));
        }

        public void SetBetaOptIn(bool value)
        {
            SettingsSourceController.SaveBoolSetting("BetaOptIn", value);
            Logging.TraceInformation($"BetaOptIn changed to {value}", GetType(), nameof(SetBetaOptIn));
        }

        public void SetDsaDirectoryFallback(bool value)
        {
            SettingsSourceController.SaveFlagSetting("DsaDirectoryFallback", value);
            // Unlike most setters here, the directory setters log without the new value.
            CrossSolutionCommon.SafeLogInfo("DsaDirectoryFallback changed.", GetType(), nameof(SetDsaDirectoryFallback));
        }

        public void SetDownloadsDirectoryBase(string value)
        {
            // A null, empty or over-length path throws before the write check runs, so nothing is
            // saved.
            if (String.IsNullOrEmpty(value) || (value.Length > CrossSolutionCommon.DIRECTORY_SIZE_LIMIT))
            {
                CrossSolutionCommon.SafeLogError("Directory name does not meet size constraints", GetType(), nameof(SetDownloadsDirectoryBase));
                throw new ArgumentException("Directory name does not meet size constraints", nameof(value));
            }

            // Saves only when the write-access check passes. Otherwise the check's error text is
            // both logged and used as the ArgumentException message.
            if (FileSystemSafety.IsValidDirectoryWriteAccess(value, out string error))
            {
                SettingsSourceController.SaveStringSetting("DownloadsDirectory", value);
                CrossSolutionCommon.SafeLogInfo("DownloadsDirectory changed", GetType(), nameof(SetDownloadsDirectoryBase));
            } 
            else
            {
                CrossSolutionCommon.SafeLogError(error, GetType(), nameof(SetDownloadsDirectoryBase));
                throw new ArgumentException(error, nameof(value));
            }
        }

        public void SetDownloadsDirectoryFallback(bool value)
        {
            SettingsSourceController.SaveFlagSetting("DownloadsDirectoryFallback", value);
            CrossSolutionCommon.SafeLogInfo("DownloadsDirectoryFallback changed.", GetType(), nameof(SetDownloadsDirectoryFallback));
        }
    }
}
