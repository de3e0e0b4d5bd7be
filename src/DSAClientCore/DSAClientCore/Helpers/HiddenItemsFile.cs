using System;
using System.Collections.Generic;
using System.IO;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Helpers
{
    /// <summary>
    /// The file of the updates or messages the user has hidden, in the DSA data directory. An
    /// entry is hidden until a time (UTC), or for good when that time is null; entries whose time
    /// has passed are dropped whenever the file is read.
    /// </summary>
    internal class HiddenItemsFile<T>
    {
        // One lock per kind of entry (the updates' file, the messages' file), held while the file
        // is read and written again so that two changes do not lose one another.
        private static readonly object _lock = new object();
        private readonly string _fileName;
        private readonly Func<T, DateTime?> _hiddenUntil;
        private readonly ISettingsRead _readOnlySettings;
        private readonly IFileSystemSafety _fileSystemSafety;

        internal HiddenItemsFile(string fileName, Func<T, DateTime?> hiddenUntil, ISettingsRead readOnlySettings, IFileSystemSafety fileSystemSafety)
        {
            _fileName = fileName;
            _hiddenUntil = hiddenUntil;
            _readOnlySettings = readOnlySettings;
            _fileSystemSafety = fileSystemSafety;
        }

        /// <summary>
        /// The entries hidden now. Throws when the file cannot be read or written.
        /// </summary>
        private List<T> ReadAndRefresh()
        {
            lock (_lock)
            {
                List<T> items = JsonDataFile.Read<T>(GetPath(), _fileSystemSafety);
                if (items.RemoveAll(i => _hiddenUntil(i) <= DateTime.UtcNow) > 0)
                {
                    Write(items);
                }

                return items;
            }
        }

        /// <summary>
        /// The entries hidden now; a file that cannot be read counts as none (logged).
        /// </summary>
        internal List<T> GetAndRefresh(Type callerType)
        {
            try
            {
                return ReadAndRefresh();
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError($"Failed to read {_fileName}", ex, callerType);
                Global.Telemetry.RecordException(ex, callerType);
                return new List<T>();
            }
        }

        /// <summary>
        /// Hides an entry (hiddenItem replaces the entries that match), or, when hiddenItem is
        /// null, shows the matching entries again. Returns the code the update and message error
        /// codes share: 0 done, 2 nothing to show again, 4 the file could not be read, 5 it could
        /// not be written.
        /// </summary>
        internal int SetHidden(Predicate<T> matches, T hiddenItem, string description, Type callerType)
        {
            lock (_lock)
            {
                List<T> items;
                try
                {
                    items = ReadAndRefresh();
                }
                catch (Exception ex)
                {
                    Global.Logging.TraceError($"Failed to read {_fileName} to set {description}", ex, callerType);
                    Global.Telemetry.RecordException(ex, callerType);
                    return (int)HideUpdatesErrorCodes.HideError;
                }

                int removed = items.RemoveAll(matches);
                if (hiddenItem == null && removed == 0)
                {
                    return (int)HideUpdatesErrorCodes.NoMatchingIdentifiers;
                }

                if (hiddenItem != null)
                {
                    items.Add(hiddenItem);
                }

                try
                {
                    Write(items);
                }
                catch (Exception ex)
                {
                    Global.Logging.TraceError($"Failed to write {_fileName} to set {description}", ex, callerType);
                    Global.Telemetry.RecordException(ex, callerType);
                    return (int)HideUpdatesErrorCodes.SetFailed;
                }

                return (int)HideUpdatesErrorCodes.NoError;
            }
        }

        private void Write(List<T> items)
        {
            JsonDataFile.Write(GetPath(), items, _fileSystemSafety);
        }

        /// <summary>
        /// When an entry hidden now for the duration shows again: the duration is the number the
        /// duration enums of updates and messages share (Month 0, Week 1, Forever 2); null is for
        /// good.
        /// </summary>
        internal static DateTime? GetHiddenUntil(int duration)
        {
            switch (duration)
            {
                case 0:
                    return DateTime.UtcNow.AddMonths(1);
                case 1:
                    return DateTime.UtcNow.AddDays(7);
                default:
                    return null;
            }
        }

        /// <summary>
        /// "Forever", or "Until" and the date in the user's language.
        /// </summary>
        internal static string GetHiddenUntilText(DateTime? hiddenUntil, UserLanguage userLanguage)
        {
            if (hiddenUntil == null)
            {
                return Intel.DSA.CommonCore.Resources.Resources.HiddenForever;
            }

            return $"{Intel.DSA.CommonCore.Resources.Resources.HiddenUntil} {Global.Localization.LocalizeReleaseDate(hiddenUntil.Value.ToLocalTime(), userLanguage)}";
        }

        private string GetPath()
        {
            return Path.Combine(_readOnlySettings.GetDsaDataDirectory(), _fileName);
        }
    }
}
