// Stand-in for System.Management.PropertyDataCollection off Windows (README, "Stand-ins").
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The properties of a WMI object (not its system properties such as __RELPATH).
    /// </summary>
    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        private readonly IReadOnlyList<PropertyData> _properties;

        internal PropertyDataCollection(IReadOnlyList<PropertyData> properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// Enumerates the properties in the class's order.
        /// </summary>
        public IEnumerator<PropertyData> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
