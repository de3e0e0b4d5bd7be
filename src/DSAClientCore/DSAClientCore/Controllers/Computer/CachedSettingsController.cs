using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using DSAClientCore.Interfaces;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Reads the settings through <see cref="ISettings"/> once each: the first read of a setting
    /// is kept and every later read answers from it, so one request or session sees one set of
    /// values even when the settings change meanwhile (and the registry is read once).
    /// </summary>
    public class CachedSettingsController : ISettingsRead
    {
        private readonly ISettings _settings;
        private readonly ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Reads through <paramref name="settings"/>.
        /// </summary>
        public CachedSettingsController(ISettings settings)
        {
            _settings = settings;
        }

        /// <inheritdoc/>
        public LanguageSetting GetLanguageSetting() => Cached(_settings.GetLanguageSetting);

        /// <inheritdoc/>
        public bool IsLanguageSettingValid() => Cached(_settings.IsLanguageSettingValid);

        /// <inheritdoc/>
        public UserLanguage GetSystemDefaultLanguage() => Cached(_settings.GetSystemDefaultLanguage);

        /// <inheritdoc/>
        public bool GetSelectableGraphicsFlag() => Cached(_settings.GetSelectableGraphicsFlag);

        /// <inheritdoc/>
        public GraphicsDriverType GetGraphicsDriverType() => Cached(_settings.GetGraphicsDriverType);

        /// <inheritdoc/>
        public bool GetDataEnvironmentFlag() => Cached(_settings.GetDataEnvironmentFlag);

        /// <inheritdoc/>
        public SourceEnvironment GetSourceEnvironment() => Cached(_settings.GetSourceEnvironment);

        /// <inheritdoc/>
        public bool GetDisableAutoSelfUpdate() => Cached(_settings.GetDisableAutoSelfUpdate);

        /// <inheritdoc/>
        public bool GetOverrideIntelDetection() => Cached(_settings.GetOverrideIntelDetection);

        /// <inheritdoc/>
        public int GetResultsRefreshCount() => Cached(_settings.GetResultsRefreshCount);

        /// <inheritdoc/>
        public long GetResultsRefreshTicks() => Cached(_settings.GetResultsRefreshTicks);

        /// <inheritdoc/>
        public int GetNumberUpdatesAvailable() => Cached(_settings.GetNumberUpdatesAvailable);

        /// <inheritdoc/>
        public NotificationFrequencyEnum GetNotificationFrequency() => Cached(_settings.GetNotificationFrequency);

        /// <inheritdoc/>
        public bool GetAutoDownload() => Cached(_settings.GetAutoDownload);

        /// <inheritdoc/>
        public bool GetBetaOptIn() => Cached(_settings.GetBetaOptIn);

        /// <inheritdoc/>
        public string GetAvailableUpdateIds() => Cached(_settings.GetAvailableUpdateIds);

        /// <inheritdoc/>
        public string GetDsaDirectory() => Cached(_settings.GetDsaDirectory);

        /// <inheritdoc/>
        public string GetDsaDirectoryNoFallback() => Cached(_settings.GetDsaDirectoryNoFallback);

        /// <inheritdoc/>
        public bool GetDsaDirectoryFallback() => Cached(_settings.GetDsaDirectoryFallback);

        /// <inheritdoc/>
        public string GetDownloadsDirectory() => Cached(_settings.GetDownloadsDirectory);

        /// <inheritdoc/>
        public string GetDownloadsDirectoryBase() => Cached(_settings.GetDownloadsDirectoryBase);

        /// <inheritdoc/>
        public bool GetDownloadsDirectoryFallback() => Cached(_settings.GetDownloadsDirectoryFallback);

        /// <inheritdoc/>
        public bool IsCustomDownloadsDirectory() => Cached(_settings.IsCustomDownloadsDirectory);

        /// <inheritdoc/>
        public string GetDsaDataDirectory() => Cached(_settings.GetDsaDataDirectory);

        /// <inheritdoc/>
        public string GetDsaLogDirectory() => Cached(_settings.GetDsaLogDirectory);

        /// <inheritdoc/>
        public string GetDsaServiceLogDirectory() => Cached(_settings.GetDsaServiceLogDirectory);

        /// <inheritdoc/>
        public string GetDsaLocalLogDirectory() => Cached(_settings.GetDsaLocalLogDirectory);

        /// <inheritdoc/>
        public string GetDsaInstallsLogDirectory() => Cached(_settings.GetDsaInstallsLogDirectory);

        /// <summary>
        /// Logs the settings as the wrapped settings read them now.
        /// </summary>
        public void LogSettings(ILogging logging)
        {
            _settings.LogSettings(logging);
        }

        /// <summary>
        /// The value kept for the getter <paramref name="getterName"/>, read with
        /// <paramref name="read"/> the first time.
        /// </summary>
        private T Cached<T>(Func<T> read, [CallerMemberName] string getterName = "")
        {
            return (T)_values.GetOrAdd(getterName, _ => read());
        }
    }
}
