using System.Management;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Looks up WMI classes, instances and properties, and the drivers of devices. A failed lookup
    /// is logged, unless <see cref="SuppressLogging"/> is set, and gives no result rather than an
    /// exception.
    /// </summary>
    public class WmiSearchController
    {
        private const string DEFAULT_NAMESPACE = @"root\CIMV2";

        /// <summary>
        /// What firmware reports when its maker left the computer's manufacturer or model unset.
        /// </summary>
        private static readonly string[] _placeholderValues =
        {
            "To be filled by O.E.M.", "System manufacturer", "System Product Name", "Default string"
        };

        private static readonly ILogging _noLogging = new NoLogging();
        private readonly ILogging _logging;

        /// <summary>
        /// Creates a controller that logs to <paramref name="logging"/>.
        /// </summary>
        public WmiSearchController(ILogging logging)
        {
            _logging = logging;
        }

        /// <summary>
        /// When set, failed lookups are not logged.
        /// </summary>
        public bool SuppressLogging { get; set; }

        private ILogging Logging => SuppressLogging ? _noLogging : _logging;

        /// <summary>
        /// The class with its instances, in root\CIMV2.
        /// </summary>
        public WmiClass SearchClass(string className)
        {
            return new WmiClass(new WmiNamespace(DEFAULT_NAMESPACE), className, Logging);
        }

        /// <summary>
        /// The class with those of its instances whose <paramref name="filterProperty"/> matches
        /// <paramref name="filterValue"/>; with all of them when there is no filter property.
        /// </summary>
        public WmiClass SearchClassWithInstanceFilter(string wmiNamespace, string className, string filterProperty, string filterValue,
            SystemGatherNodeFilterMatch filterMatch)
        {
            WmiClass wmiClass = new WmiClass(new WmiNamespace(wmiNamespace), className, Logging);
            if (string.IsNullOrEmpty(filterProperty))
            {
                return wmiClass;
            }

            // ExactMatch, the only kind of match: the property's text equals the filter value.
            foreach (string instanceName in wmiClass.Instances.Keys.ToList())
            {
                wmiClass.Instances[instanceName].Properties.TryGetValue(filterProperty, out WmiProperty property);
                if (property?.Value?.ToString() != filterValue)
                {
                    wmiClass.Instances.Remove(instanceName);
                }
            }
            return wmiClass;
        }

        /// <summary>
        /// The instance of <paramref name="className"/> whose relative path is
        /// <paramref name="instanceName"/>; null when there is none.
        /// </summary>
        public WmiInstance SearchInstance(string wmiNamespace, string className, string instanceName)
        {
            if (instanceName == null)
            {
                return null;
            }

            try
            {
                ManagementPath path = new ManagementPath(instanceName);
                if (!string.Equals(path.ClassName, className, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }

                using (ManagementObject managementObject = new ManagementObject(new ManagementScope(wmiNamespace), path, null))
                {
                    managementObject.Get();
                    return new WmiInstance(managementObject);
                }
            }
            catch (Exception e)
            {
                Logging.TraceError($"Failed to find the WMI instance {wmiNamespace}\\{instanceName}", e, GetType());
                return null;
            }
        }

        /// <summary>
        /// A property of an instance in root\CIMV2; null when there is no such instance or property.
        /// </summary>
        public WmiProperty SearchProperty(string classname, string instanceName, string propertyName)
        {
            return SearchProperty(DEFAULT_NAMESPACE, classname, instanceName, propertyName);
        }

        /// <summary>
        /// A property of an instance; null when there is no such instance or property.
        /// </summary>
        public WmiProperty SearchProperty(string wmiNamespace, string classname, string instanceName, string propertyName)
        {
            WmiProperty property = null;
            SearchInstance(wmiNamespace, classname, instanceName)?.Properties.TryGetValue(propertyName, out property);
            return property;
        }

        /// <summary>
        /// Runs a WQL query, e.g. SELECT * FROM Win32_Service or ASSOCIATORS OF {…}; null when it
        /// fails.
        /// </summary>
        public List<WmiInstance> ExecuteWmiQuery(string wmiNamespace, string query, System.Management.EnumerationOptions options = null)
        {
            try
            {
                return WmiInstance.Query(wmiNamespace, query, options);
            }
            catch (Exception e)
            {
                Logging.TraceError($"WMI query failed: {query}", e, GetType());
                return null;
            }
        }

        /// <summary>
        /// A property of the driver installed for the device <paramref name="deviceId"/>, as text;
        /// null when the device has no driver or the property no value.
        /// </summary>
        public string GetDriverProperty(string deviceId, WmiDriverProperty driverProperty)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            string wqlDeviceId = deviceId.Replace(@"\", @"\\").Replace("'", @"\'");
            List<WmiInstance> drivers = ExecuteWmiQuery(DEFAULT_NAMESPACE,
                $"SELECT {driverProperty} FROM Win32_PnPSignedDriver WHERE DeviceID = '{wqlDeviceId}'");
            WmiProperty property = null;
            drivers?.FirstOrDefault()?.Properties.TryGetValue(driverProperty.ToString(), out property);
            return property?.Value?.ToString();
        }

        /// <summary>
        /// The computer's manufacturer or model as reported, trimmed; empty when it is a firmware
        /// placeholder such as "To be filled by O.E.M.".
        /// </summary>
        public string FixComputerSystemValue(string value)
        {
            string trimmed = value?.Trim();
            return _placeholderValues.Contains(trimmed, StringComparer.OrdinalIgnoreCase) ? string.Empty : trimmed;
        }
    }
}
