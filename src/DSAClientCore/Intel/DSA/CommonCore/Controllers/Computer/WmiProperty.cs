namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// A property of a WMI instance and its value.
    /// </summary>
    public class WmiProperty
    {
        /// <summary>
        /// Holds a property's name and value.
        /// </summary>
        public WmiProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The property's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The property's value, null when it has none.
        /// </summary>
        public object Value { get; }
    }
}
