// Stand-in for System.Management.PropertyData off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// A property of a WMI object and its value.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The property's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The property's value: a string, a number, a bool, an array of them, or null.
        /// </summary>
        public object Value { get; }
    }
}
