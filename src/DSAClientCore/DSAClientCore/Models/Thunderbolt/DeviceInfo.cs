namespace DSAClientCore.Models.Thunderbolt
{
    /// <summary>
    /// A device connected to a Thunderbolt host controller. The system gather reads its
    /// properties by name (a Thunderbolt device query's ThunderboltDeviceProperties).
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Holds a connected device's id, name and vendor.
        /// </summary>
        public DeviceInfo(string deviceId, string name, string vendor)
        {
            DeviceId = deviceId;
            Name = name;
            Vendor = vendor;
        }

        /// <summary>
        /// The device instance id.
        /// </summary>
        public string DeviceId { get; }

        /// <summary>
        /// The device's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The device's maker.
        /// </summary>
        public string Vendor { get; }
    }
}
