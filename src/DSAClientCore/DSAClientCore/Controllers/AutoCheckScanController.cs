/*
 * Builds the auto-detect status that the client reports: how many updates are available, their
 * ids, a Windows 11 flag and a list of toast notifications. SetAutoDetectDetails stores the update
 * count and a semicolon-separated id list in the injected settings. GetAutoDetectDetails reads
 * them back and drops ids found in the hidden-updates list. It then adds an "updates available"
 * notification built from the session's update catalog. Last come persistent notifications whose
 * triggering message is not hidden, then event notifications. Failures in the notification steps
 * are swallowed, so callers still get the count and ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using DSAClientCore.Resources;
using DSAClientCore.WcfModels;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.Controllers
{
    public class AutoCheckScanController
    {
        #region Data Members

        private readonly ISettings _settings;

        private const string BULLET = "•";

        private const int MAX_CHARS_PER_LINE = 30;

        #endregion

        #region Constructor

        public AutoCheckScanController(ISettings settings)
        {
            this._settings = settings;
        }     

        #endregion

        #region GetSetAutoDetectDetails

        public void SetAutoDetectDetails(int updatesAvailable, string updateIdString = "")
        {
            // Both -1 and 0 clear the stored id list, so a later non-zero report with the same ids
            // counts as new.
            if (updatesAvailable == -1 || updatesAvailable == 0) // -1 means auto detect disabled, num of updates were not updated
            {
                _settings.SetAvailableUpdateIds(String.Empty);
                _settings.SetNumberUpdatesAvailable(updatesAvailable);
            }
            else if  (_settings.GetNumberUpdatesAvailable() != updatesAvailable)
            {
                _settings.SetAvailableUpdateIds(updateIdString);
                _settings.SetNumberUpdatesAvailable(updatesAvailable);
            }
            else // (_settings.GetNumberUpdatesAvailable() == updatesAvailable) use case: max by threshold & no update is found -> update is published
            {
                // RemoveEmptyEntries drops the empty piece left by a trailing ';', so "5;7;"
                // splits to two ids.
                string[] updateIds = updateIdString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string[] localUpdateIds = _settings.GetAvailableUpdateIds().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var updateId in updateIds)
                {
                    // For example, stored "5;7" with incoming "5;9" finds 9 new and replaces both
                    // values.
                    bool isNewId = true;
                    foreach (var localUpdateId in localUpdateIds)
                    {
                        if(updateId == localUpdateId)
                        {
                            isNewId = false;
                        }
                    }
                    // One unseen id is enough to overwrite the stored list and count; if every
                    // incoming id is already stored, settings are left untouched.
                    if(isNewId)
                    {
                        _settings.SetAvailableUpdateIds(updateIdString);
                        _settings.SetNumberUpdatesAvailable(updatesAvailable);
                        break; 
                    }
                }
            } 
        }

        public AutoDetectDetails GetAutoDetectDetails()
        {
            // Both id fields start from the same stored string; only NotHiddenUpdateIds is
            // narrowed by the hidden-update filter below. AvailableUpdates keeps the stored value,
            // possibly -1, when nothing is hidden.
            AutoDetectDetails autoDetectDetails = new AutoDetectDetails()
            {
                AvailableUpdates = _settings.GetNumberUpdatesAvailable(), //-1 for disabled auto scan
                NotHiddenUpdateIds = _settings.GetAvailableUpdateIds(),
                AllUpdateIds = _settings.GetAvailableUpdateIds(),
                Notifications = new List<Notification>(),
                IsWin11 = IsWin11()
            };

            var hiddenUpdatesController = new HiddenUpdatesController();
            var hiddenUpdatesList = hiddenUpdatesController.GetAndRefreshHiddenUpdates();
            // When hidden updates exist, the count is recomputed from the ids that survive. For
            // example, stored "3;5;8;" with 5 hidden gives "3;8;" and a count of 2.
            if (hiddenUpdatesList.Count > 0)
            {
                var hiddenUpdateIds = hiddenUpdatesList.Select(hu => hu.Id).ToList();
                var notHiddenLocalUpdateIds = autoDetectDetails.NotHiddenUpdateIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string newNotHiddenUpdateIds = string.Empty;
                int newNotHiddenUpdateCount = 0;
                foreach (string id in notHiddenLocalUpdateIds)
                {
                    if (!hiddenUpdateIds.Contains(id))
                    {
                        newNotHiddenUpdateIds += id + ";";
                        newNotHiddenUpdateCount++;
                    }
                }

                autoDetectDetails.AvailableUpdates = newNotHiddenUpdateCount;
                autoDetectDetails.NotHiddenUpdateIds = newNotHiddenUpdateIds;
            }

            if (autoDetectDetails.AvailableUpdates > 0)
            {
                try
                {
                    // int.Parse throws on a non-numeric id, and the catch below then skips the
                    // update notification only. The update notification is added before persistent
                    // and event notifications, so it comes first in the list.
                    int[] updateIds = autoDetectDetails.NotHiddenUpdateIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                    Notification availableUpdatesNotification = GetAvailableUpdatesNotification(autoDetectDetails.AvailableUpdates, updateIds);
                    if (availableUpdatesNotification != null)
                    {
                        autoDetectDetails.Notifications.Add(availableUpdatesNotification);
                    }
                }
                catch
                {
                    // Ignored: we don't want failures in our notification process to effect AutoDetect. But don't want to add a logger to make that possible
                }
            }


            // Filter out notifications from hidden MessageIds
            var hiddenMessagesController = new HiddenMessagesController();
            var hiddenMessagesList = hiddenMessagesController.GetAndRefreshHiddenMessages();
            var hiddenMessageIds = hiddenMessagesList.Select(hm => hm.Id).ToList();

            try
            {
                var persistentNotifications = Session.PersistentSession.GetInstance().GetPersistentNotifications();
                if (persistentNotifications != null)
                {
                    foreach (var notification in persistentNotifications)
                    {
                        // All() on an empty hidden list is true, so every persistent notification
                        // is kept when no messages are hidden.
                        if (hiddenMessageIds.All(id => id != notification.TriggeredByMessageId))
                        {
                            autoDetectDetails.Notifications.Add(notification);
                        }
                    }
                }
            }
            catch
            {
                // Ignored: we don't want failures in our notification process to effect AutoDetect. But don't want to add a logger to make that possible
            }

            try
            {
                autoDetectDetails.Notifications.AddRange(Session.PersistentSession.GetInstance().GetEventNotifications().ToList());
            }
            catch
            {
                // Ignored: we don't want failures in our notification process to effect AutoDetect. But don't want to add a logger to make that possible
            }

            return autoDetectDetails;
        }

        private bool IsWin11()
        {
            try
            {
                DetectedOperatingSystem detectedOs = Session.PersistentSession.GetInstance().GetDetectedOperatingSystem();
                // Windows 11 still reports version 10.0, so the build number (22000 and up) is
                // what separates it from Windows 10. Any exception here yields false.
                return detectedOs.Version == "10.0" && detectedOs.Build >= 22000;
            }
            catch
            {
                // Ignored
            }

            return false;
        }

        private Notification GetAvailableUpdatesNotification(int availableUpdatesCount, int[] notHiddenUpdateIds)
        {
            // Returns null when the id array is null or the session has no update catalog; the
            // caller then adds nothing.
            if (notHiddenUpdateIds == null)
            {
                return null;
            }

            var updates = Session.PersistentSession.GetInstance().GetUpdates();
            if (updates != null)
            {
                // Construct notification content
                var sb = new StringBuilder();
                int updatesCount = 0;

                var localizationController = new LocalizationController();
                UserLanguage userLanguage = localizationController.GetUserLanguageFromLanguageSetting(_settings.GetLanguageSetting(), _settings.GetSystemDefaultLanguage());
                // The thread culture is set from the stored language settings before any
                // EventNotifications string is read below.
                localizationController.SetThreadCulture(userLanguage);

                foreach (var notHiddenUpdateId in notHiddenUpdateIds)
                {
                    // First() throws if an id has no matching update. The exception reaches the
                    // caller's catch, and no update notification is built.
                    string updateName = updates.First(u => u.Id == notHiddenUpdateId).Name;
                    if (updateName.Length > MAX_CHARS_PER_LINE)
                    {
                        // Names longer than 30 characters are cut to 27, trimmed, and given "...",
                        // so a line never exceeds 30 characters.
                        updateName = updateName.Substring(0, 27).Trim() + "...";
                    }

                    // With more than four ids, three names are listed and then one summary line.
                    // For example, six ids give three bullets and the summary with 6 - 3 = 3. With
                    // exactly four ids, all four names are listed.
                    if (notHiddenUpdateIds.Length > 4 && updatesCount == 3)
                    {
                        int moreCount = notHiddenUpdateIds.Length - updatesCount;
                        sb.AppendLine(string.Format(EventNotifications.UpdatesAvailableAndMore, moreCount));
                        break;
                    }

                    sb.AppendLine($"{BULLET} {updateName}");
                    updatesCount++;
                }

                // The title uses the count passed in, not the length of the id array.
                string notificationTitle = availableUpdatesCount == 1 ? EventNotifications.UpdatesAvailableTitleSingular : string.Format(EventNotifications.UpdatesAvailableTitlePlural, availableUpdatesCount);

                // Both buttons open the production or beta site depending on the build type. The
                // primary link adds the updatenow flag, and both add fromnotif.
                string toastUrl = Common.IsProdBuild() ? Intel.DSA.CommonCore.Resources.Resources.DsaUrl : Intel.DSA.CommonCore.Resources.Resources.DsaBetaUrl;

                return new Notification
                {
                    Title = notificationTitle,
                    Body = sb.ToString(),
                    PrimaryButtonText = EventNotifications.UpdatesAvailablePrimaryButtonText,
                    PrimaryButtonLink = $"{toastUrl}?updatenow&fromnotif",
                    SecondaryButtonText = EventNotifications.UpdatesAvailableSecondaryButtonText,
                    SecondaryButtonLink = toastUrl + "?fromnotif"
                };
            }

            return null;
        }
        #endregion

    }
}
