/*
 * Turns a UiData snapshot into ScanResults objects. GetStartupErrorResponse builds a skeleton
 * whose collections are all empty and which carries only the messages and last-updated date, and
 * GetResponse starts from that skeleton and fills in the updates, computer, devices, software,
 * progress and flags. Each collection is copied with ToList, so the results hold their own lists,
 * and a null source becomes an empty list. Devices are grouped by category through
 * GetDevicesAndDrivers, and every component's common fields go through SetComponentDetails.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Rules.Models;
using Intel.DSA.CommonCore.Translations;
using UiData = DSAClientCore.Controllers.Session.SessionController.UiData;

namespace DSAClientCore.Controllers.API
{
    /// <summary>
    /// Makes the scan results the REST API and the WCF service hand out from a snapshot of the
    /// session.
    /// </summary>
    internal class ScanResultsController
    {
        /// <summary>
        /// The results of the session, with the latest historyPageSize entries of the install
        /// history.
        /// </summary>
        internal ScanResults GetResponse(UiData uiData, int historyPageSize, bool fromCache)
        {
            // Starting from the startup-error response is what supplies Messages and
            // LastUpdatedDate; every other member set there is overwritten below.
            ScanResults scanResults = GetStartupErrorResponse(uiData);
            scanResults.AvailableUpdates = uiData.Updates?.Select(GetAvailableUpdate).ToList() ?? new List<AvailableUpdate>();
            // Unlike the collections, Computer stays null when the snapshot has no computer
            // component, and InstallHistory below stays null when DsaApp.InstallHistory is null.
            scanResults.Computer = uiData.ComputerComponent == null ? null : SetComponentDetails(new ComponentDetails(), uiData.ComputerComponent);
            scanResults.DevicesAndDrivers = GetDevicesAndDrivers(uiData.DeviceComponents);
            scanResults.IntelSoftware = uiData.SoftwareComponents?.Select(c => SetComponentDetails(new IntelSoftware(), c)).ToList() ?? new List<IntelSoftware>();
            scanResults.Downloads = uiData.DownloadProgress?.ToList() ?? new List<DownloadStatus>();
            scanResults.Installs = uiData.InstallProgress?.ToList() ?? new List<InstallStatus>();
            scanResults.InstallHistory = DsaApp.InstallHistory?.GetInstallHistoryPage(0, historyPageSize);
            scanResults.Manufacturer = uiData.Manufacturer;
            scanResults.ManufacturerSupportUri = uiData.ManufacturerSupportUri;
            scanResults.ManufacturerSoftwareUri = uiData.ManufacturerSoftwareUri;
            scanResults.AnyApplicableSoftware = uiData.AnyApplicableSoftware;
            scanResults.AutoStartInstall = uiData.AutoStartInstall;
            scanResults.AutoStartUpdateIds = uiData.AutoStartUpdateIds?.ToList() ?? new List<int>();
            scanResults.IsSelfUpdating = uiData.IsSelfUpdating;
            scanResults.IsWaitingForReboot = uiData.IsWaitingForReboot;
            scanResults.FromCache = fromCache;
            return scanResults;
        }

        /// <summary>
        /// The results of a session that could not start: its messages and date, and nothing
        /// found.
        /// </summary>
        internal ScanResults GetStartupErrorResponse(UiData uiData)
        {
            return new ScanResults
            {
                AvailableUpdates = new List<AvailableUpdate>(),
                DevicesAndDrivers = new DevicesAndDrivers { Categories = new Dictionary<string, Category>() },
                IntelSoftware = new List<IntelSoftware>(),
                Messages = uiData.Messages?.ToList() ?? new List<Message>(),
                Downloads = new List<DownloadStatus>(),
                Installs = new List<InstallStatus>(),
                AutoStartUpdateIds = new List<int>(),
                LastUpdatedDate = uiData.LastUpdatedDate
            };
        }

        /// <summary>
        /// Copies an Update field by field, renaming several: ExtendedDetails becomes
        /// LongDescription, Size becomes FileSize, IsBlocked becomes IsBlockedByDependency,
        /// IsDownloaded becomes PreviouslyDownloaded and PackageUrl becomes DcRecordUrl.
        /// IsIgccUpdate is the flag Graphics.IsIgccUpdateAvailable searches for.
        /// </summary>
        private static AvailableUpdate GetAvailableUpdate(Update update)
        {
            return new AvailableUpdate
            {
                Id = update.Id,
                GroupId = update.GroupId,
                Name = update.Name,
                Description = update.Description,
                LongDescription = update.ExtendedDetails,
                Version = update.Version,
                ReleaseDate = update.ReleaseDate,
                FileSize = update.Size,
                IsBlockedByDependency = update.IsBlocked,
                PreviouslyDownloaded = update.IsDownloaded,
                IsHidden = update.IsHidden,
                HiddenUntil = update.HiddenUntil,
                IsBeta = update.IsBeta,
                IsIgccUpdate = update.IsIgccUpdate,
                ShowLaunchMessage = update.ShowLaunchMessage,
                LaunchMessage = update.LaunchMessage,
                ShowMessagePreExpand = update.ShowMessagePreExpand,
                PreExpandMessageTitle = update.PreExpandMessageTitle,
                PreExpandMessageContent = update.PreExpandMessageContent,
                InstallOptInLabel = update.InstallOptInLabel,
                DownloadUrl = update.DownloadUrl,
                DcRecordUrl = update.PackageUrl
            };
        }

        /// <summary>
        /// The device components by category, in the order they come.
        /// </summary>
        private static DevicesAndDrivers GetDevicesAndDrivers(ReadOnlyCollection<DeviceComponent> deviceComponents)
        {
            var devicesAndDrivers = new DevicesAndDrivers { Categories = new Dictionary<string, Category>() };
            // A null collection yields an empty category dictionary, matching the startup-error
            // skeleton.
            foreach (DeviceComponent deviceComponent in deviceComponents ?? new ReadOnlyCollection<DeviceComponent>(new List<DeviceComponent>()))
            {
                // A component with no category is filed under the empty-string key, and devices
                // keep their input order within a category: Graphics A, Network B, Graphics C give
                // Graphics [A, C] and Network [B].
                string categoryName = deviceComponent.Category ?? string.Empty;
                if (!devicesAndDrivers.Categories.TryGetValue(categoryName, out Category category))
                {
                    category = new Category { Name = categoryName, Devices = new List<DeviceDetails>() };
                    devicesAndDrivers.Categories.Add(categoryName, category);
                }

                category.Devices.Add(GetDeviceDetails(deviceComponent));
            }

            return devicesAndDrivers;
        }

        private static DeviceDetails GetDeviceDetails(DeviceComponent deviceComponent)
        {
            DeviceDetails deviceDetails = SetComponentDetails(new DeviceDetails(), deviceComponent);
            deviceDetails.IsIntelDevice = deviceComponent.IsIntelDevice;
            // Takes the first attribute whose resource key is DriverVersion; the version is null
            // when there is none.
            deviceDetails.CurrentDriverVersion = deviceComponent.Attributes.FirstOrDefault(a => a.ResourceKey == ResourceKeys.DriverVersion)?.Value;
            // Recurses so each child device becomes a DeviceDetails with its own children, to any
            // depth.
            deviceDetails.Children = deviceComponent.Children.Select(GetDeviceDetails).ToList();
            return deviceDetails;
        }

        /// <summary>
        /// Fills in what every component shows. A component without a matched update has no
        /// update ids.
        /// </summary>
        private static T SetComponentDetails<T>(T details, SystemComponent component) where T : ComponentDetails
        {
            details.Name = component.Name;
            // An UpdateId of 0 means no matched update and gives an empty list; 42 gives [42].
            // Graphics.IsGraphicsDriverUpdateAvailable gathers these lists from the Graphics
            // category's top-level devices and matches them against AvailableUpdates ids.
            details.UpdateIds = component.UpdateId == 0 ? new List<int>() : new List<int> { component.UpdateId };
            details.UpdateStatus = component.UpdateStatus;
            // UpToDate is derived and is true only for UpdateStatus.UpToDate, so any other status
            // reads as not up to date.
            details.UpToDate = component.UpdateStatus == UpdateStatus.UpToDate;
            details.Attributes = component.Attributes.Select(a => new AttributeDetails { Category = a.Category, Name = a.Name, Value = a.Value, ResourceKey = a.ResourceKey }).ToList();
            // Returns the same object it was given, typed as T, so callers can pass new
            // IntelSoftware() or new DeviceDetails() and keep the subtype.
            return details;
        }
    }
}
