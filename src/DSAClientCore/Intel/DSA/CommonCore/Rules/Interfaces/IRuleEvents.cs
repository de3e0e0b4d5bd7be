using System.Collections.Generic;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using System.Collections.ObjectModel;

namespace Intel.DSA.CommonCore.Rules.Interfaces
{
    public interface IRuleEvents
    {
        /// <summary>
        /// Event that's fired before the scan begins.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Event that's fired immediately after scanning for HW/SW for Intel and 3P devices.
        /// </summary>
        bool AfterDeviceScan(List<MutableDevice> devices);

        /// <summary>
        /// This method is fired after DSA Core's matching algorithm finds a match.
        /// </summary>
        bool AfterFindMatchingDriverConfiguration(Device matchedDevice, IReadOnlyCollection<Device> devices, SoftwareConfiguration matchedConfiguration, SoftwareConfigurationComponent matchedComponent, out bool skipDevice);

        /// <summary>
        /// Lets a rule set supply the most recent driver for a device; the return value says
        /// whether the out value was set.
        /// </summary>
        bool AfterGetMostRecentDriver(
            Device device,
            out Driver mostRecentDriver);

        /// <summary>
        /// Decides whether OEM customized software is wanted for a matched component, reported
        /// through the out flag.
        /// </summary>
        bool NeedToGetOemCustomized(
            SoftwareConfigurationComponent matchedComponent,
            out bool getOemCustomized);

        /// <summary>
        /// Overrides whether any applicable software exists; the out flag carries the answer when
        /// the method returns true.
        /// </summary>
        bool DeviceAnyApplicableSoftwareOverride(
            List<DeviceDriverConfigurationPair> matchedDriverConfigPairs,
            bool isIntelSystem,
            bool isGraphicsDch,
            out bool anyApplicableSoftware);

        /// <summary>
        /// Returns whether this is an update.
        /// </summary>
        bool AfterIsDriverUpdate(
            DeviceDriverConfigurationPair matchedDriverConfigPair,
            bool isIntelSystem,
            bool isGraphicsDch,
            out bool isUpdate);

        /// <summary>
        /// This method is fired after GetDriverUpdates is fired and allows modifications to be made prior to deduplication (which resides in DriverUpdateRuleSet).
        /// </summary>
        bool AfterGetDriverUpdates(
            List<MutableUpdate> updates,
            List<DeviceDriverConfigurationPair> matchedDriverConfigPairs);

        /// <summary>
        /// Event fired once GetDeviceComponents executes allowing device component expansion to occur and allows DeviceComponentGroups to be built.
        /// </summary>
        bool AfterGetDeviceComponents(List<MutableDeviceComponent> deviceComponents);

        /// <summary>
        /// Runs a rule set's own update detection and hands back its applications, updates, program
        /// components, applicability flag and log files through out parameters.
        /// </summary>
        bool CustomUpdateDetermination(UserLanguage userLanguage,
            SystemInventory systemInventory,
            ReadOnlyCollection<Device> devices,
            ReadOnlyCollection<Device> storageDevices,
            ReadOnlyCollection<SoftwareConfiguration> customConfigurations,
            string operatingSystemId,
            out List<Application> customDetectionApplicationsForTelemetrySnapshot,
            out List<UpdateInstall> customDetectionUpdates,
            out List<SystemComponent> customDetectionProgramComponents,
            out bool anyApplicableSoftwareFromCustomDetection,
            out Dictionary<string, string> logFiles);

        /// <summary>
        /// Gets global messages which are typically leveraged to demonstrate things like a scan has already begun.
        /// </summary>
        bool GetMessages(string manufacturerName, string manufacturerUri, out List<Message> messages);

        /// <summary>
        /// Builds notifications from messages already gathered, such as those returned by
        /// GetMessages.
        /// </summary>
        bool GetNotifications(List<Message> messages, out List<Notification> notifications);

        /// <summary>
        /// Allows a created update to be changed in place before it is used further.
        /// </summary>
        bool AfterUpdateCreation(
            MutableUpdate update,
            DeviceDriverConfigurationPair matchedDriverConfigPair,
            bool isIntelSystem,
            bool isGraphicsDch,
            OemSupportContactInfo oemSupportContactInfo);

        /// <summary>
        /// Allows a created device component to be changed in place, with all matched pairs
        /// available for context.
        /// </summary>
        bool AfterDeviceComponentCreation(
            MutableDeviceComponent deviceComponent,
            List<DeviceDriverConfigurationPair> matchedDriverConfigPairs,
            bool isIntelSystem,
            bool isGraphicsDch,
            OemSupportContactInfo oemSupportContactInfo);
    }
}
