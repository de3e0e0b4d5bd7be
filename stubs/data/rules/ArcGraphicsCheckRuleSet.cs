// Stand-in for the vendor's rules assembly (README, "The data server stand-in"): one rule set.
using System.Collections.ObjectModel;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;

namespace Rules
{
    /// <summary>
    /// Shows the message of the Arc graphics check: the message that the detection program's
    /// output (the configuration file arc-detect-output.json that the scan adds) names, when it
    /// found an Arc card and asks for a message. Its title and description are the translations
    /// of the message id's name followed by "Title" and "Description" (e.g.
    /// "ArcResizableBarNotEnabledTitle"). Every other decision is left to the scan.
    /// </summary>
    public class ArcGraphicsCheckRuleSet : IRuleSet
    {
        private const string ARC_DETECT_OUTPUT_FILE_NAME = "arc-detect-output.json";

        public string Name => "ArcGraphicsCheck";

        public int Order => 0;

        public ILogging Logging { get; set; }

        public ITelemetry Telemetry { get; set; }

        public ILocalization Localization { get; set; }

        public Dictionary<string, string> Translations { get; set; }

        public Dictionary<string, byte[]> ConfigurationFiles { get; set; }

        public IRegistry Registry { get; set; }

        public bool GetMessages(string manufacturerName, string manufacturerUri, out List<Message> messages)
        {
            messages = new List<Message>();
            if (ConfigurationFiles.TryGetValue(ARC_DETECT_OUTPUT_FILE_NAME, out byte[] arcDetectOutput))
            {
                ArcOutput output = ArcOutput.LoadFromJsonStream(new MemoryStream(arcDetectOutput));
                if (output.ArcPresent && output.ShowMessage)
                {
                    messages.Add(new Message
                    {
                        Id = output.MessageId,
                        Category = MessageCategories.ArcGraphicsCheck,
                        Title = Translate($"{output.MessageId}Title"),
                        Description = Translate($"{output.MessageId}Description"),
                        Type = MessageTypes.Warning,
                        CanBeHidden = true
                    });
                }
            }
            return true;
        }

        private string Translate(string key)
        {
            return Translations.TryGetValue(key, out string text) ? text : key;
        }

        public void Initialize()
        {
        }

        public bool AfterDeviceScan(List<MutableDevice> devices) => false;

        public bool AfterFindMatchingDriverConfiguration(Device matchedDevice, IReadOnlyCollection<Device> devices, SoftwareConfiguration matchedConfiguration, SoftwareConfigurationComponent matchedComponent, out bool skipDevice)
        {
            skipDevice = false;
            return false;
        }

        public bool AfterGetMostRecentDriver(Device device, out Driver mostRecentDriver)
        {
            mostRecentDriver = null;
            return false;
        }

        public bool NeedToGetOemCustomized(SoftwareConfigurationComponent matchedComponent, out bool getOemCustomized)
        {
            getOemCustomized = false;
            return false;
        }

        public bool DeviceAnyApplicableSoftwareOverride(List<DeviceDriverConfigurationPair> matchedDriverConfigPairs, bool isIntelSystem, bool isGraphicsDch, out bool anyApplicableSoftware)
        {
            anyApplicableSoftware = false;
            return false;
        }

        public bool AfterIsDriverUpdate(DeviceDriverConfigurationPair matchedDriverConfigPair, bool isIntelSystem, bool isGraphicsDch, out bool isUpdate)
        {
            isUpdate = false;
            return false;
        }

        public bool AfterGetDriverUpdates(List<MutableUpdate> updates, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs) => false;

        public bool AfterGetDeviceComponents(List<MutableDeviceComponent> deviceComponents) => false;

        public bool CustomUpdateDetermination(UserLanguage userLanguage, SystemInventory systemInventory, ReadOnlyCollection<Device> devices, ReadOnlyCollection<Device> storageDevices, ReadOnlyCollection<SoftwareConfiguration> customConfigurations, string operatingSystemId, out List<Application> customDetectionApplicationsForTelemetrySnapshot, out List<UpdateInstall> customDetectionUpdates, out List<SystemComponent> customDetectionProgramComponents, out bool anyApplicableSoftwareFromCustomDetection, out Dictionary<string, string> logFiles)
        {
            customDetectionApplicationsForTelemetrySnapshot = null;
            customDetectionUpdates = null;
            customDetectionProgramComponents = null;
            anyApplicableSoftwareFromCustomDetection = false;
            logFiles = null;
            return false;
        }

        public bool GetNotifications(List<Message> messages, out List<Notification> notifications)
        {
            notifications = null;
            return false;
        }

        public bool AfterUpdateCreation(MutableUpdate update, DeviceDriverConfigurationPair matchedDriverConfigPair, bool isIntelSystem, bool isGraphicsDch, OemSupportContactInfo oemSupportContactInfo) => false;

        public bool AfterDeviceComponentCreation(MutableDeviceComponent deviceComponent, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs, bool isIntelSystem, bool isGraphicsDch, OemSupportContactInfo oemSupportContactInfo) => false;
    }
}
