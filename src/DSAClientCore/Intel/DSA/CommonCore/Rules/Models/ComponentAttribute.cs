/*
 * Fixes a component attribute for the scan results. The constructor copies the four fields of a
 * MutableComponentAttribute once, and the private setters leave no public way to change them
 * afterwards, while the DataMember marks carry them through data-contract serialization.
 */
using System.Runtime.Serialization;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A property shown for a component, fixed when the component is.
    /// </summary>
    [DataContract]
    public class ComponentAttribute
    {
        /// <summary>
        /// A null attribute throws NullReferenceException on the first read.
        /// </summary>
        public ComponentAttribute(MutableComponentAttribute attribute)
        {
            Category = attribute.Category;
            Name = attribute.Name;
            Value = attribute.Value;
            ResourceKey = attribute.ResourceKey;
        }

        /// <inheritdoc cref="MutableComponentAttribute.Category"/>
        [DataMember]
        public string Category { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Value { get; private set; }

        /// <inheritdoc cref="MutableComponentAttribute.ResourceKey"/>
        [DataMember]
        public string ResourceKey { get; private set; }
    }
}
