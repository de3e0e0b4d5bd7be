using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using DSAClientCore.Models;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A component as shown with the scan results (the computer, an installed program, or a
    /// device as <see cref="DeviceComponent"/>).
    /// </summary>
    [DataContract]
    public class SystemComponent
    {
        public SystemComponent(MutableSystemComponent component)
        {
            UpdateId = component.UpdateId;
            Name = component.Name;
            UpdateStatus = component.UpdateStatus;
            Attributes = new ReadOnlyCollection<ComponentAttribute>(component.Attributes.Select(a => new ComponentAttribute(a)).ToList());
        }

        /// <inheritdoc cref="MutableSystemComponent.UpdateId"/>
        [DataMember]
        public int UpdateId { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        /// <inheritdoc cref="MutableSystemComponent.UpdateStatus"/>
        [DataMember]
        public UpdateStatus UpdateStatus { get; private set; }

        [DataMember]
        public ReadOnlyCollection<ComponentAttribute> Attributes { get; private set; }
    }
}
