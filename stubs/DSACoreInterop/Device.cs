// Stand-in for DSACoreInterop.Device (README, "Stand-ins"): one entry of the machine
// description's "Devices".
using System.Text.Json;

namespace DSACoreInterop
{
    /// <summary>
    /// A device of the machine, with its ids and the drivers that match it.
    /// </summary>
    public class Device
    {
        private readonly JsonElement _description;

        internal Device(JsonElement description)
        {
            _description = description.Clone();
            DeviceId = description.GetProperty("DeviceId").GetString();
            ClassGuidString = Machine.OptionalString(description, "ClassGuid");
            HardwareIds = description.GetProperty("HardwareIds").EnumerateArray().Select(o => o.GetString()).ToList();
            IsPresent = description.GetProperty("IsPresent").GetBoolean();
            Name = Machine.OptionalString(description, "Name");
            Description = Machine.OptionalString(description, "Description");
            Manufacturer = Machine.OptionalString(description, "Manufacturer");
            CompatibleIds = OptionalStrings(description, "CompatibleIds");
            Type = description.TryGetProperty("Type", out var type) ? type.GetUInt32() : 0;
            Parent = Machine.OptionalString(description, "Parent");
            Children = OptionalStrings(description, "Children");
            IsRemovable = description.TryGetProperty("IsRemovable", out var removable) && removable.GetBoolean();
        }

        /// <summary>
        /// The device instance id, e.g. "PCI\VEN_8086&amp;DEV_56A0&amp;SUBSYS_10208086&amp;REV_08\6&amp;1A2B3C4D&amp;0&amp;00080008".
        /// </summary>
        public string DeviceId { get; }

        /// <summary>
        /// The device setup class GUID in braces, or null when the device has none.
        /// </summary>
        public string ClassGuidString { get; }

        /// <summary>
        /// The hardware ids, most specific first.
        /// </summary>
        public IEnumerable<string> HardwareIds { get; }

        /// <summary>
        /// Whether the device is attached now (false for a device only remembered by the system).
        /// </summary>
        public bool IsPresent { get; }

        /// <summary>
        /// The device's display name, null when unknown.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The device description of its driver's INF, null when unknown.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The device's manufacturer, null when unknown.
        /// </summary>
        public string Manufacturer { get; }

        /// <summary>
        /// The compatible ids, e.g. "USB\COMPOSITE" for a composite USB device.
        /// </summary>
        public IEnumerable<string> CompatibleIds { get; }

        /// <summary>
        /// The device type number (0 when the description gives none).
        /// </summary>
        public uint Type { get; }

        /// <summary>
        /// The device instance id of the parent device, null for none.
        /// </summary>
        public string Parent { get; }

        /// <summary>
        /// The device instance ids of the child devices.
        /// </summary>
        public IEnumerable<string> Children { get; }

        /// <summary>
        /// Whether the device can be removed (e.g. a USB device).
        /// </summary>
        public bool IsRemovable { get; }

        /// <summary>
        /// The failures met while reading the device's properties (none here: the description is
        /// read whole).
        /// </summary>
        public List<Exception> Exceptions { get; } = new List<Exception>();

        /// <summary>
        /// Returns the device's drivers; a driver entry that can't be read is added to
        /// <paramref name="exceptions"/> and left out.
        /// </summary>
        public List<DeviceDriver> EnumerateDrivers(List<Exception> exceptions)
        {
            var drivers = new List<DeviceDriver>();
            if (!_description.TryGetProperty("Drivers", out var section) || section.ValueKind == JsonValueKind.Null)
            {
                return drivers;
            }
            foreach (var description in section.EnumerateArray())
            {
                try
                {
                    drivers.Add(new DeviceDriver(description));
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                }
            }
            return drivers;
        }

        private static List<string> OptionalStrings(JsonElement element, string name)
        {
            return element.TryGetProperty(name, out var values) && values.ValueKind == JsonValueKind.Array
                ? values.EnumerateArray().Select(o => o.GetString()).ToList()
                : new List<string>();
        }
    }
}
