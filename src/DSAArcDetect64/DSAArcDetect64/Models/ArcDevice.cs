using System.Collections.Generic;

namespace DSAArcDetect64.Models
{
    /// <summary>
    /// Matches the configured Arc device ids against enumerated hardware ids.
    /// </summary>
    public class ArcDevice
    {
        protected AvailableDevices AvailableDevices { get; set; }

        protected Config Config { get; set; }

        public ArcDevice(Config config, AvailableDevices availableDevices)
        {
            this.AvailableDevices = availableDevices;
            this.Config = config;
        }

        /// <summary>
        /// Returns an indication whether at least one Arc device is found or not. If found the matching known device ids will be returned.
        /// </summary>
        /// <param name="matchedDeviceIds"></param>
        /// <returns></returns>
        public bool IsArcDevicePresent(out List<string> matchedDeviceIds)
        {
            // Uses the string-id overload, which only counts devices reported as present.
            this.AvailableDevices.IsAnyDevicePresent(this.Config.ArcDevices, out matchedDeviceIds, out _);
            return matchedDeviceIds.Count > 0;
        }
    }
}
