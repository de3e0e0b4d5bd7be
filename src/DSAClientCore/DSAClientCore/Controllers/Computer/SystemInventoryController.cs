using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Helpers;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;
using Intel.DSA.CommonCore.Translations;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// The system inventory: the system gather tree (<see cref="SystemGatherController"/>, built
    /// by <see cref="SystemGatherController.Initialize(XmlDocument, out List{Exception})"/>) with
    /// its queries run, as the tree of names and values that the scan and the system report read.
    /// </summary>
    public class SystemInventoryController : SystemGatherController
    {
        private const string PNP_DEVICE_ID_RESOURCE_KEY = "PNPDeviceID";
        private const string MANUFACTURER_RESOURCE_KEY = "Manufacturer";
        private const string PNP_ENTITY_CLASS = "Win32_PnPEntity";
        private const string WMI_NAMESPACE = @"root\CIMV2";

        private readonly SystemGatherResourcesController _systemGatherResourcesController;
        private readonly WmiSearchController _wmiSearch;
        private readonly ILogging _logging;

        /// <summary>
        /// The inventory; null until <see cref="PopulateInventory"/> has run, unless it was given.
        /// </summary>
        public SystemInventory SystemInventory { get; private set; }

        /// <summary>
        /// Takes the system gather XML with <see cref="SystemGatherController.Initialize(XmlDocument, out List{Exception})"/>,
        /// then gathers the inventory with <see cref="PopulateInventory"/>.
        /// </summary>
        /// <param name="systemInformation">The computer's BIOS and disk details.</param>
        /// <param name="translations">The system gather translations of the user's language.</param>
        /// <param name="isIntelSystem">Whether the computer is an Intel system (the Intel BIOS version is read only there).</param>
        /// <param name="logging">The log.</param>
        public SystemInventoryController(ISystemInformation systemInformation, Dictionary<string, string> translations, bool isIntelSystem, ILogging logging)
            : this(systemInformation, new SystemGatherResourcesController(translations), isIntelSystem, logging)
        {
        }

        /// <summary>
        /// Works on an inventory already gathered (<see cref="AddMissingProduct"/>).
        /// </summary>
        /// <param name="systemInventory">The inventory.</param>
        /// <param name="translations">The system gather translations of the user's language.</param>
        /// <param name="logging">The log.</param>
        public SystemInventoryController(SystemInventory systemInventory, Dictionary<string, string> translations, ILogging logging)
        {
            SystemInventory = systemInventory;
            _systemGatherResourcesController = new SystemGatherResourcesController(translations);
            _wmiSearch = new WmiSearchController(logging);
            _logging = logging;
        }

        private SystemInventoryController(ISystemInformation systemInformation, SystemGatherResourcesController systemGatherResourcesController, bool isIntelSystem, ILogging logging)
            : base(systemInformation, systemGatherResourcesController, isIntelSystem, logging)
        {
            _systemGatherResourcesController = systemGatherResourcesController;
            _wmiSearch = new WmiSearchController(logging);
            _logging = logging;
        }

        /// <summary>
        /// Runs the queries of the system gather tree and keeps the result as
        /// <see cref="SystemInventory"/>. Template nodes (placeholders) and nodes excluded from
        /// the report are left out, and so is a node whose name is empty unless it is virtual.
        /// </summary>
        /// <exception cref="AggregateException">Nodes whose queries failed; the inventory is then not kept.</exception>
        public void PopulateInventory()
        {
            var exceptions = new List<Exception>();
            var rootNode = new SystemInventoryNode { Category = SystemGather.RootNode.Category.ToString() };
            foreach (SystemGatherNode node in SystemGather.RootNode.Children)
            {
                AddInventoryNode(node, rootNode.Children, exceptions);
            }

            if (exceptions.Count > 0)
            {
                throw new AggregateException(exceptions);
            }

            SystemInventory = new SystemInventory { RootNode = rootNode };
            _logging.TraceInformation($"System inventory populated: {rootNode.Children.Count} categories", GetType());
        }

        /// <summary>
        /// Adds to the inventory, under its category, a device that the scan matched but that
        /// the inventory lacks: its name, manufacturer, device id and driver properties, as WMI
        /// gives them.
        /// </summary>
        /// <param name="deviceId">The device instance id.</param>
        /// <param name="category">The inventory category (a <see cref="SystemReportCategory"/> name).</param>
        /// <returns>The device's node; null when WMI does not know the device.</returns>
        public SystemInventoryNode AddMissingProduct(string deviceId, string category)
        {
            string wqlDeviceId = deviceId.Replace(@"\", @"\\").Replace("'", @"\'");
            WmiInstance device = _wmiSearch.ExecuteWmiQuery(WMI_NAMESPACE, $"SELECT * FROM {PNP_ENTITY_CLASS} WHERE DeviceID = '{wqlDeviceId}'")?.FirstOrDefault();
            if (device == null)
            {
                _logging.TraceWarning($"No {PNP_ENTITY_CLASS} for {deviceId}", GetType());
                return null;
            }

            var deviceNode = new SystemInventoryNode { Category = category, Name = CrossSolutionCommon.FixSymbols(GetPropertyText(device, "Name")) };
            AddPropertyNode(deviceNode, MANUFACTURER_RESOURCE_KEY, GetPropertyText(device, "Manufacturer"));
            AddPropertyNode(deviceNode, PNP_DEVICE_ID_RESOURCE_KEY, deviceId);
            AddPropertyNode(deviceNode, ResourceKeys.DriverProviderName, _wmiSearch.GetDriverProperty(deviceId, WmiDriverProperty.DriverProviderName));
            AddPropertyNode(deviceNode, ResourceKeys.DriverName, _wmiSearch.GetDriverProperty(deviceId, WmiDriverProperty.InfName));
            AddPropertyNode(deviceNode, ResourceKeys.DriverVersion, _wmiSearch.GetDriverProperty(deviceId, WmiDriverProperty.DriverVersion));
            string driverDate = _wmiSearch.GetDriverProperty(deviceId, WmiDriverProperty.DriverDate);
            AddPropertyNode(deviceNode, ResourceKeys.DriverDate, driverDate == null ? null : SystemGatherHelper.FormatWmiDatePropertyValue(driverDate, _logging));

            SystemInventoryNode categoryNode = SystemInventory.RootNode.Children.Find(node => node.Category == category);
            if (categoryNode == null)
            {
                categoryNode = new SystemInventoryNode { Category = category, Name = Translate(category), ResourceKey = category, NameOnly = true };
                SystemInventory.RootNode.Children.Add(categoryNode);
            }
            categoryNode.Children.Add(deviceNode);

            return deviceNode;
        }

        /// <summary>
        /// The computer's manufacturer as the inventory holds it; empty when it holds none.
        /// </summary>
        public static string GetSystemManufacturer(SystemInventory systemInventory)
        {
            return GetComputerProperty(systemInventory, ResourceKeys.ComputerSystemManufacturer);
        }

        /// <summary>
        /// The motherboard's manufacturer as the inventory holds it; empty when it holds none.
        /// </summary>
        public static string GetMotherboardManufacturer(SystemInventory systemInventory)
        {
            return GetComputerProperty(systemInventory, ResourceKeys.ComputerBaseBoardManufacturer);
        }

        private static string GetComputerProperty(SystemInventory systemInventory, string resourceKey)
        {
            SystemInventoryNode computerNode = systemInventory.RootNode?.Children
                .Find(node => node.Category == nameof(SystemReportCategory.Computer))?.Children.FirstOrDefault();
            return computerNode?.Children.Find(node => node.ResourceKey == resourceKey)?.Value ?? string.Empty;
        }

        private void AddInventoryNode(SystemGatherNode node, List<SystemInventoryNode> inventoryNodes, List<Exception> exceptions)
        {
            // A placeholder only stands for the nodes its expansion added beside it.
            if (node.Placeholder || node.ExcludeFromReport)
            {
                return;
            }

            try
            {
                string name = ExecuteQuery(node, node.NameQuery);
                if (string.IsNullOrWhiteSpace(name) && !node.Virtual)
                {
                    return;
                }

                var inventoryNode = new SystemInventoryNode
                {
                    Category = node.Category.ToString(),
                    Name = name,
                    Value = node.NameOnly ? null : ExecuteQuery(node, node.ValueQuery),
                    ResourceKey = node.NameQuery.ResourceKey,
                    NameOnly = node.NameOnly
                };
                inventoryNodes.Add(inventoryNode);

                foreach (SystemGatherNode childNode in node.Children)
                {
                    AddInventoryNode(childNode, inventoryNode.Children, exceptions);
                }
            }
            catch (Exception ex)
            {
                _logging.TraceError($"Failed to gather the {node.Category} node {node.NameQuery.ResourceKey ?? node.WmiInstance}", ex, GetType());
                exceptions.Add(ex);
            }
        }

        private void AddPropertyNode(SystemInventoryNode deviceNode, string resourceKey, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                deviceNode.Children.Add(new SystemInventoryNode { Category = deviceNode.Category, Name = Translate(resourceKey), Value = value, ResourceKey = resourceKey });
            }
        }

        private static string GetPropertyText(WmiInstance instance, string propertyName)
        {
            return instance.Properties.TryGetValue(propertyName, out WmiProperty property) ? property.Value?.ToString() : null;
        }

        private string Translate(string resourceKey)
        {
            try
            {
                return _systemGatherResourcesController.GetTranslationValue(resourceKey);
            }
            catch (Exception e)
            {
                _logging.TraceWarning(e.Message, GetType());
                return resourceKey;
            }
        }
    }
}
