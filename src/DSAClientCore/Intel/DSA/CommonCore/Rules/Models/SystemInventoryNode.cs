using System.Runtime.Serialization;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A node of the system inventory: a category, a device or a property with its value.
    /// </summary>
    [DataContract]
    public class SystemInventoryNode
    {
        /// <summary>
        /// The report category the node belongs to, such as "Computer" or "Graphics".
        /// </summary>
        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// The key that names the property (translated for display), such as "PNPDeviceID".
        /// </summary>
        [DataMember]
        public string ResourceKey { get; set; }

        /// <summary>
        /// True for a node that has a name but no value, such as a group of properties.
        /// </summary>
        [DataMember]
        public bool NameOnly { get; set; }

        [DataMember]
        public List<SystemInventoryNode> Children { get; set; } = new List<SystemInventoryNode>();
    }
}
