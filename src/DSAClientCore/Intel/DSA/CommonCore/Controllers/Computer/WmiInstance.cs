using System.Management;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// An instance of a WMI class with its properties.
    /// </summary>
    public class WmiInstance
    {
        /// <summary>
        /// Reads the instance's path and properties from a WMI object.
        /// </summary>
        public WmiInstance(ManagementBaseObject managementObject)
        {
            Name = managementObject["__RELPATH"] as string;
            Properties = new Dictionary<string, WmiProperty>(StringComparer.OrdinalIgnoreCase);
            foreach (PropertyData property in managementObject.Properties)
            {
                Properties[property.Name] = new WmiProperty(property.Name, property.Value);
            }
        }

        /// <summary>
        /// The instance's relative path, e.g. Win32_Service.Name="Spooler", which names it in WMI
        /// queries; null for a query result that lacks the class's keys.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The instance's properties by name (case-insensitive, as in WMI).
        /// </summary>
        public Dictionary<string, WmiProperty> Properties { get; }

        /// <summary>
        /// Runs a WQL query in a namespace.
        /// </summary>
        internal static List<WmiInstance> Query(string wmiNamespace, string query, System.Management.EnumerationOptions options)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ManagementScope(wmiNamespace), new ObjectQuery(query), options))
            using (ManagementObjectCollection results = searcher.Get())
            {
                return results.Cast<ManagementBaseObject>().Select(result => new WmiInstance(result)).ToList();
            }
        }
    }
}
