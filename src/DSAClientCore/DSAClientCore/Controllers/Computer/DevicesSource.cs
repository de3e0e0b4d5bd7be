/*
 * Produces the raw device list for DeviceController through a replaceable delegate. By default it
 * asks the interop DeviceEnumerator for every device, passing on the caller's list for recorded
 * exceptions. It then wraps each result in a MutableDevice that holds the interop object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using DSACoreInterop;

namespace DSAClientCore.Controllers.Computer {
    public class DevicesSource : IDevicesSource {
        /// <summary>
        /// Receives the caller's exception list and returns the devices. It is replaced through
        /// SetEnumerateDevices.
        /// </summary>
        private Func<List<Exception>, List<MutableDevice>> _enumerateDevices;

        public DevicesSource() {
            _enumerateDevices = EnumerateDevices_Interop;
        }

        public void SetEnumerateDevices(Func<List<Exception>, List<MutableDevice>> enumerateDevices)
        {
            _enumerateDevices = enumerateDevices;
        }

        public List<MutableDevice> EnumerateDevices(List<Exception> exceptions) {
            return _enumerateDevices(exceptions);
        }

        private static List<MutableDevice> EnumerateDevices_Interop(List<Exception> exceptions) {
            var interopDeviceEnumerator = new DeviceEnumerator();
            List<DSACoreInterop.Device> interopDevices = interopDeviceEnumerator.EnumerateDevices(exceptions);
            // Sized to the interop count, because each interop device maps to exactly one
            // MutableDevice, in the same order.
            List<MutableDevice> devices = new List<MutableDevice>(interopDevices.Count);
            devices.AddRange(interopDevices.Select(interopDevice => new MutableDevice(interopDevice)));
            return devices;
        }
    }
}
