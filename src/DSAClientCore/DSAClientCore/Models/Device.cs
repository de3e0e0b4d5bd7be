using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Class that represents the device.
    /// </summary>
    [DataContract]
    public class Device
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Device" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public Device(MutableDevice device)
        {
            // Builds a serializable snapshot of a detected device. The argument and its list
            // members must be non-null, since each one is wrapped without a check.
            DeviceId = device.DeviceId;
            // ReadOnlyCollection wraps the mutable lists without copying, so later changes to the
            // MutableDevice's lists appear in this snapshot too.
            HardwareIds = new ReadOnlyCollection<string>(device.HardwareIds);
            CompatibleIds = new ReadOnlyCollection<string>(device.CompatibleIds);
            ClassGuid = device.ClassGuid;
            Name = device.Name;
            Description = device.Description;
            Manufacturer = device.Manufacturer;
            Type = device.Type;
            IsPresent = device.IsPresent;
            ParentDeviceId = device.ParentDeviceId;
            IsRemovable = device.IsRemovable;
            ChildrenDeviceIds = new ReadOnlyCollection<string>(device.ChildrenDeviceIds);

            // Drivers, unlike the string lists, are converted one by one into new Driver objects,
            // so later edits to a MutableDriver do not reach this snapshot.
            var driversList = new List<Driver>(device.Drivers.Count);
            foreach (var mutableDriver in device.Drivers)
            {
                driversList.Add(new Driver(mutableDriver));
            }

            Drivers = new ReadOnlyCollection<Driver>(driversList);
            HardwareIdsForComparison = new ReadOnlyCollection<string>(device.HardwareIdsForComparison);
            IsComposite = device.IsComposite;
        }

        /// <summary>
        /// Gets the device ID.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        [DataMember]
        public string DeviceId { get; private set; }

        /// <summary>
        /// Gets the hardware ids.
        /// </summary>
        /// <value>
        /// The hardware ids.
        /// </value>
        [DataMember]
        public ReadOnlyCollection<string> HardwareIds { get; private set; }

        /// <summary>
        /// Gets the compatible ids.
        /// </summary>
        /// <value>
        /// The compatible ids.
        /// </value>
        [DataMember]
        public ReadOnlyCollection<string> CompatibleIds { get; private set; }

        /// <summary>
        /// Gets the class unique identifier.
        /// </summary>
        /// <value>
        /// The class unique identifier.
        /// </value>
        [DataMember]
        public string ClassGuid { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        /// <value>
        /// The manufacturer.
        /// </value>
        [DataMember]
        public string Manufacturer { get; private set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember]
        public uint Type { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is present.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is present; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsPresent { get; set; }

        /// <summary>
        /// Gets the parent_device_id.
        /// </summary>
        /// <value>
        /// The parent_device_id.
        /// </value>
        [DataMember]
        public string ParentDeviceId { get; private set; }

        /// <summary>
        /// Gets the children device ids.
        /// </summary>
        /// <value>
        /// The children device ids.
        /// </value>
        [DataMember]
        public ReadOnlyCollection<string> ChildrenDeviceIds { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is removable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is removable; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsRemovable { get; set; }

        /// <summary>
        /// Gets the drivers.
        /// </summary>
        /// <value>
        /// The drivers.
        /// </value>
        [DataMember]
        public ReadOnlyCollection<Driver> Drivers { get; private set; }

        /// <summary>
        /// Gets the hw ids for comparison.
        /// </summary>
        /// <value>
        /// The hw ids for comparison.
        /// </value>
        [DataMember]
        public ReadOnlyCollection<string> HardwareIdsForComparison { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is composite.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is composite; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsComposite { get; private set; }
    }
}
