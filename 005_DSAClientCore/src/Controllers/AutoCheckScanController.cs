/*
 * Keeps the result of a background update scan in settings and turns it into what the client
 * shows. SetAutoDetectDetails stores the update count and a semicolon-separated id list through
 * ISettings, writing only when the result has changed. GetAutoDetectDetails reads those values
 * back, drops ids the user has hidden, and builds an "updates available" notification from the
 * session's update list. It then adds persisted notifications whose message is not hidden, plus
 * event notifications. Both methods share state through ISettings and the PersistentSession
 * singleton, so reads reflect the last scan that was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DSAClientCore.WcfModels;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Resources;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using DSAClientCore.Interfaces;
using DSAClientCore.Resources;
using DSAClientCore.Controllers.Session;

namespace DSAClientCore.Controllers
{
    /// <summary>
    /// Has no state of its own beyond the injected settings, so any number of instances see the
    /// same stored scan result.
    /// </summary>
    public class AutoCheckScanController
    {
        private readonly ISettings _settings;

        private const string BULLET = "•";
        /// <summary>
        /// Update names longer than this are cut so that each bullet line in the notification body
        /// is at most 30 characters, "..." included.
        /// </summary>
        private const int MAX_CHARS_PER_LINE = 30;

        public AutoCheckScanController(ISettings settings)
        {
            _settings = settings;
        }

        public void SetAutoDetectDetails(int updatesAvailable, string updateIdString = "")
        {
            // A count of -1 or 0 clears the stored ids and stores the count unchanged, so -1 is
            // kept as given rather than turned into 0.
            if (updatesAvailable == -1 || updatesAvailable == 0)
            {
                _settings.SetAvailableUpdateIds(String.Empty);
                _settings.SetNumberUpdatesAvailable(updatesAvailable);
            }
            else
            {
                // A different count always replaces both values, even if the id string is the
                // same.
                if (_settings.GetNumberUpdatesAvailable() != updatesAvailable)
                {
                    _settings.SetAvailableUpdateIds(updateIdString);
                    _settings.SetNumberUpdatesAvailable(updatesAvailable);
                }
                else
                {
                    //check if there are new updates, even if the number of available updates was the same
                    string[] newIds = updateIdString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // With an equal count, the id lists are compared as sets: a change in order
                    // alone, or a repeated id, writes nothing.
                    string[] oldIds = _settings.GetAvailableUpdateIds().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    //for every new id check if it is part of the old ids. If not, chnage it in the GUI
                    foreach (string newId in newIds)
                    {
                        bool gotNewId = true;
                        foreach (string oldId in oldIds)
                        {
                            if (newId == oldId)
                            {
                                gotNewId = false;
                            }
                        }

                        // One id missing from the old list is enough to overwrite both values;
                        // once written, the loop stops.
                        if (gotNewId)
                        {
                            _settings.SetAvailableUpdateIds(updateIdString);
                            _settings.SetNumberUpdatesAvailable(updatesAvailable);
                            break;
                        }
                    }
                }
            }
        }

        public AutoDetectDetails GetAutoDetectDetails()
        {
            var details = new AutoDetectDetails
            {
                AvailableUpdates = _settings.GetNumberUpdatesAvailable(),
                NotHiddenUpdateIds = _settings.GetAvailableUpdateIds(),
                AllUpdateIds = _settings.GetAvailableUpdateIds(),
                Notifications = new List<Notification>(),
                IsWin11 = IsWin11()
            };

            //check if all detected updates are still not hidden and, if not, ajust the number of available updates as well as the notification
            HiddenUpdatesController hiddenUpdatesController = new HiddenUpdatesController();
            // The hidden list is reapplied on every read, so hiding an update takes effect without
            // a new scan.
            List<Models.HiddenUpdateConfig> hiddenUpdates = hiddenUpdatesController.GetAndRefreshHiddenUpdates();
            if (hiddenUpdates.Count > 0)
            {
                List<string> hiddenUpdateIds = hiddenUpdates
                    .Select(hu => hu.Id)
                    .ToList();

                // For example, stored "12;15;20;" with 15 hidden gives filteredIds "12;20;" and a
                // count of 2. The count comes from the ids, not from the stored number.
                string[] currentIds = details.NotHiddenUpdateIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string filteredIds = string.Empty;
                int newUpdateCount = 0;

                foreach (string id in currentIds)
                {
                    if (!hiddenUpdateIds.Contains(id))
                    {
                        filteredIds += id + ";";
                        newUpdateCount++;
                    }
                }

                details.AvailableUpdates = newUpdateCount;
                details.NotHiddenUpdateIds = filteredIds;
            }

            // When no updates are hidden, AvailableUpdates is still the stored count, so -1 or 0
            // skips the notification.
            if (details.AvailableUpdates > 0)
            {
                try
                {
                    // int.Parse throws on any id that is not numeric, and First inside the helper
                    // throws if the session has no update with that id. Either way the catch below
                    // leaves out only this notification.
                    var notHiddenUpdateIds = details.NotHiddenUpdateIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                    var availableUpdatesNotification = GetAvailableUpdatesNotification(details.AvailableUpdates, notHiddenUpdateIds);
                    
                    if (availableUpdatesNotification is not null)
                        details.Notifications.Add(availableUpdatesNotification);
                }
                catch
                {
                    //using the method above is a best effort to set the notification but it can throw an exception if the Id format is not valid
                    //in that case, it might temporarily miss the available updates notification, which will probably be be added in the next triggered scan
                }
            }

            //check if among the notifications there are hidden notifications ids
            HiddenMessagesController hiddenMessagesController = new HiddenMessagesController();
            List<Models.HiddenMessageConfig> hiddenMessages = hiddenMessagesController.GetAndRefreshHiddenMessages();
            List<MessageIds> hiddenMessageIds = hiddenMessages
                .Select(hm => hm.Id)
                .ToList();

            //get notifications and event notifications
            try
            {
                // Only persisted notifications are filtered by TriggeredByMessageId against the
                // hidden messages; a failure in the session lookup leaves the list as built so
                // far.
                var notifications = PersistentSession.GetInstance().GetPersistentNotifications();

                if (notifications != null)
                    foreach (Notification n in notifications)
                    {
                        //if the message id is not in the hidden list, add it to the details
                        if (hiddenMessageIds.All(id => id != n.TriggeredByMessageId))
                            details.Notifications.Add(n);
                    }
            }
            catch { }

            // Event notifications are appended without the hidden-message check.
            try { details.Notifications.AddRange(PersistentSession.GetInstance().GetEventNotifications().ToList()); }
            catch { }

            return details;
        }

        /// <summary>
        /// Simplified Windows 11 check
        /// </summary>
        private bool IsWin11()
        {
            try //system spec might have not been included in session yet (win10)
            {
                var detectedOperatingSystem = PersistentSession.GetInstance().GetDetectedOperatingSystem();
                // Windows 11 still reports version 10.0, so the build number (22000 or higher) is
                // what separates it from Windows 10. Any exception, such as the system spec not
                // being in the session yet, yields false.
                return detectedOperatingSystem.Version == "10.0" && detectedOperatingSystem.Build >= 22000;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// If not hidden updates count greater than 0 add the notification accordingly
        /// </summary>
        private Notification GetAvailableUpdatesNotification(int availableUpdatesCount, int[] notHiddenUpdateIds)
        {
            if (notHiddenUpdateIds is null)
                return null;

            // With no updates in the session yet, null is returned and no notification is added.
            var updates = PersistentSession.GetInstance().GetUpdates();

            if (updates is not null)
            {
                StringBuilder stringBuilder = new();
                var counter = 0;

                LocalizationController localizationController = new();

                var userLanguage = localizationController.GetUserLanguageFromLanguageSetting(_settings.GetLanguageSetting(), _settings.GetSystemDefaultLanguage());
                // The thread culture is set from the language setting, with the system default as
                // a fallback, before the EventNotifications strings below are read.
                localizationController.SetThreadCulture(userLanguage);

                foreach (var notHiddenUpdateId in notHiddenUpdateIds)
                {
                    var updateName = updates.First(u => u.Id == notHiddenUpdateId).Name;

                    if (updateName.Length > MAX_CHARS_PER_LINE)
                    {
                        // For example, a 40-character name keeps its first 27 characters, trimmed,
                        // plus "...".
                        updateName = updateName.Substring(0, MAX_CHARS_PER_LINE - 3).Trim() + "...";
                    }

                    // With more than four ids, three bullets are written and the fourth line says
                    // how many remain. For example, six ids give three names and then "and more"
                    // with 6 - 3 = 3. Exactly four ids are all listed as bullets.
                    if (notHiddenUpdateIds.Length > 4 && counter == 3)
                    {
                        var remainingUpdatesCount = notHiddenUpdateIds.Length - counter;
                        stringBuilder.AppendLine(String.Format(EventNotifications.UpdatesAvailableAndMore, remainingUpdatesCount));
                        break;
                    }
                    else
                    {
                        stringBuilder.AppendLine($"{BULLET} {updateName}");
                    }

                    counter++;
                }
                // The title uses the count passed in, while the body is built from the id array.
                string notificationTitle = availableUpdatesCount == 1
                    ? EventNotifications.UpdatesAvailableTitleSingular
                    : String.Format(EventNotifications.UpdatesAvailableTitlePlural, availableUpdatesCount);

                // Production builds link to the main URL, and other builds link to the beta URL.
                // The primary button adds "updatenow" to the query, and both buttons mark that
                // they came from the notification.
                string dsaUrl = Common.IsProdBuild() ? Intel.DSA.CommonCore.Resources.Resources.DsaUrl : Intel.DSA.CommonCore.Resources.Resources.DsaBetaUrl;

                Notification availableUpdatesNotification = new Notification
                {
                    Title = notificationTitle,
                    Body = stringBuilder.ToString(),
                    PrimaryButtonText = EventNotifications.UpdatesAvailablePrimaryButtonText,
                    PrimaryButtonLink = $"{dsaUrl}?updatenow&fromnotif",
                    SecondaryButtonText = EventNotifications.UpdatesAvailableSecondaryButtonText,
                    SecondaryButtonLink = dsaUrl + "?fromnotif"
                };
                
                return availableUpdatesNotification;
            }

            return null;
        }
    }
}
