/*
 * Decides which configured Intel chipset series, if any, is present by checking each series'
 * device ids against one shared device enumeration. IsSupportedChipset takes the first series in
 * config order that has a match. Is12thGenChipset checks only the series named "600".
 */
using System.Collections.Generic;
using System.Linq;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAArcDetect64.Models
{
    public class Chipset
    {
        const string CHIPSET_12TH_GEN = "600";
        protected AvailableDevices AvailableDevices { get; set; }
        protected Config Config { get; set; }

        public Chipset(Config config, AvailableDevices availableDevices)
        {
            this.AvailableDevices = availableDevices;
            this.Config = config;
        }

        /// <summary>
        /// Returns an indication whether at least one supported Intel Chipset can be found or not.
        /// </summary>
        /// <param name="matchedChipsetDevices"></param>
        /// <param name="chipsetSeries"></param>
        /// <param name="isDesktop"></param>
        /// <returns></returns>
        public bool IsSupportedChipset(out List<ChipsetDeviceConfig> matchedChipsetDevices, out string chipsetSeries, out bool isDesktop)
        {
            matchedChipsetDevices = null;
            chipsetSeries = null;
            isDesktop = false;

            foreach (var chipset in this.Config.IntelChipsets)
            {
                // Each call overwrites matchedChipsetDevices, so after a miss it holds an empty
                // list. If series A misses and series B matches, chipsetSeries is "B" and the list
                // holds B's matches.
                if (AvailableDevices.IsAnyDevicePresent(chipset.Devices, out matchedChipsetDevices, out _))
                {
                    chipsetSeries = chipset.Name;
                    // isDesktop is true when any matched device config has Desktop set.
                    isDesktop = matchedChipsetDevices.Where(o => o.Desktop).ToList().Count > 0;
                    break;
                }
            }
            // With an empty IntelChipsets list the out list stays null, and the null-conditional
            // comparison yields false.
            return matchedChipsetDevices?.Count > 0;
        }

        public bool Is12thGenChipset(out List<ChipsetDeviceConfig> matchedChipsetDevices)
        {
            matchedChipsetDevices = null;
            var supported = this.Config.IntelChipsets.SingleOrDefault(o => o.Name == CHIPSET_12TH_GEN);
            this.AvailableDevices.IsAnyDevicePresent(supported.Devices, out matchedChipsetDevices, out _);
            return matchedChipsetDevices?.Count > 0;
        }
    }
}
