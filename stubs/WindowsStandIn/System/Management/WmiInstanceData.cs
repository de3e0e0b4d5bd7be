// Stand-in (README, "Stand-ins"): a WMI instance of the machine description, for the
// System.Management stand-in.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace System.Management
{
    /// <summary>
    /// An instance as the machine description's "Wmi" section gives it: an object of property
    /// names and values (strings, numbers, bools, arrays of them, null).
    /// </summary>
    internal sealed class WmiInstanceData
    {
        /// <summary>
        /// The key properties of the classes the descriptions hold (the WMI schema's), in the
        /// order WMI writes them in a relative path. A class not listed has no keys: its
        /// instances have no relative path.
        /// </summary>
        private static readonly Dictionary<string, string[]> _keyProperties = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["Win32_BaseBoard"] = new[] { "Tag" },
            ["Win32_BIOS"] = new[] { "Name", "SoftwareElementID", "SoftwareElementState", "TargetOperatingSystem", "Version" },
            ["Win32_ComputerSystem"] = new[] { "Name" },
            ["Win32_DiskDrive"] = new[] { "DeviceID" },
            ["Win32_DiskDriveToDiskPartition"] = new[] { "Antecedent", "Dependent" },
            ["Win32_DiskPartition"] = new[] { "DeviceID" },
            ["Win32_LogicalDisk"] = new[] { "DeviceID" },
            ["Win32_LogicalDiskToPartition"] = new[] { "Antecedent", "Dependent" },
            ["Win32_NetworkAdapter"] = new[] { "DeviceID" },
            ["Win32_OperatingSystem"] = new[] { "Name" },
            ["Win32_PhysicalMemory"] = new[] { "Tag" },
            ["Win32_PnPEntity"] = new[] { "DeviceID" },
            ["Win32_Process"] = new[] { "Handle" },
            ["Win32_Processor"] = new[] { "DeviceID" },
            ["Win32_Service"] = new[] { "Name" },
            ["Win32_SoundDevice"] = new[] { "DeviceID" },
            ["Win32_USBController"] = new[] { "DeviceID" },
            ["Win32_VideoController"] = new[] { "DeviceID" }
        };

        private readonly JsonElement _properties;

        internal WmiInstanceData(string className, JsonElement properties)
        {
            ClassName = className;
            _properties = properties;
        }

        internal string ClassName { get; }

        /// <summary>
        /// The instance's relative path; null when its class has no keys or the description
        /// leaves a key out.
        /// </summary>
        internal string RelativePath
        {
            get
            {
                if (!_keyProperties.TryGetValue(ClassName, out string[] keys))
                {
                    return null;
                }
                var values = keys.Select(key => new KeyValuePair<string, object>(key, GetValue(key))).ToList();
                return values.Any(value => value.Value == null) ? null : ObjectPath.Format(ClassName, values);
            }
        }

        /// <summary>
        /// The value of a property, null when the description leaves it out.
        /// </summary>
        internal object GetValue(string propertyName)
        {
            foreach (JsonProperty property in _properties.EnumerateObject())
            {
                if (string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                {
                    return ToValue(property.Value);
                }
            }
            return null;
        }

        /// <summary>
        /// The properties: all that the description gives, or the <paramref name="selected"/>
        /// ones in that order.
        /// </summary>
        internal List<PropertyData> GetProperties(string[] selected)
        {
            return selected == null
                ? _properties.EnumerateObject().Select(property => new PropertyData(property.Name, ToValue(property.Value))).ToList()
                : selected.Select(name => new PropertyData(name, GetValue(name))).ToList();
        }

        private static object ToValue(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.Number:
                    return value.TryGetInt64(out long integer) ? integer : value.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return value.GetBoolean();
                case JsonValueKind.Array:
                    object[] items = value.EnumerateArray().Select(ToValue).ToArray();
                    return items.All(item => item is string) ? items.Cast<string>().ToArray() : items;
                default:
                    return null;
            }
        }
    }
}
