using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DSAClientCore.Helpers;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Controllers
{
    /// <summary>
    /// The history of the installs, kept in install-history.json in the DSA data directory. An
    /// install whose outcome is not known when it ends (the installer hung, or a restart is due)
    /// gets its outcome from a later scan: if the update is still offered in that version it
    /// failed, otherwise it succeeded.
    /// </summary>
    public class InstallHistoryController
    {
        private const string INSTALL_HISTORY_FILENAME = "install-history.json";
        private readonly object _lock = new object();
        private readonly ILogging _logging;
        private readonly ITelemetry _telemetry;
        private readonly ILocalization _localization;
        private readonly ISettingsRead _readOnlySettings;
        private readonly IFileSystemSafety _fileSystemSafety;
        private List<PersistentInstallHistoryEntry> _entries = new List<PersistentInstallHistoryEntry>();
        private Dictionary<string, string> _errorCodeLinks = new Dictionary<string, string>();

        public InstallHistoryController(ILogging logging, ITelemetry telemetry, ILocalization localization)
            : this(logging, telemetry, localization, new SettingsReadController(), new FileSystemSafetyController(new FileSystemController()))
        {
        }

        internal InstallHistoryController(ILogging logging, ITelemetry telemetry, ILocalization localization, ISettingsRead readOnlySettings, IFileSystemSafety fileSystemSafety)
        {
            _logging = logging;
            _telemetry = telemetry;
            _localization = localization;
            _readOnlySettings = readOnlySettings;
            _fileSystemSafety = fileSystemSafety;
        }

        /// <summary>
        /// Reads the history kept from earlier runs. A history that cannot be read starts empty.
        /// </summary>
        public void Initialize()
        {
            lock (_lock)
            {
                try
                {
                    _entries = JsonDataFile.Read<PersistentInstallHistoryEntry>(GetPath(), _fileSystemSafety);
                    _logging.TraceInformation($"{_entries.Count} install history entries", GetType());
                }
                catch (Exception ex)
                {
                    _logging.TraceError("Failed to read the install history", ex, GetType());
                    _telemetry.RecordException(ex, GetType());
                    _entries = new List<PersistentInstallHistoryEntry>();
                }
            }
        }

        /// <summary>
        /// One page of the history, newest install first, with the install dates in the user's
        /// language. The index (from 0) and the size come as the REST API's query gives them.
        /// </summary>
        public InstallHistoryPage GetInstallHistoryPage(string pageIndex, string pageSize)
        {
            if (!int.TryParse(pageIndex, NumberStyles.Integer, CultureInfo.InvariantCulture, out int index) || index < 0)
            {
                return new InstallHistoryPage { ErrorCode = GetInstallHistoryErrorCodes.InvalidIndex };
            }

            if (!int.TryParse(pageSize, NumberStyles.Integer, CultureInfo.InvariantCulture, out int size) || size <= 0)
            {
                return new InstallHistoryPage { ErrorCode = GetInstallHistoryErrorCodes.InvalidSize };
            }

            return GetInstallHistoryPage(index, size);
        }

        /// <inheritdoc cref="GetInstallHistoryPage(string, string)"/>
        internal InstallHistoryPage GetInstallHistoryPage(int pageIndex, int pageSize)
        {
            var page = new InstallHistoryPage { PageIndex = pageIndex, PageSize = pageSize };
            try
            {
                UserLanguage userLanguage = _localization.GetUserLanguageFromLanguageSetting(_readOnlySettings.GetLanguageSetting(), _readOnlySettings.GetSystemDefaultLanguage());
                lock (_lock)
                {
                    page.TotalEntries = _entries.Count;
                    if (pageIndex > 0 && pageIndex * pageSize >= _entries.Count)
                    {
                        page.ErrorCode = GetInstallHistoryErrorCodes.IndexOutOfRange;
                        return page;
                    }

                    page.Entries = _entries.OrderByDescending(e => e.InstallDate).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                    foreach (PersistentInstallHistoryEntry entry in page.Entries)
                    {
                        entry.LocalizedInstallDate = _localization.LocalizeReleaseDate(entry.InstallDate.ToLocalTime(), userLanguage);
                    }
                }
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to get an install history page", ex, GetType());
                _telemetry.RecordException(ex, GetType());
                page.ErrorCode = GetInstallHistoryErrorCodes.GetFailed;
                page.Entries = null;
            }

            return page;
        }

        /// <summary>
        /// Whether this version of the update has been installed successfully before; it is then
        /// not offered again, even if the scan still sees the old version.
        /// </summary>
        public bool UpdatePreviouslyInstalled(int updateId, string version)
        {
            lock (_lock)
            {
                return _entries.Any(e => e.Id == updateId && e.Status == InstallationStatus.Success && string.Equals(e.Version, version, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Whether this version of the update has been installed since the computer last started
        /// and waits for a restart to take effect.
        /// </summary>
        internal bool IsAwaitingReboot(int updateId, string version)
        {
            DateTime lastStart = GetLastSystemStart();
            lock (_lock)
            {
                return _entries.Any(e => e.Id == updateId && IsRebootStatus(e.Status) && e.InstallDate > lastStart && string.Equals(e.Version, version, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Sets the pages that explain installer error codes, keyed by the code as text (from the
        /// configuration data).
        /// </summary>
        public void SetErrorCodeLinks(Dictionary<string, string> errorCodeLinks)
        {
            lock (_lock)
            {
                _errorCodeLinks = errorCodeLinks ?? new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Gives every failed entry the page for its error code and saves the history.
        /// </summary>
        public void RefreshAllEntries()
        {
            lock (_lock)
            {
                foreach (PersistentInstallHistoryEntry entry in _entries)
                {
                    SetErrorCodeLink(entry);
                }

                Save();
            }
        }

        /// <summary>
        /// Gives the entries whose outcome is not known yet their outcome from the scan: those of
        /// an installer that hung, and, once the computer has restarted since, those that waited
        /// for the restart or were still installing.
        /// </summary>
        public void SetInstallationStatuses(ScanResults scanResults)
        {
            SetInstallationStatuses(scanResults, true);
        }

        /// <summary>
        /// As <see cref="SetInstallationStatuses(ScanResults)"/>, but only for the entries of an
        /// installer that hung: no restart is looked for.
        /// </summary>
        public void SetInstallationStatusesNoReboot(ScanResults scanResults)
        {
            SetInstallationStatuses(scanResults, false);
        }

        /// <summary>
        /// Writes the update's install with its status: it replaces the update's latest entry
        /// while that one is still installing, otherwise it is added.
        /// </summary>
        public void AddOrUpdatePendingStatusInstallHistoryEntry(UpdateInstall update)
        {
            AddOrUpdatePendingStatusInstallHistoryEntry(update, 0);
        }

        /// <inheritdoc cref="AddOrUpdatePendingStatusInstallHistoryEntry(UpdateInstall)"/>
        /// <param name="errorCode">The installer's exit code.</param>
        internal void AddOrUpdatePendingStatusInstallHistoryEntry(UpdateInstall update, int errorCode)
        {
            lock (_lock)
            {
                PersistentInstallHistoryEntry entry = _entries.Where(e => e.Id == update.Id).OrderByDescending(e => e.InstallDate).FirstOrDefault();
                if (entry == null || !(entry.Status == InstallationStatus.Unstarted || entry.Status == InstallationStatus.Installing))
                {
                    entry = new PersistentInstallHistoryEntry { Id = update.Id, InstallDate = DateTime.UtcNow };
                    _entries.Add(entry);
                }

                entry.Name = update.Name;
                entry.Version = update.Version;
                entry.Status = update.InstallationStatus;
                entry.ErrorCode = errorCode;
                SetErrorCodeLink(entry);
                _logging.TraceInformation($"Install history: {entry.Id} {entry.Name} {entry.Version}: {entry.Status} ({entry.ErrorCode})", GetType());
                Save();
            }
        }

        private void SetInstallationStatuses(ScanResults scanResults, bool afterReboot)
        {
            if (scanResults?.AvailableUpdates == null)
            {
                return;
            }

            DateTime lastStart = GetLastSystemStart();
            lock (_lock)
            {
                bool changed = false;
                foreach (PersistentInstallHistoryEntry entry in _entries)
                {
                    bool outcomeDue = entry.Status == InstallationStatus.PendingResult
                        || (afterReboot && entry.InstallDate < lastStart && (IsRebootStatus(entry.Status) || entry.Status == InstallationStatus.Installing));
                    if (!outcomeDue)
                    {
                        continue;
                    }

                    bool stillOffered = scanResults.AvailableUpdates.Any(u => u.Id == entry.Id && string.Equals(u.Version, entry.Version, StringComparison.OrdinalIgnoreCase));
                    entry.Status = stillOffered ? InstallationStatus.Failed : InstallationStatus.Success;
                    _logging.TraceInformation($"Install history: {entry.Id} {entry.Version} is {entry.Status} after the scan", GetType());
                    changed = true;
                }

                if (changed)
                {
                    Save();
                }
            }
        }

        private void SetErrorCodeLink(PersistentInstallHistoryEntry entry)
        {
            entry.ErrorCodeLink = entry.Status == InstallationStatus.Failed && _errorCodeLinks.TryGetValue(entry.ErrorCode.ToString(CultureInfo.InvariantCulture), out string link) ? link : null;
        }

        private void Save()
        {
            try
            {
                JsonDataFile.Write(GetPath(), _entries, _fileSystemSafety);
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to save the install history", ex, GetType());
                _telemetry.RecordException(ex, GetType());
            }
        }

        private string GetPath()
        {
            return Path.Combine(_readOnlySettings.GetDsaDataDirectory(), INSTALL_HISTORY_FILENAME);
        }

        private static bool IsRebootStatus(InstallationStatus status)
        {
            return status == InstallationStatus.AwaitingReboot || status == InstallationStatus.ImmediateReboot;
        }

        private static DateTime GetLastSystemStart()
        {
            return DateTime.UtcNow - TimeSpan.FromMilliseconds(Environment.TickCount64);
        }
    }
}
