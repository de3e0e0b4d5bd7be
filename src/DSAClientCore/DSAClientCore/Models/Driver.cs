using System;
using System.Runtime.Serialization;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Class that represents a driver.
    /// </summary>
    [DataContract]
    public class Driver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Driver" /> class.
        /// </summary>
        /// <param name="driver">The driver.</param>
        public Driver(MutableDriver driver)
        {
            // Copies every field from the MutableDriver; the argument must be non-null. Version is
            // a reference type and is shared, not copied.
            Description = driver.Description;
            ReleaseDate = driver.ReleaseDate;
            InfFile = driver.InfFile;
            Version = driver.Version;
            Manufacturer = driver.Manufacturer;
            IsInstalled = driver.IsInstalled;
            IsOemCustomizedNoDetect = driver.IsOemCustomizedNoDetect;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the release date.
        /// </summary>
        /// <value>
        /// The release date.
        /// </value>
        [DataMember]
        public DateTime ReleaseDate { get; private set; }

        /// <summary>
        /// Gets the inf file.
        /// </summary>
        /// <value>
        /// The inf file.
        /// </value>
        [DataMember]
        public string InfFile { get; private set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [DataMember]
        public Version Version { get; private set; }

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        /// <value>
        /// The manufacturer.
        /// </value>
        [DataMember]
        public string Manufacturer { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device has this driver installed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the device has this driver installed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsInstalled { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the inf contains OemCustomizedNoDetect attributes (INF v1.1 only).
        /// </summary>
        /// <value>
        /// <c>true</c> if the inf contains OemCustomizedNoDetect attributes; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? IsOemCustomizedNoDetect { get; set; }
    }
}
