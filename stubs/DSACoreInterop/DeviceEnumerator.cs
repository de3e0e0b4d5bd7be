// Stand-in for DSACoreInterop.DeviceEnumerator (README, "Stand-ins"): lists the "Devices" of the
// machine description instead of the Windows device tree.
namespace DSACoreInterop
{
    /// <summary>
    /// Enumerates the devices of the machine.
    /// </summary>
    public class DeviceEnumerator
    {
        /// <summary>
        /// Returns every device of the machine; a description that can't be read throws.
        /// </summary>
        public List<Device> EnumerateDevices()
        {
            var devices = new List<Device>();
            var section = Machine.Section("Devices");
            if (section != null)
            {
                foreach (var description in section.Value.EnumerateArray())
                {
                    devices.Add(new Device(description));
                }
            }
            return devices;
        }

        /// <summary>
        /// Returns the devices that could be read; each failure is added to
        /// <paramref name="exceptions"/> instead of being thrown.
        /// </summary>
        public List<Device> EnumerateDevices(List<Exception> exceptions)
        {
            var devices = new List<Device>();
            try
            {
                var section = Machine.Section("Devices");
                if (section == null)
                {
                    return devices;
                }
                foreach (var description in section.Value.EnumerateArray())
                {
                    try
                    {
                        devices.Add(new Device(description));
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }
            return devices;
        }
    }
}
