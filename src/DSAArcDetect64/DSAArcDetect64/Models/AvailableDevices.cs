/*
 * Enumerates the system's devices once through the native enumerator, then reports which devices
 * carry a hardware id matching a list of known ids. EnumerateDevices must run before either
 * IsAnyDevicePresent overload, since it is the only method that fills Devices. One instance can be
 * shared so that several checks reuse a single enumeration. Both overloads scan devices in
 * parallel and guard their per-call result lists with a single lock.
 */
using System.Collections.Generic;
using System;
using Intel.DSA.CommonCore.Rules.Models;
using System.Threading.Tasks;

namespace DSAArcDetect64.Models
{
    public class AvailableDevices
    {
        protected DSACoreInterop.DeviceEnumerator DeviceEnumerator { get; set; }

        protected List<DSACoreInterop.Device> Devices { get; set; }

        /// <summary>
        /// A single lock object serves both overloads; it guards only the per-call result lists,
        /// not Devices.
        /// </summary>
        private readonly object _lock = new object();

        public AvailableDevices()
        {
            DeviceEnumerator = new DSACoreInterop.DeviceEnumerator();
        }
        public void EnumerateDevices()
        {
            Devices = DeviceEnumerator.EnumerateDevices();
        }

        /// <summary>
        /// Each hardware id of each device is tested against every known DeviceId as a
        /// case-insensitive substring, so a known id "ab12" matches the hardware id "X_AB12_01".
        /// Unlike the string overload, this one does not look at IsPresent.
        /// </summary>
        public bool IsAnyDevicePresent(List<ChipsetDeviceConfig> knownDevices, out List<ChipsetDeviceConfig> matchedChipsetDevices, out List<DSACoreInterop.Device> matchedDevices)
        {
            var _matchedChipsetDevices = new List<ChipsetDeviceConfig>();
            var _matchedDevices = new List<DSACoreInterop.Device>();

            // Results are added in whatever order the threads run, so callers must not rely on
            // list order.
            Parallel.ForEach(Devices, device =>
            {
                foreach (var hardwareId in device.HardwareIds)
                {
                    foreach (var chipsetDevice in knownDevices)
                    {
                        if (hardwareId.IndexOf(chipsetDevice.DeviceId, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            lock (_lock)
                            {
                                // Contains compares configs by reference, so each config object is
                                // added once even when several hardware ids or devices match it.
                                if (!_matchedChipsetDevices.Contains(chipsetDevice))
                                {
                                    _matchedChipsetDevices.Add(chipsetDevice);
                                }
                                if (!_matchedDevices.Contains(device))
                                {
                                    _matchedDevices.Add(device);
                                }
                            }
                        }
                    }
                }
            });

            // Assign results to out parameters after the loop
            matchedChipsetDevices = _matchedChipsetDevices;
            matchedDevices = _matchedDevices;
            return _matchedChipsetDevices.Count > 0;
        }

        /// <summary>
        /// Uses the same substring match as the config overload, but a device counts only when
        /// IsPresent is true; a matching id on an absent device adds nothing.
        /// </summary>
        public bool IsAnyDevicePresent(List<string> knownDevices, out List<string> matchedDeviceIds, out List<DSACoreInterop.Device> matchedDevices)
        {
            var _matchedDeviceIds = new List<string>();
            var _matchedDevices = new List<DSACoreInterop.Device>();


            Parallel.ForEach(Devices, device =>
            {
                foreach (var hardwareId in device.HardwareIds)
                {
                    foreach (var knownDeviceId in knownDevices)
                    {
                        if (hardwareId.IndexOf(knownDeviceId, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            if (device.IsPresent)
                            {
                                lock (_lock)
                                {
                                    if (!_matchedDeviceIds.Contains(knownDeviceId))
                                    {
                                        _matchedDeviceIds.Add(knownDeviceId);
                                    }
                                    if (!_matchedDevices.Contains(device))
                                    {
                                        _matchedDevices.Add(device);
                                    }
                                }
                            }
                        }
                    }
                }
            });
            // Assign results to out parameters after the loop
            matchedDeviceIds = _matchedDeviceIds;
            matchedDevices = _matchedDevices;
            // True when at least one known id matched a present device.
            return matchedDeviceIds.Count > 0;
        }
    }//class
}//namespace
