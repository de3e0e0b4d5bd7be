namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A device of the system inventory, shown with the scan results, while it is being built.
    /// </summary>
    public class MutableDeviceComponent : MutableSystemComponent
    {
        /// <summary>
        /// The system inventory key of the device's node.
        /// </summary>
        public string ResourceKey { get; set; }

        /// <summary>
        /// The system inventory category the device is shown under, such as "Graphics".
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// The device's PNPDeviceID in the system inventory; null when it has none.
        /// </summary>
        public string SystemInventoryDeviceId { get; set; }

        public bool IsIntelDevice { get; set; }

        /// <summary>
        /// Devices shown under this one, such as the disks of a storage controller.
        /// </summary>
        public List<MutableDeviceComponent> Children { get; } = new List<MutableDeviceComponent>();
    }
}
