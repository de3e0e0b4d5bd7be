using DSAClientCore.Models;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A driver package matched to a device, with the driver the device has now.
    /// </summary>
    public class DeviceDriverConfigurationPair : ComponentConfigurationPair
    {
        public DeviceDriverConfigurationPair(Device device, SoftwareConfiguration configuration, SoftwareConfigurationComponent matchedComponent, Driver mostRecentNonMicrosoftDriver)
            : base(configuration, matchedComponent)
        {
            Device = device;
            MostRecentNonMicrosoftDriver = mostRecentNonMicrosoftDriver;
        }

        public Device Device { get; }

        /// <summary>
        /// The newest installed driver not made by Microsoft; null when the device has none.
        /// </summary>
        public Driver MostRecentNonMicrosoftDriver { get; }

        /// <summary>
        /// True when a rule set holds the update back.
        /// </summary>
        public bool IsBlocked { get; set; }

        /// <summary>
        /// True once a device of the system inventory is found for the pair.
        /// </summary>
        public bool HasMatchingSystemInventoryDevice { get; set; }
    }
}
