using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Class that represents the device.
    /// </summary>
    public class MutableDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MutableDevice" /> class.
        /// </summary>
        public MutableDevice()
        {
            // Creates all the lists so a device built without interop data is still safe to
            // snapshot into a Device.
            CommonConstructor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MutableDevice" /> class.
        /// </summary>
        /// <param name="interopDevice">The interop device.</param>
        public MutableDevice(DSACoreInterop.Device interopDevice)
        {
            // The lists must exist before LoadRequiredFields runs, because it adds hardware IDs to
            // HardwareIds.
            CommonConstructor();
            InteropDevice = interopDevice;
            // Only the ID, class GUID and hardware IDs come from the interop device; every other
            // field stays at its default for the caller to set.
            LoadRequiredFields();//I need the devenum interop Device to create the MutableDevice.
           
        }

        #region Properties

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets the hardware ids.
        /// </summary>
        /// <value>
        /// The hardware ids.
        /// </value>
        public List<string> HardwareIds { get; private set; }

        /// <summary>
        /// Gets the compatible ids.
        /// </summary>
        /// <value>
        /// The compatible ids.
        /// </value>
        public List<string> CompatibleIds { get; private set; }

        /// <summary>
        /// Gets or sets the class unique identifier.
        /// </summary>
        /// <value>
        /// The class unique identifier.
        /// </value>
        public string ClassGuid { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer.
        /// </summary>
        /// <value>
        /// The manufacturer.
        /// </value>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public uint Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is present.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is present; otherwise, <c>false</c>.
        /// </value>
        public bool IsPresent { get; set; }

        /// <summary>
        /// Gets or sets the parent_device_id.
        /// </summary>
        /// <value>
        /// The parent_device_id.
        /// </value>
        public string ParentDeviceId { get; set; }

        /// <summary>
        /// Gets or sets the children device ids.
        /// </summary>
        /// <value>
        /// The children device ids.
        /// </value>
        public List<string> ChildrenDeviceIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is removable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is removable; otherwise, <c>false</c>.
        /// </value>
        public bool IsRemovable { get; set; }

        /// <summary>
        /// Gets the drivers.
        /// </summary>
        /// <value>
        /// The drivers.
        /// </value>
        public List<MutableDriver> Drivers { get; private set; }

        /// <summary>
        /// Gets or sets the interop device.
        /// </summary>
        /// <value>
        /// The interop device.
        /// </value>
        public DSACoreInterop.Device InteropDevice { get; set; }

        /// <summary>
        /// Gets or sets the hw ids for comparison.
        /// </summary>
        /// <value>
        /// The hw ids for comparison.
        /// </value>
        public List<string> HardwareIdsForComparison { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is composite.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is composite; otherwise, <c>false</c>.
        /// </value>
        public bool IsComposite { get; set; }

        #endregion

        /// <summary>
        /// Commons the constructor.
        /// </summary>
        private void CommonConstructor()
        {
            // ChildrenDeviceIds and HardwareIdsForComparison have public setters, so a caller can
            // still replace them with null; Device would then fail when it wraps them.
            HardwareIds = new List<string>();
            CompatibleIds = new List<string>();
            ChildrenDeviceIds = new List<string>();
            Drivers = new List<MutableDriver>();

            HardwareIdsForComparison = new List<string>();
        }

        /// <summary>
        /// Loads the required fields.
        /// </summary>
        private void LoadRequiredFields()
        {
            //*****ASSUME NON-NULL******

            DeviceId = string.Copy(InteropDevice.DeviceId);
            // The class GUID may be absent, and stays null in that case instead of throwing;
            // DeviceId and HardwareIds are read with no such check.
            ClassGuid = InteropDevice.ClassGuidString != null ? string.Copy(InteropDevice.ClassGuidString) : null;

            foreach (var hardwareId in InteropDevice.HardwareIds)
            {
                // Each hardware ID is copied into its own string, and the order from the interop
                // device is kept.
                HardwareIds.Add(string.Copy(hardwareId));
            }
        }
    }
}
