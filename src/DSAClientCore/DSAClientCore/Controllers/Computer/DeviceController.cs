/*
 * Finds devices on the machine, keeps those whose hardware IDs match the included patterns or that
 * look like storage devices, fills in their descriptive data and attaches each device's drivers.
 * Enumeration runs once and is cached in _devices under a lock. Each later query filters that
 * cached list, copies interop fields onto each kept device in parallel, and then runs the driver
 * pass, which clears each device's InteropDevice. Each stage sits in a delegate or in
 * DevicesSource with a setter, so it can be replaced. Static helpers split device ID strings, and
 * LogDevices writes a device list out as XML.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using DSACoreInterop;
using Intel.DSA.Common.Controllers;
using static Intel.DSA.CommonCore.Global;
using Device = DSAClientCore.Models.Device;
using XmlController = Intel.DSA.Common.Controllers.XmlController;
using Intel.DSA.CommonCore.Helpers;
using DSAClientCore.Helpers;

namespace DSAClientCore.Controllers.Computer {
    public class DeviceController : IDevices {
        /// <summary>
        /// _getDevices and _getStorageDevices back the public GetDevices and GetStorageDevices.
        /// _getDrivers is called by both detection paths after the interop fields have been copied.
        /// </summary>
        private Func<Task<List<MutableDevice>>> _getDevices;
        private Func<bool, Task<List<MutableDevice>>> _getStorageDevices;
        private Action<List<MutableDevice>> _getDrivers;
        private List<MutableDevice> _devices;
        /// <summary>
        /// Holds one message list per device from the latest driver pass. Each tuple is (is error,
        /// message, optional exception), and false marks a warning. The bag is replaced at the
        /// start of every pass.
        /// </summary>
        private ConcurrentBag<List<Tuple<bool, string, Exception>>> _driversErrors;

        public void SetGetDevices(Func<Task<List<MutableDevice>>> getDevices)
        {
            _getDevices = getDevices;
        }
        public void SetGetStorageDevices(Func<bool, Task<List<MutableDevice>>> getStorageDevices)
        {
            _getStorageDevices = getStorageDevices;
        }
        public void SetGetDrivers(Action<List<MutableDevice>> getDrivers)
        {
            _getDrivers = getDrivers;
        }

        /// <summary>
        /// Supplies the raw device list. It is read only by EnumerateDevices, and only until a
        /// non-null list has been cached.
        /// </summary>
        public IDevicesSource DevicesSource { private get; set; }
        /// <summary>
        /// Guards the one-time fill of _devices, so concurrent GetDevices and GetStorageDevices
        /// calls enumerate the hardware only once.
        /// </summary>
        private readonly object _enumerateLock = new object();

        /// <summary>
        /// Wires in the default hardware-detection stages. Callers can replace them afterwards
        /// through the setters and DevicesSource.
        /// </summary>
        public DeviceController() {
            _getDevices = GetDevices_HardwareDetectionAsync;
            _getStorageDevices = GetStorageDevices_HardwareDetectionAsync;
            _getDrivers = GetDrivers_HardwareDetection;

            this.DevicesSource = new DevicesSource();
        }

        /// <summary>
        /// By default this enumerates, filters by the include patterns, copies interop data and
        /// loads drivers, all on a thread-pool thread.
        /// </summary>
        public async Task<List<MutableDevice>> GetDevices() {
            return await _getDevices();
        }

        public async Task<List<MutableDevice>> GetStorageDevices(bool isWindows7) {
            return await _getStorageDevices(isWindows7);
        }

        /// <summary>
        /// Returns the text before the first backslash, so "BUS\AAA&amp;BBB\inst" gives "BUS". The
        /// result is null when the ID does not reduce to exactly two backslash-separated parts.
        /// </summary>
        public static string GetDeviceNamespace(string deviceId) {
            string[] parts = GetDeviceIdParts(deviceId);
            return parts == null ? null : parts[0];
        }

        /// <summary>
        /// Parts 1 to 4 return the '&amp;'-separated pieces of the second ID segment by position.
        /// For "BUS\AAA&amp;BBB", part 1 is "AAA", part 2 is "BBB", and parts 3 and 4 are null.
        /// </summary>
        public static string GetDeviceIdPart1(string deviceId) {
            return GetDeviceIdPart(deviceId, 0);
        }

        public static string GetDeviceIdPart2(string deviceId) {
            return GetDeviceIdPart(deviceId, 1);
        }

        public static string GetDeviceIdPart3(string deviceId) {
            return GetDeviceIdPart(deviceId, 2);
        }

        public static string GetDeviceIdPart4(string deviceId) {
            return GetDeviceIdPart(deviceId, 3);
        }

        /// <summary>
        /// Cuts everything from the second backslash on, so "BUS\AAA&amp;BBB\inst" becomes
        /// "BUS\AAA&amp;BBB". IDs with fewer than three parts come back unchanged, and null or
        /// blank input gives null.
        /// </summary>
        public static string NormalizeDeviceId(string deviceId) {
            if (string.IsNullOrWhiteSpace(deviceId))
                return null;
            string[] parts = deviceId.Split('\\');
            if (parts.Length < 3)
                return deviceId;
            return string.Join(@"\", parts[0], parts[1]);
        }

        /// <summary>
        /// Returns true as soon as any hardware ID matches any included pattern, so a device with
        /// no hardware IDs is never included. Pattern order only changes how early the loop exits.
        /// </summary>
        public bool IncludeDevice(MutableDevice device) {
            // Determine if Intel Hardware (or USB).
            foreach (Regex hardwareIdPattern in CrossSolutionCommon.IncludedHardwareIdPatterns) {
                foreach (string hardwareId in device.HardwareIds) {
                    if (hardwareIdPattern.IsMatch(hardwareId)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests only the start of each hardware ID, ignoring case.
        /// GetStorageDevices_HardwareDetectionAsync combines this with IsIdeDevice depending on the
        /// OS flag.
        /// </summary>
        public bool IsScsiDevice(MutableDevice device) {
            foreach (string hardwareId in device.HardwareIds) {
                if (hardwareId.StartsWith(@"SCSI\", StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        public bool IsIdeDevice(MutableDevice device) {
            foreach (string hardwareId in device.HardwareIds) {
                if (hardwareId.StartsWith(@"IDE\", StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>
        /// Stores only the matched substring of each hardware ID, not the whole ID. A pattern that
        /// matches a prefix therefore trims the trailing parts off.
        /// </summary>
        public void SetHardwareIdsForComparison(MutableDevice device) {
            List<string> hardwareIds = new List<string>();
            // Only keep only include matches.

            foreach (Regex hardwareIdPattern in CrossSolutionCommon.IncludedHardwareIdPatterns) {
                foreach (string hardwareId in device.HardwareIds) {
                    Match match = hardwareIdPattern.Match(hardwareId);
                    // Duplicates are dropped, so a value matched by two patterns appears once.
                    // First-seen order (pattern order, then hardware ID order) decides ties in the
                    // sort below, because OrderByDescending is stable.
                    if (match.Success && !hardwareIds.Contains(match.Value)) {
                        hardwareIds.Add(match.Value);
                    }
                }
            }

            // Multiple matches can occur e.g. "USB\VID_8086&PID_0B55&REV_1012"
            // and "USB\VID_8086&PID_0B55", so the values are ordered by how
            // specific (i.e. amount of part divider '&') they are, the most
            // specific first.
            device.HardwareIdsForComparison = hardwareIds
                .OrderByDescending(hardwareId => hardwareId.Length - hardwareId.Replace("&", "").Length).ToList();
        }

        // Logging
        public static void LogDevices(List<Device> devices) {
            // The whole list, including each device's drivers, goes into a single document that is
            // saved as Devices.xml.
            Logging.SaveLogFile(CreateDevicesXml(devices), "Devices.xml");
        }

        #region XmlCreation
        /// <summary>
        /// Builds a Devices root with one Device element per entry. Each holds the scalar fields
        /// first, then the ChildrenDeviceIds, HardwareIds and CompatibleIds lists (an empty element
        /// when a list is empty), then a Drivers block. An empty input list gives an empty Devices
        /// element.
        /// </summary>
        private static XmlDocument CreateDevicesXml(List<Device> devices) {
            XmlController controller = new XmlController();

            XmlDocument document = new XmlDocument();
            XmlNode xmlIntro = document.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            // The declaration must be added before the root element is appended at the end.
            document.AppendChild(xmlIntro);

            XmlNode xmlDevices = document.CreateElement("Devices");
            foreach (Device device in devices) {
                XmlElement xmlDevice = document.CreateElement("Device");
                xmlDevice.AppendChild(controller.StringValueAsXmlNode(document, "DeviceId", device.DeviceId));
                xmlDevice.AppendChild(controller.StringValueAsXmlNode(document, "ClassGuid", device.ClassGuid));
                xmlDevice.AppendChild(controller.StringValueAsXmlNode(document, "Name", device.Name));
                xmlDevice.AppendChild(controller.StringValueAsXmlNode(document, "Description", device.Description));
                xmlDevice.AppendChild(controller.StringValueAsXmlNode(document, "Manufacturer", device.Manufacturer));
                xmlDevice.AppendChild(controller.UintValueAsXmlNode(document, "Type", device.Type));
                xmlDevice.AppendChild(controller.BoolValueAsXmlNode(document, "IsPresent", device.IsPresent));
                xmlDevice.AppendChild(controller.StringValueAsXmlNode(document, "ParentDeviceId", device.ParentDeviceId));
                xmlDevice.AppendChild(controller.BoolValueAsXmlNode(document, "IsRemovable", device.IsRemovable));

                XmlNode xmlChildrenDeviceIds = document.CreateElement("ChildrenDeviceIds");
                foreach (string childDeviceId in device.ChildrenDeviceIds) {
                    xmlChildrenDeviceIds.AppendChild(controller.StringValueAsXmlNode(document, "ChildDeviceId", childDeviceId));
                }

                xmlDevice.AppendChild(xmlChildrenDeviceIds);

                XmlNode xmlHardwareIds = document.CreateElement("HardwareIds");
                foreach (string hardwareId in device.HardwareIds) {
                    xmlHardwareIds.AppendChild(controller.StringValueAsXmlNode(document, "HardwareId", hardwareId));
                }

                xmlDevice.AppendChild(xmlHardwareIds);

                XmlNode xmlCompatibleIds = document.CreateElement("CompatibleIds");
                foreach (string compatibleId in device.CompatibleIds) {
                    xmlCompatibleIds.AppendChild(controller.StringValueAsXmlNode(document, "CompatibleId", compatibleId));
                }

                xmlDevice.AppendChild(xmlCompatibleIds);
                
                XmlNode xmlDrivers = CreateDriversXml(document, device.Drivers);
                xmlDevice.AppendChild(xmlDrivers);

                xmlDevices.AppendChild(xmlDevice);
            }

            document.AppendChild(xmlDevices);
            return document;
        }

        private static XmlNode CreateDriversXml(XmlDocument document, IEnumerable<Driver> drivers) {
            XmlController controller = new XmlController();
            XmlNode xmlDrivers = document.CreateElement("Drivers");
            foreach (Driver driver in drivers) {
                XmlElement xmlDriver = document.CreateElement("Driver");
                // The IsOemCustomized element carries the IsOemCustomizedNoDetect value.
                xmlDriver.AppendChild(controller.BoolValueAsXmlNode(document, "IsOemCustomized", driver.IsOemCustomizedNoDetect));
                xmlDriver.AppendChild(controller.StringValueAsXmlNode(document, "InfFile", driver.InfFile));
                xmlDriver.AppendChild(controller.StringValueAsXmlNode(document, "Description", driver.Description));
                // The invariant "d" format gives MM/dd/yyyy whatever the user's culture. A missing
                // release date, stored as DateTime.MinValue, therefore appears as 01/01/0001.
                xmlDriver.AppendChild(controller.StringValueAsXmlNode(document, "ReleaseDate", driver.ReleaseDate.ToString("d", CultureInfo.InvariantCulture)));
                // Version is null for drivers whose interop version was missing, so null is passed
                // on instead of calling ToString.
                xmlDriver.AppendChild(controller.StringValueAsXmlNode(document, "Version", driver.Version?.ToString()));
                xmlDriver.AppendChild(controller.StringValueAsXmlNode(document, "Manufacturer", driver.Manufacturer));
                xmlDriver.AppendChild(controller.BoolValueAsXmlNode(document, "IsInstalled", driver.IsInstalled));
                xmlDrivers.AppendChild(xmlDriver);
            }
            return xmlDrivers;
        }
        #endregion

        private Task<List<MutableDevice>> GetDevices_HardwareDetectionAsync() {
            // Runs the blocking enumeration and driver pass on a thread-pool thread, so the
            // awaiting caller is not blocked.
            return Task.Run(() => { return GetDevices_HardwareDetection(); });
        }

        /// <summary>
        /// Order matters here: the interop fields must be copied before _getDrivers runs, because
        /// the driver pass sets each device's InteropDevice to null. The filter runs over the
        /// cached list, so the returned devices are the same objects that later calls see.
        /// </summary>
        private List<MutableDevice> GetDevices_HardwareDetection() {
            EnumerateDevices();
            // Filter
            List<MutableDevice> the_devices = _devices.Where(d => IncludeDevice(d)).ToList();

            // Add hardware IDs to the device from hardware ID matching patterns; needed for now for driver populating
            Parallel.ForEach(the_devices, (device) => {
                // Each device is handled by exactly one iteration, so its fields need no locking.
                FinishLoadingInteropData(device);
            });

            // Add Drivers
            _getDrivers(the_devices);

            return the_devices;
        }

        /// <summary>
        /// On Windows 7 both IDE and SCSI devices count as storage; otherwise only SCSI hardware
        /// IDs qualify. The include patterns are not applied on this path.
        /// </summary>
        private Task<List<MutableDevice>> GetStorageDevices_HardwareDetectionAsync(bool isWindows7) {
            return Task.Run(() => {
                if (isWindows7) {
                    return GetStorageDevices_HardwareDetection((d) => IsScsiDevice(d) || IsIdeDevice(d));
                }
                return GetStorageDevices_HardwareDetection((d) => IsScsiDevice(d));
            });
        }

        /// <summary>
        /// Runs the same stages as GetDevices_HardwareDetection but with a filter supplied by the
        /// caller. Both paths share the cached enumeration, so a device selected by both is the
        /// same MutableDevice object.
        /// </summary>
        private List<MutableDevice> GetStorageDevices_HardwareDetection(Func<MutableDevice, bool> deviceTest) {
            EnumerateDevices();
            // Filter
            List<MutableDevice> the_devices = _devices.Where(d => deviceTest(d)).ToList();

            // Add hardware IDs to the device from hardware ID matching patterns; needed for now for driver populating
            Parallel.ForEach(the_devices, (device) => {
                FinishLoadingInteropData(device);
            });

            // Add Drivers
            _getDrivers(the_devices);

            return the_devices;
        }

        /// <summary>
        /// Fills _devices on first use only; later calls return at once, so hardware changes after
        /// that point are not seen. Enumeration errors come back in a list rather than as thrown
        /// exceptions, and they are traced along with the exceptions recorded on each interop
        /// device.
        /// </summary>
        private void EnumerateDevices() {
            lock (_enumerateLock) {
                if (_devices == null) {
                    List<Exception> enumerateDevicesExceptions = new List<Exception>();
                    _devices = this.DevicesSource.EnumerateDevices(enumerateDevicesExceptions);
                    foreach (Exception exception in enumerateDevicesExceptions) {
                        Logging.TraceError(exception, this.GetType(), "EnumerateDevices");
                    }
                    // Also check if any of the devices has exceptions
                    foreach (MutableDevice device in _devices)
                    {
                        // When InteropDevice is null, the ?. yields null, the lifted comparison is
                        // false, and the device is skipped.
                        if (device.InteropDevice?.Exceptions.Count > 0)
                        {
                            foreach (Exception exception in device.InteropDevice.Exceptions)
                            {
                                Logging.TraceError(exception, this.GetType(), "EnumerateDevices");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each device adds exactly one list to the fresh bag. All messages are then logged from a
        /// single thread after the parallel loop has finished: Item1 true logs an error (with its
        /// exception when present), and false logs a warning.
        /// </summary>
        private void GetDrivers_HardwareDetection(List<MutableDevice> devices) {
            _driversErrors = new ConcurrentBag<List<Tuple<bool, string, Exception>>>();
            Parallel.ForEach(devices, GetDriversByDevice_HardwareDetection);
            foreach (List<Tuple<bool, string, Exception>> errorList in _driversErrors) {
                foreach (var tuple in errorList) {
                    if(tuple.Item1) {
                        if (tuple.Item3 != null) {
                            Logging.TraceError(tuple.Item2, tuple.Item3, this.GetType(), "GetDrivers_HardwareDetection");
                        } else {
                            Logging.TraceError(tuple.Item2, this.GetType(), "GetDrivers_HardwareDetection");
                        }
                    } else {
                        Logging.TraceWarning(tuple.Item2, this.GetType(), "GetDrivers_HardwareDetection");
                    }
                }
            }
        }

        /// <summary>
        /// Messages go into a local list, so parallel calls never share one. The finally block adds
        /// that list to _driversErrors even on the early returns. Errors stop this device's driver
        /// list, whereas a null version or release date only raises a warning and the driver is
        /// still added.
        /// </summary>
        private void GetDriversByDevice_HardwareDetection(MutableDevice device) {
            List<Tuple<bool, string, Exception>> errors = new List<Tuple<bool, string, Exception>>();
            try {
                if (device.InteropDevice == null) {
                    errors.Add(new Tuple<bool, string, Exception>(true, "InteropDevice is null for device " + device.DeviceId, null));
                    return;
                }
                List<Exception> exceptions = new List<Exception>();
                List<DSACoreInterop.DeviceDriver> interopDeviceDrivers;
                try {
                    // The interop call can throw or record non-fatal exceptions in the list. A
                    // throw ends this device with no drivers added.
                    interopDeviceDrivers = device.InteropDevice.EnumerateDrivers(exceptions);
                } catch (Exception ex) {
                    errors.Add(new Tuple<bool, string, Exception>(true, "EnumerateDrivers failed for device " + device.DeviceId, ex));
                    return;
                }

                foreach (Exception ex in exceptions) {
                    errors.Add(new Tuple<bool, string, Exception>(true, "Exception from EnumerateDrivers for device " + device.DeviceId, ex));
                }

                foreach (DSACoreInterop.DeviceDriver interopDeviceDriver in interopDeviceDrivers) {
                    // A null entry is logged and skipped, so the remaining drivers are still read.
                    if (interopDeviceDriver == null) {
                        errors.Add(new Tuple<bool, string, Exception>(true,
                            "Null driver for device " + device.DeviceId, null));
                        continue;
                    }
                    // A missing release date becomes DateTime.MinValue so the field is always set.
                    // The warning below records that the date was absent.
                    MutableDriver driver = new MutableDriver() {
                        Description = interopDeviceDriver.Description,
                        InfFile = interopDeviceDriver.InfFile,
                        Manufacturer = interopDeviceDriver.Manufacturer,
                        ReleaseDate = interopDeviceDriver.ReleaseDate ?? DateTime.MinValue,
                        IsInstalled = interopDeviceDriver.IsInstalled
                    };
                    if (interopDeviceDriver.Version != null) {
                        // Rebuilt as a System.Version from its four components. That constructor
                        // throws on a negative component; the outer catch then records an error,
                        // and the later drivers of this device are not added.
                        driver.Version = new Version(interopDeviceDriver.Version.Major, interopDeviceDriver.Version.Minor,
                            interopDeviceDriver.Version.Build, interopDeviceDriver.Version.Revision);
                    } else {
                        errors.Add(new Tuple<bool, string, Exception>(false,
                            "Null version for driver '" + driver.Description + "' for device " + device.DeviceId,
                            null));
                    }
                    if (interopDeviceDriver.ReleaseDate == null) {
                        errors.Add(new Tuple<bool, string, Exception>(false,
                            "Null release date for driver '" + driver.Description + "' for device " + device.DeviceId,
                            null));
                    }
                    device.Drivers.Add(driver);
                }
            } catch (Exception ex) {
                errors.Add(new Tuple<bool, string, Exception>(true,
                    "Exception enumerating drivers for device " + device.DeviceId, ex));
            }
            finally {
                // Drops the interop object once the drivers have been read. After this,
                // FinishLoadingInteropData has nothing to copy for this device, and a later driver
                // pass reports its InteropDevice as null.
                device.InteropDevice = null;
                _driversErrors.Add(errors);
            }
        }

        /// <summary>
        /// Normalizes first, then requires exactly two non-empty segments. "BUS\AAA&amp;BBB\inst"
        /// gives ["BUS", "AAA&amp;BBB"], while "ROOT" gives a single segment and returns null.
        /// </summary>
        private static string[] GetDeviceIdParts(string deviceId) {
            string normalized = NormalizeDeviceId(deviceId);
            if (normalized == null) {
                return null;
            }
            string[] parts = normalized.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2) {
                return null;
            }
            return parts;
        }

        private static string GetDeviceIdPart(string deviceId, int partIndex) {
            string[] idSegments = GetDeviceIdParts(deviceId);
            if (idSegments == null) {
                return null;
            }
            // Index 0 is the first piece. Asking for an index past the last piece returns null
            // instead of throwing.
            string[] secondSegmentPieces = idSegments[1].Split('&');
            if (secondSegmentPieces.Length > partIndex) {
                return secondSegmentPieces[partIndex];
            }
            return null;
        }

        /// <summary>
        /// Copies the display fields, compatible IDs and parent and child links from the interop
        /// object while it is still attached. It then always recomputes HardwareIdsForComparison
        /// from HardwareIds, even when InteropDevice is null.
        /// </summary>
        private void FinishLoadingInteropData(MutableDevice device) {
            if (device.InteropDevice != null) {
                device.Name = CrossSolutionCommon.FixSymbols(device.InteropDevice.Name);
                // Compatible and child IDs are appended to the existing lists, not swapped in.
                foreach (string compatibleId in device.InteropDevice.CompatibleIds) {
                    device.CompatibleIds.Add(string.Copy(compatibleId));
                }

                device.Description = device.InteropDevice.Description != null ? string.Copy(device.InteropDevice.Description) : null;
                device.Manufacturer = device.InteropDevice.Manufacturer != null ? string.Copy(device.InteropDevice.Manufacturer) : null;
                device.Type = device.InteropDevice.Type;
                device.IsPresent = device.InteropDevice.IsPresent;
                device.ParentDeviceId = device.InteropDevice.Parent;
                foreach (string childrenDeviceId in device.InteropDevice.Children) {
                    device.ChildrenDeviceIds.Add(string.Copy(childrenDeviceId));
                }

                device.IsRemovable = device.InteropDevice.IsRemovable;
                // This must follow the compatible ID copy above. The device counts as composite
                // when any compatible ID equals USB\COMPOSITE, ignoring case.
                device.IsComposite = device.CompatibleIds.Contains(@"USB\COMPOSITE", StringComparer.OrdinalIgnoreCase);
            }

            SetHardwareIdsForComparison(device);
        }
    }
}
