// Stand-in for System.Management.ManagementBaseObject off Windows (README, "Stand-ins").
using System.Collections.Generic;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// A WMI object: an instance of a class of the machine description's "Wmi" section, or the
    /// part of it a query selected.
    /// </summary>
    public class ManagementBaseObject : IDisposable
    {
        private string _className;
        private string _relativePath;
        private IReadOnlyList<PropertyData> _properties = new List<PropertyData>();

        internal ManagementBaseObject()
        {
        }

        internal ManagementBaseObject(string className, string relativePath, IReadOnlyList<PropertyData> properties)
        {
            Set(className, relativePath, properties);
        }

        /// <summary>
        /// The object's properties.
        /// </summary>
        public PropertyDataCollection Properties => new PropertyDataCollection(_properties);

        /// <summary>
        /// The value of a property (null when the description leaves it out, as for a property
        /// WMI holds no value for), or of the system property __CLASS or __RELPATH (null when the
        /// object lacks its class's keys).
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                if (string.Equals(propertyName, "__CLASS", StringComparison.OrdinalIgnoreCase))
                {
                    return _className;
                }
                if (string.Equals(propertyName, "__RELPATH", StringComparison.OrdinalIgnoreCase))
                {
                    return _relativePath;
                }
                return _properties.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase))?.Value;
            }
        }

        /// <summary>
        /// Holds no handle here: nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        internal void Set(string className, string relativePath, IReadOnlyList<PropertyData> properties)
        {
            _className = className;
            _relativePath = relativePath;
            _properties = properties;
        }
    }
}
