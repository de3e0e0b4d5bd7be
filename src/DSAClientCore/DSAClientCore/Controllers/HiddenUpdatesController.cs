using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using DSAClientCore.Helpers;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Controllers
{
    /// <summary>
    /// The updates the user has hidden, for a month, a week or for good, kept in
    /// hidden-updates.json in the DSA data directory.
    /// </summary>
    public class HiddenUpdatesController : IHiddenUpdates
    {
        private readonly HiddenItemsFile<HiddenUpdateConfig> _hiddenUpdates;

        public HiddenUpdatesController() : this(new SettingsReadController(), new FileSystemSafetyController(new FileSystemController()))
        {
        }

        internal HiddenUpdatesController(ISettingsRead readOnlySettings, IFileSystemSafety fileSystemSafety)
        {
            _hiddenUpdates = new HiddenItemsFile<HiddenUpdateConfig>("hidden-updates.json", h => h.HiddenUntil, readOnlySettings, fileSystemSafety);
        }

        /// <summary>
        /// Hides the update for the duration (a <see cref="HiddenUpdateDurations"/> name or number)
        /// or, when isHidden is false, shows it again. Returns a <see cref="HideUpdatesErrorCodes"/>
        /// value; on success hiddenUntilString says until when the update is hidden, in the user's
        /// language (empty when it is shown again).
        /// </summary>
        public int SetUpdateHiddenStatus(string updateId, string isHidden, string hiddenUntil, UserLanguage userLanguage, out string hiddenUntilString)
        {
            hiddenUntilString = string.Empty;
            if (!int.TryParse(updateId, NumberStyles.Integer, CultureInfo.InvariantCulture, out int id) || !bool.TryParse(isHidden, out bool hide))
            {
                return (int)HideUpdatesErrorCodes.InvalidParameter;
            }

            HiddenUpdateDurations duration = HiddenUpdateDurations.Forever;
            if (hide && (!Enum.TryParse(hiddenUntil, true, out duration) || !Enum.IsDefined(duration)))
            {
                return (int)HideUpdatesErrorCodes.UnsupportedDuration;
            }

            string idString = id.ToString(CultureInfo.InvariantCulture);
            HiddenUpdateConfig hiddenUpdate = hide ? new HiddenUpdateConfig { Id = idString, Duration = duration, HiddenUntil = HiddenItemsFile<HiddenUpdateConfig>.GetHiddenUntil((int)duration) } : null;
            int result = _hiddenUpdates.SetHidden(h => h.Id == idString, hiddenUpdate, $"update {idString} hidden: {hide}", GetType());
            if (result == (int)HideUpdatesErrorCodes.NoError && hide)
            {
                hiddenUntilString = HiddenItemsFile<HiddenUpdateConfig>.GetHiddenUntilText(hiddenUpdate.HiddenUntil, userLanguage);
            }

            return result;
        }

        /// <summary>
        /// The updates hidden now; entries whose time has passed are dropped from the file. A file
        /// that cannot be read counts as no hidden updates.
        /// </summary>
        public List<HiddenUpdateConfig> GetAndRefreshHiddenUpdates()
        {
            return _hiddenUpdates.GetAndRefresh(GetType());
        }

        /// <inheritdoc cref="GetAndRefreshHiddenUpdates"/>
        public List<HiddenUpdateConfig> GetAndRefreshMutedIdentifiers()
        {
            return GetAndRefreshHiddenUpdates();
        }

        /// <summary>
        /// Copies the updates (each an <see cref="UpdateInstall"/>) into editable form, with their
        /// hidden status set as the hidden list says now.
        /// </summary>
        public List<MutableUpdate> CategorizeUpdatesByHiddenStatus(ReadOnlyCollection<Update> updates, UserLanguage userLanguage)
        {
            List<HiddenUpdateConfig> hiddenUpdates = GetAndRefreshHiddenUpdates();
            var mutableUpdates = new List<MutableUpdate>(updates.Count);
            foreach (Update update in updates)
            {
                var mutableUpdate = new MutableUpdate((UpdateInstall)update);
                HiddenUpdateConfig hiddenUpdate = hiddenUpdates.FirstOrDefault(h => h.Id == update.Id.ToString(CultureInfo.InvariantCulture));
                mutableUpdate.IsHidden = hiddenUpdate != null;
                mutableUpdate.HiddenDuration = hiddenUpdate?.Duration.ToString();
                mutableUpdate.HiddenUntil = hiddenUpdate == null ? null : HiddenItemsFile<HiddenUpdateConfig>.GetHiddenUntilText(hiddenUpdate.HiddenUntil, userLanguage);
                mutableUpdates.Add(mutableUpdate);
            }

            return mutableUpdates;
        }
    }
}
