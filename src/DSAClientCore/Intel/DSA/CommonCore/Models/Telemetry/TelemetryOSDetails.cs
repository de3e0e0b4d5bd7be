/*
 * Collects operating-system identity for telemetry. Construction reads product name, version,
 * build and release id from the Windows NT CurrentVersion registry key, plus an id value from the
 * application's own key, through a new BaseRegistryController. Each of the four OS strings is
 * passed through RemoveNewLines and Truncate when set, and any read that throws leaves its
 * property null. The nullable XmlElement attributes make null values appear as nil elements when
 * serialized.
 */
using Intel.DSA.CommonCore.Controllers;
using Microsoft.Win32;
using System;
using System.Xml.Serialization;

using Extensions = Intel.DSA.CommonCore.Helpers.Extensions;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Controllers.Computer;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    public class TelemetryOSDetails
    {
        /// <summary>
        /// Description is capped at this length. Version, Build and Release use one fifth of it,
        /// which is 10.
        /// </summary>
        private const int MAX_OS_VALUE_LENGTH = 50;

        private string _description;
        private string _version;
        private string _build;
        private string _release;

        [XmlElement(IsNullable = true)]
        public string Description
        {
            get => _description;
            // A null value is stored as null without the newline removal and truncation.
            set { _description = value != null ? Extensions.RemoveNewLines(value).Truncate(MAX_OS_VALUE_LENGTH) : null; }
        }
        [XmlElement(IsNullable = true)]
        public string Version
        {
            get => _version;
            set { _version = value != null ? Extensions.RemoveNewLines(value).Truncate(MAX_OS_VALUE_LENGTH / 5) : null; }
        }
        [XmlElement(IsNullable = true)]
        public string Build
        {
            get => _build;
            set { _build = value != null ? Extensions.RemoveNewLines(value).Truncate(MAX_OS_VALUE_LENGTH / 5) : null; }
        }
        [XmlElement(IsNullable = true)]
        public string Release
        {
            get => _release;
            set { _release = value != null ? Extensions.RemoveNewLines(value).Truncate(MAX_OS_VALUE_LENGTH / 5) : null; }
        }
        [XmlElement(IsNullable = true)]
        public string EpmId { get; set; }
        public TelemetryOSDetails()
        {
            // The constructor does registry I/O, so every new instance reads the registry,
            // including one XmlSerializer creates before it fills in deserialized values.
            IBaseRegistry registry = new BaseRegistryController();
            Description = GetOSValueFromRegistry(registry, "ProductName");
            Version = GetOSValueFromRegistry(registry, "CurrentVersion");
            Build = GetOSValueFromRegistry(registry, "CurrentBuild");
            Release = GetOSValueFromRegistry(registry, "ReleaseId");
            EpmId = GetOsIdValueFromRegistry(registry);
        }

        private string GetOSValueFromRegistry(IBaseRegistry registry, string valueName)
        {
            string value;
            try
            {
                value = registry.GetStringValue(RegistryHive.LocalMachine,
                    @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", valueName);
            }
            catch
            {
                value = null;
            }

            return value;
        }

        private string GetOsIdValueFromRegistry(IBaseRegistry registry)
        {
            string value;
            try
            {
                value = registry.GetStringValue(RegistryHive.LocalMachine,
                    @"Software\Intel\Driver and Support Assistant", Helpers.Common.IDSA_OS_ID_REGISTRY_NAME);
            }
            catch
            {
                value = null;
            }

            return value;
        }
    }
}
