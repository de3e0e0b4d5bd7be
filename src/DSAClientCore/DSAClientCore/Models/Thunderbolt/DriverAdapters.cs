using System;
using System.Collections.Generic;
using System.Linq;
using DSACoreInterop;

namespace DSAClientCore.Models.Thunderbolt
{
    /// <summary>
    /// The Thunderbolt host controllers of the computer, each reached through a
    /// <see cref="HostControllerProxy"/>. A host controller is a device with the USB4 host
    /// interface class code (PCI class 0C, subclass 03, interface 40), which Thunderbolt 4 and
    /// later controllers carry.
    /// </summary>
    public sealed class DriverAdapters
    {
        private const string USB4_HOST_INTERFACE_CLASS_CODE = "&CC_0C0340";

        private DriverAdapters()
        {
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static DriverAdapters Instance { get; } = new DriverAdapters();

        /// <summary>
        /// One proxy per Thunderbolt host controller present now (the devices are listed anew at
        /// each read).
        /// </summary>
        public IReadOnlyList<HostControllerProxy> Proxies
        {
            get
            {
                List<DSACoreInterop.Device> devices = new DeviceEnumerator().EnumerateDevices(new List<Exception>());
                return devices
                    .Where(device => device.IsPresent && device.HardwareIds.Any(id => id.Contains(USB4_HOST_INTERFACE_CLASS_CODE, StringComparison.OrdinalIgnoreCase)))
                    .Select(device => new HostControllerProxy(device, devices))
                    .ToList();
            }
        }
    }
}
