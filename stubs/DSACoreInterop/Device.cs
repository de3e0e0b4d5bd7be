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
    }
}
