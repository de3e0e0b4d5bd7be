using System;
using System.Collections.Generic;
using System.Linq;
using DSACoreInterop;

namespace DSAClientCore.Models.Thunderbolt
{
    /// <summary>
    /// Reaches one Thunderbolt host controller and the devices connected to it.
    /// </summary>
    public class HostControllerProxy
    {
        private readonly DSACoreInterop.Device _controller;
        private readonly List<DSACoreInterop.Device> _allDevices;

        /// <summary>
        /// A proxy of <paramref name="controller"/>; <paramref name="allDevices"/> are the
        /// computer's devices, among which its connected devices are found.
        /// </summary>
        public HostControllerProxy(DSACoreInterop.Device controller, List<DSACoreInterop.Device> allDevices)
        {
            _controller = controller;
            _allDevices = allDevices;
        }

        /// <summary>
        /// The controller's device instance id.
        /// </summary>
        public string DeviceId => _controller.DeviceId;

        /// <summary>
        /// The controller's device name.
        /// </summary>
        public string Name => _controller.Name;

        /// <summary>
        /// What the controller's driver reports: its installed driver's version.
        /// </summary>
        public HostControllerDriverInfo GetHostControllerInfo()
        {
            DeviceDriver installedDriver = _controller.EnumerateDrivers(new List<Exception>())
                .FirstOrDefault(driver => driver.IsInstalled && driver.Version != null);
            return new HostControllerDriverInfo(installedDriver?.Version);
        }

        /// <summary>
        /// The devices connected to the controller (its child devices that are present).
        /// </summary>
        public List<DeviceInfo> GetDevices()
        {
            return _controller.Children
                .Select(childId => _allDevices.FirstOrDefault(device => string.Equals(device.DeviceId, childId, StringComparison.OrdinalIgnoreCase)))
                .Where(device => device != null && device.IsPresent)
                .Select(device => new DeviceInfo(device.DeviceId, device.Name, device.Manufacturer))
                .ToList();
        }
    }
}
