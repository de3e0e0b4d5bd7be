using System.Collections.Generic;

namespace DSAClientCore.Models
{
    /// <summary>
    /// A part of the computer as the scan results show it: its name, its properties and the
    /// update that applies to it.
    /// </summary>
    public class ComponentDetails
    {
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the update matched to the component (the newest or most urgent one), empty
        /// when none matched.
        /// </summary>
        public List<int> UpdateIds { get; set; }

        public UpdateStatus UpdateStatus { get; set; }

        /// <summary>
        /// Gets or sets whether a matched update is installed already.
        /// </summary>
        public bool UpToDate { get; set; }

        /// <summary>
        /// Gets or sets the component's properties.
        /// </summary>
        public List<AttributeDetails> Attributes { get; set; }
    }

    /// <summary>
    /// A property of a component, e.g. a driver's version.
    /// </summary>
    public class AttributeDetails
    {
        /// <summary>
        /// Gets or sets the group the property is shown in (e.g. DriverDetails).
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the translated name.
        /// </summary>
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the key the name was translated from.
        /// </summary>
        public string ResourceKey { get; set; }
    }

    /// <summary>
    /// A device of the computer.
    /// </summary>
    public class DeviceDetails : ComponentDetails
    {
        public bool IsIntelDevice { get; set; }

        /// <summary>
        /// Gets or sets the version of the installed driver, or null.
        /// </summary>
        public string CurrentDriverVersion { get; set; }

        /// <summary>
        /// Gets or sets the devices under this one (e.g. the disks of a controller).
        /// </summary>
        public List<DeviceDetails> Children { get; set; }
    }

    /// <summary>
    /// A program found on the computer.
    /// </summary>
    public class IntelSoftware : ComponentDetails
    {
    }
}
