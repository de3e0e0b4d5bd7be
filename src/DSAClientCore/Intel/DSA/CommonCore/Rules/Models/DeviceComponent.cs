/*
 * Freezes a device built as MutableDeviceComponent into the form shown with the scan results. The
 * base constructor copies the shared component fields and attributes, this one copies the device
 * fields, and the children are converted the same way, so the whole subtree becomes
 * DeviceComponent objects held in read-only collections.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A device of the system inventory, as shown with the scan results.
    /// </summary>
    [DataContract]
    public class DeviceComponent : SystemComponent
    {
        public DeviceComponent(MutableDeviceComponent component) : base(component)
        {
            ResourceKey = component.ResourceKey;
            Category = component.Category;
            SystemInventoryDeviceId = component.SystemInventoryDeviceId;
            IsIntelDevice = component.IsIntelDevice;
            // Recurses into each child at every depth. The list is built here, so later changes to
            // the mutable tree don't reach it. A device with no children gets an empty collection,
            // because the mutable Children list is always initialized.
            Children = new ReadOnlyCollection<DeviceComponent>(component.Children.Select(c => new DeviceComponent(c)).ToList());
        }

        /// <inheritdoc cref="MutableDeviceComponent.ResourceKey"/>
        [DataMember]
        public string ResourceKey { get; private set; }

        /// <inheritdoc cref="MutableDeviceComponent.Category"/>
        [DataMember]
        public string Category { get; private set; }

        /// <inheritdoc cref="MutableDeviceComponent.SystemInventoryDeviceId"/>
        [DataMember]
        public string SystemInventoryDeviceId { get; private set; }

        [DataMember]
        public bool IsIntelDevice { get; private set; }

        /// <inheritdoc cref="MutableDeviceComponent.Children"/>
        [DataMember]
        public ReadOnlyCollection<DeviceComponent> Children { get; private set; }
    }
}
