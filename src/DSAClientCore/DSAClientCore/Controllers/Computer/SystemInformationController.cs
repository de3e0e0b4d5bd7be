using System;
using System.Linq;
using System.Text.RegularExpressions;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Reads the computer's operating system, BIOS, motherboard, disks and graphics driver model
    /// from WMI and the registry.
    /// </summary>
    public class SystemInformationController : ISystemInformation
    {
        /// <summary>
        /// What <see cref="GetIntelSystemBiosVersion"/> gives when the BIOS is not an Intel one.
        /// </summary>
        private const string UNKNOWN_BIOS_VERSION = "UNKNOWN";

        private const string BIOS_REGISTRY_KEY = @"HARDWARE\DESCRIPTION\System\BIOS";
        private const string BIOS_VERSION_REGISTRY_VALUE = "BIOSVersion";

        /// <summary>
        /// The driver keys of the display adapters (setup class Display).
        /// </summary>
        private const string DISPLAY_CLASS_REGISTRY_KEY = @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}";

        /// <summary>
        /// The value that Intel's DCH graphics drivers write to their adapter's driver key.
        /// </summary>
        private const string DCH_DRIVER_REGISTRY_VALUE = "DCHUVen";

        /// <summary>
        /// An Intel BIOS version: family, "86A", version, then the build date and time, e.g.
        /// "BNKBL357.86A.0088.2022.0125.1102"; the first three fields are the family version.
        /// </summary>
        private static readonly Regex _intelBiosVersion = new Regex(@"^([A-Z0-9]+\.86A\.\d{4})(\.|$)", RegexOptions.IgnoreCase);

        private readonly ILogging _logging;
        private readonly WmiSearchController _wmiSearch;

        /// <summary>
        /// Logs to the service's log (none when there is no log).
        /// </summary>
        public SystemInformationController()
        {
            _logging = Global.Logging ?? new NoLogging();
            _wmiSearch = new WmiSearchController(_logging);
        }

        /// <inheritdoc/>
        public DetectedOperatingSystem GetOperatingSystem()
        {
            return new DetectedOperatingSystem();
        }

        /// <summary>
        /// The family version of an Intel BIOS (e.g. "BNKBL357.86A.0088"), from WMI or else the
        /// registry; "UNKNOWN" when the BIOS version is not an Intel one.
        /// </summary>
        public string GetIntelSystemBiosVersion()
        {
            string biosVersion = GetBiosVersionWmi();
            if (string.IsNullOrWhiteSpace(biosVersion))
            {
                biosVersion = GetBiosVersionRegistry();
            }

            Match match = _intelBiosVersion.Match(biosVersion?.Trim() ?? string.Empty);
            return match.Success ? match.Groups[1].Value : UNKNOWN_BIOS_VERSION;
        }

        /// <summary>
        /// The BIOS version of the SMBIOS tables (Win32_BIOS.SMBIOSBIOSVersion); null when
        /// unknown.
        /// </summary>
        public string GetBiosVersionWmi()
        {
            return GetFirstInstanceProperty("Win32_BIOS", "SMBIOSBIOSVersion");
        }

        /// <summary>
        /// The BIOS version that Windows keeps in the registry; null when unknown.
        /// </summary>
        public string GetBiosVersionRegistry()
        {
            try
            {
                return Global.Registry.GetStringValue(RegistryHive.LocalMachine, BIOS_REGISTRY_KEY, BIOS_VERSION_REGISTRY_VALUE);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType());
                return null;
            }
        }

        /// <summary>
        /// Whether Windows is a Long-Term Servicing edition (LTSC, formerly LTSB).
        /// </summary>
        public bool IsOsLtsc()
        {
            string caption = GetFirstInstanceProperty("Win32_OperatingSystem", "Caption") ?? string.Empty;
            return caption.Contains("LTSC", StringComparison.OrdinalIgnoreCase) || caption.Contains("LTSB", StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc/>
        public string GetDiskDriveCaption(string diskDriveDeviceId)
        {
            return GetDiskDriveProperty(diskDriveDeviceId, "Caption");
        }

        /// <inheritdoc/>
        public string GetDiskDriveFirmwareVersion(string diskDriveDeviceId)
        {
            return GetDiskDriveProperty(diskDriveDeviceId, "FirmwareRevision");
        }

        /// <summary>
        /// The motherboard's manufacturer; empty when the firmware leaves it unset.
        /// </summary>
        public string GetMotherboardManufacturer()
        {
            return _wmiSearch.FixComputerSystemValue(GetFirstInstanceProperty("Win32_BaseBoard", "Manufacturer"));
        }

        /// <summary>
        /// The motherboard's model (its product name, an Intel board's board number); empty when
        /// the firmware leaves it unset.
        /// </summary>
        public string GetMotherboardModel()
        {
            return _wmiSearch.FixComputerSystemValue(GetFirstInstanceProperty("Win32_BaseBoard", "Product"));
        }

        /// <summary>
        /// Whether an installed display driver is an Intel DCH driver.
        /// </summary>
        public bool IsGraphicsDch()
        {
            try
            {
                using (RegistryKey classKey = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, DISPLAY_CLASS_REGISTRY_KEY))
                {
                    if (classKey == null)
                    {
                        return false;
                    }

                    foreach (string adapterKeyName in classKey.GetSubKeyNames())
                    {
                        try
                        {
                            using (RegistryKey adapterKey = classKey.OpenSubKey(adapterKeyName))
                            {
                                if (adapterKey?.GetValue(DCH_DRIVER_REGISTRY_VALUE) != null)
                                {
                                    return true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Some subkeys (e.g. Properties) can't be opened.
                            _logging.TraceWarning($"Can't read {adapterKeyName}", e, GetType());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType());
            }

            return false;
        }

        private string GetDiskDriveProperty(string diskDriveDeviceId, string propertyName)
        {
            string wqlDeviceId = diskDriveDeviceId.Replace(@"\", @"\\").Replace("'", @"\'");
            WmiInstance diskDrive = _wmiSearch.ExecuteWmiQuery(@"root\CIMV2", $"SELECT * FROM Win32_DiskDrive WHERE PNPDeviceID = '{wqlDeviceId}'")?.FirstOrDefault();
            WmiProperty property = null;
            diskDrive?.Properties.TryGetValue(propertyName, out property);
            return property?.Value?.ToString().Trim();
        }

        private string GetFirstInstanceProperty(string className, string propertyName)
        {
            WmiInstance instance = _wmiSearch.SearchClass(className).Instances.Values.FirstOrDefault();
            WmiProperty property = null;
            instance?.Properties.TryGetValue(propertyName, out property);
            return property?.Value?.ToString();
        }
    }
}
