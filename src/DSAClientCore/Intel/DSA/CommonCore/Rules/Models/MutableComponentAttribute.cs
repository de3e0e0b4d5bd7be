namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A property shown for a component while it is being built, such as its driver version.
    /// </summary>
    public class MutableComponentAttribute
    {
        /// <summary>
        /// The group the property is shown in, such as "DriverDetails".
        /// </summary>
        public string Category { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// The system inventory key the property comes from; null when it comes from elsewhere.
        /// </summary>
        public string ResourceKey { get; set; }
    }
}
