using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.Controllers.Execution.RulesEngines
{
    /// <summary>
    /// Runs the scan's rule events through rule sets in their Order. An event that changes its
    /// arguments in place runs through every rule set and reports whether any handled it; an event
    /// that answers through out parameters is answered by the first rule set that handles it, and
    /// when none does it returns false with the outs at their defaults.
    /// </summary>
    public abstract class BaseRulesEngine : IRuleEvents
    {
        private readonly List<IRuleSet> _ruleSets = new List<IRuleSet>();

        /// <summary>
        /// A rule event that answers through an out parameter.
        /// </summary>
        private delegate bool RuleAnswer<T>(IRuleSet ruleSet, out T answer);

        /// <summary>
        /// The configuration files every rule set reads; rule sets share this one dictionary.
        /// </summary>
        protected Dictionary<string, byte[]> ConfigurationFiles { get; }

        protected BaseRulesEngine(Dictionary<string, byte[]> configurationFiles)
        {
            ConfigurationFiles = configurationFiles;
        }

        /// <summary>
        /// Adds a rule set, keeping the list in Order.
        /// </summary>
        protected void AddRuleSet(IRuleSet ruleSet)
        {
            _ruleSets.Add(ruleSet);
            _ruleSets.Sort((a, b) => a.Order.CompareTo(b.Order));
        }

        /// <summary>
        /// Adds a configuration file for the rule sets, or replaces the one of that name.
        /// </summary>
        public void AddConfigurationFile(string name, byte[] contents)
        {
            ConfigurationFiles[name] = contents;
        }

        public void Initialize()
        {
            foreach (IRuleSet ruleSet in _ruleSets)
            {
                ruleSet.Initialize();
            }
        }

        public bool AfterDeviceScan(List<MutableDevice> devices)
        {
            return RunAll(r => r.AfterDeviceScan(devices));
        }

        public bool AfterFindMatchingDriverConfiguration(Device matchedDevice, IReadOnlyCollection<Device> devices, SoftwareConfiguration matchedConfiguration, SoftwareConfigurationComponent matchedComponent, out bool skipDevice)
        {
            return FirstAnswer((IRuleSet r, out bool a) => r.AfterFindMatchingDriverConfiguration(matchedDevice, devices, matchedConfiguration, matchedComponent, out a), out skipDevice);
        }

        public bool AfterGetMostRecentDriver(Device device, out Driver mostRecentDriver)
        {
            return FirstAnswer((IRuleSet r, out Driver a) => r.AfterGetMostRecentDriver(device, out a), out mostRecentDriver);
        }

        public bool NeedToGetOemCustomized(SoftwareConfigurationComponent matchedComponent, out bool getOemCustomized)
        {
            return FirstAnswer((IRuleSet r, out bool a) => r.NeedToGetOemCustomized(matchedComponent, out a), out getOemCustomized);
        }

        public bool DeviceAnyApplicableSoftwareOverride(List<DeviceDriverConfigurationPair> matchedDriverConfigPairs, bool isIntelSystem, bool isGraphicsDch, out bool anyApplicableSoftware)
        {
            return FirstAnswer((IRuleSet r, out bool a) => r.DeviceAnyApplicableSoftwareOverride(matchedDriverConfigPairs, isIntelSystem, isGraphicsDch, out a), out anyApplicableSoftware);
        }

        public bool AfterIsDriverUpdate(DeviceDriverConfigurationPair matchedDriverConfigPair, bool isIntelSystem, bool isGraphicsDch, out bool isUpdate)
        {
            return FirstAnswer((IRuleSet r, out bool a) => r.AfterIsDriverUpdate(matchedDriverConfigPair, isIntelSystem, isGraphicsDch, out a), out isUpdate);
        }

        public bool AfterGetDriverUpdates(List<MutableUpdate> updates, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs)
        {
            return RunAll(r => r.AfterGetDriverUpdates(updates, matchedDriverConfigPairs));
        }

        public bool AfterGetDeviceComponents(List<MutableDeviceComponent> deviceComponents)
        {
            return RunAll(r => r.AfterGetDeviceComponents(deviceComponents));
        }

        public bool CustomUpdateDetermination(UserLanguage userLanguage,
            SystemInventory systemInventory,
            ReadOnlyCollection<Device> devices,
            ReadOnlyCollection<Device> storageDevices,
            ReadOnlyCollection<SoftwareConfiguration> customConfigurations,
            string operatingSystemId,
            out List<Application> customDetectionApplicationsForTelemetrySnapshot,
            out List<UpdateInstall> customDetectionUpdates,
            out List<SystemComponent> customDetectionProgramComponents,
            out bool anyApplicableSoftwareFromCustomDetection,
            out Dictionary<string, string> logFiles)
        {
            foreach (IRuleSet ruleSet in _ruleSets)
            {
                if (ruleSet.CustomUpdateDetermination(userLanguage, systemInventory, devices, storageDevices, customConfigurations, operatingSystemId,
                    out customDetectionApplicationsForTelemetrySnapshot, out customDetectionUpdates, out customDetectionProgramComponents,
                    out anyApplicableSoftwareFromCustomDetection, out logFiles))
                {
                    return true;
                }
            }

            customDetectionApplicationsForTelemetrySnapshot = null;
            customDetectionUpdates = null;
            customDetectionProgramComponents = null;
            anyApplicableSoftwareFromCustomDetection = false;
            logFiles = null;
            return false;
        }

        public bool GetMessages(string manufacturerName, string manufacturerUri, out List<Message> messages)
        {
            return FirstAnswer((IRuleSet r, out List<Message> a) => r.GetMessages(manufacturerName, manufacturerUri, out a), out messages);
        }

        public bool GetNotifications(List<Message> messages, out List<Notification> notifications)
        {
            return FirstAnswer((IRuleSet r, out List<Notification> a) => r.GetNotifications(messages, out a), out notifications);
        }

        public bool AfterUpdateCreation(MutableUpdate update, DeviceDriverConfigurationPair matchedDriverConfigPair, bool isIntelSystem, bool isGraphicsDch, OemSupportContactInfo oemSupportContactInfo)
        {
            return RunAll(r => r.AfterUpdateCreation(update, matchedDriverConfigPair, isIntelSystem, isGraphicsDch, oemSupportContactInfo));
        }

        public bool AfterDeviceComponentCreation(MutableDeviceComponent deviceComponent, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs, bool isIntelSystem, bool isGraphicsDch, OemSupportContactInfo oemSupportContactInfo)
        {
            return RunAll(r => r.AfterDeviceComponentCreation(deviceComponent, matchedDriverConfigPairs, isIntelSystem, isGraphicsDch, oemSupportContactInfo));
        }

        /// <summary>
        /// Asks the rule sets in turn until one handles the event; its answer is the event's.
        /// </summary>
        private bool FirstAnswer<T>(RuleAnswer<T> ruleEvent, out T answer)
        {
            foreach (IRuleSet ruleSet in _ruleSets)
            {
                if (ruleEvent(ruleSet, out answer))
                {
                    return true;
                }
            }

            answer = default;
            return false;
        }

        /// <summary>
        /// Runs the event through every rule set, even after one has handled it.
        /// </summary>
        private bool RunAll(Func<IRuleSet, bool> ruleEvent)
        {
            bool handled = false;
            foreach (IRuleSet ruleSet in _ruleSets)
            {
                handled |= ruleEvent(ruleSet);
            }

            return handled;
        }
    }
}
