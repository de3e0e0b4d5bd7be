using System.Collections.Generic;
using DSAClientCore.Controllers.Configuration;

namespace DSAClientCore.Models.Thunderbolt
{
    /// <summary>
    /// A Thunderbolt host controller as the system report shows it. The system gather reads its
    /// properties by name (a Thunderbolt controller query's ThunderboltControllerProperty); a
    /// property X is shown only unless a bool property XValid is false.
    /// </summary>
    public class HostControllerInfo
    {
        private const string HOST_CONTROLLER_RESOURCE_KEY = "ThunderboltHostController";

        /// <summary>
        /// Reads the controller behind <paramref name="proxy"/>.
        /// </summary>
        /// <param name="proxy">The controller.</param>
        /// <param name="hostControllerIndex">The controller's number, from 1.</param>
        /// <param name="driverVersion">Its driver's version, packed as Windows keeps it.</param>
        /// <param name="systemGatherResourcesController">The report's translations.</param>
        public HostControllerInfo(HostControllerProxy proxy, int hostControllerIndex, ulong driverVersion, SystemGatherResourcesController systemGatherResourcesController)
        {
            string label;
            try
            {
                label = systemGatherResourcesController.GetTranslationValue(HOST_CONTROLLER_RESOURCE_KEY);
            }
            catch (KeyNotFoundException)
            {
                label = HOST_CONTROLLER_RESOURCE_KEY;
            }

            Name = $"{label} {hostControllerIndex}";
            DeviceName = proxy.Name;
            DeviceId = proxy.DeviceId;
            DriverVersion = $"{driverVersion >> 48}.{(driverVersion >> 32) & 0xFFFF}.{(driverVersion >> 16) & 0xFFFF}.{driverVersion & 0xFFFF}";
            DriverVersionValid = driverVersion != 0;
            DeviceInfoList = proxy.GetDevices();
        }

        /// <summary>
        /// The controller's label in the report, e.g. "Thunderbolt controller 1".
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The controller's device name.
        /// </summary>
        public string DeviceName { get; }

        /// <summary>
        /// The controller's device instance id.
        /// </summary>
        public string DeviceId { get; }

        /// <summary>
        /// The driver's version, e.g. "1.41.1193.0".
        /// </summary>
        public string DriverVersion { get; }

        /// <summary>
        /// False when the driver reported no version (0).
        /// </summary>
        public bool DriverVersionValid { get; }

        /// <summary>
        /// The devices connected to the controller.
        /// </summary>
        public IList<DeviceInfo> DeviceInfoList { get; }
    }
}
