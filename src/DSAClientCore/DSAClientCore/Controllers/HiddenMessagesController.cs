using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DSAClientCore.Helpers;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.Controllers
{
    /// <summary>
    /// The messages the user has hidden, for a month, a week or for good, kept in
    /// hidden-messages.json in the DSA data directory.
    /// </summary>
    public class HiddenMessagesController : IHiddenMessages
    {
        private readonly HiddenItemsFile<HiddenMessageConfig> _hiddenMessages;

        public HiddenMessagesController() : this(new SettingsReadController(), new FileSystemSafetyController(new FileSystemController()))
        {
        }

        internal HiddenMessagesController(ISettingsRead readOnlySettings, IFileSystemSafety fileSystemSafety)
        {
            _hiddenMessages = new HiddenItemsFile<HiddenMessageConfig>("hidden-messages.json", h => h.HiddenUntil, readOnlySettings, fileSystemSafety);
        }

        /// <summary>
        /// Hides the message (a <see cref="MessageIds"/> name or number) for the duration (a
        /// <see cref="HiddenMessageDurations"/> name or number) or, when isHidden is false, shows
        /// it again. Returns a <see cref="HideMessagesErrorCodes"/> value.
        /// </summary>
        public int SetMessageHiddenStatus(string updateId, string isHidden, string hiddenUntil)
        {
            if (!Enum.TryParse(updateId, true, out MessageIds id) || !Enum.IsDefined(id) || !bool.TryParse(isHidden, out bool hide))
            {
                return (int)HideMessagesErrorCodes.InvalidParameter;
            }

            HiddenMessageDurations duration = HiddenMessageDurations.Forever;
            if (hide && (!Enum.TryParse(hiddenUntil, true, out duration) || !Enum.IsDefined(duration)))
            {
                return (int)HideMessagesErrorCodes.UnsupportedDuration;
            }

            HiddenMessageConfig hiddenMessage = hide ? new HiddenMessageConfig { Id = id, Duration = duration, HiddenUntil = HiddenItemsFile<HiddenMessageConfig>.GetHiddenUntil((int)duration) } : null;
            return _hiddenMessages.SetHidden(h => h.Id == id, hiddenMessage, $"message {id} hidden: {hide}", GetType());
        }

        /// <summary>
        /// The messages hidden now; entries whose time has passed are dropped from the file. A
        /// file that cannot be read counts as no hidden messages.
        /// </summary>
        public List<HiddenMessageConfig> GetAndRefreshHiddenMessages()
        {
            return _hiddenMessages.GetAndRefresh(GetType());
        }

        /// <summary>
        /// The messages without those the user has hidden (only a message that can be hidden is
        /// left out).
        /// </summary>
        public List<Message> CategorizeMessagesByHiddenStatus(ReadOnlyCollection<Message> messagesToCategorize, UserLanguage userLanguage)
        {
            List<MessageIds> hiddenMessageIds = GetAndRefreshHiddenMessages().Select(h => h.Id).ToList();
            return messagesToCategorize.Where(m => !(m.CanBeHidden && hiddenMessageIds.Contains(m.Id))).ToList();
        }
    }
}
