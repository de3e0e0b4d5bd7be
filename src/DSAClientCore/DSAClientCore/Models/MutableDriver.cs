using System;

namespace DSAClientCore.Models
{
    /// <summary>
    /// Class that represents a driver.
    /// </summary>
    public class MutableDriver
    {
        #region Properties

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the release date.
        /// </summary>
        /// <value>
        /// The release date.
        /// </value>
        public DateTime ReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets the inf file.
        /// </summary>
        /// <value>
        /// The inf file.
        /// </value>
        public string InfFile { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public Version Version { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer.
        /// </summary>
        /// <value>
        /// The manufacturer.
        /// </value>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device has this driver installed.
        /// </summary>
        /// <value>
        /// <c>true</c> if device has this driver installed; otherwise, <c>false</c>.
        /// </value>
        public bool IsInstalled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the inf contains OemCustomizedNoDetect attributes (INF v1.1 only).
        /// </summary>
        /// <value>
        /// <c>true</c> if the inf contains OemCustomizedNoDetect attributes; otherwise, <c>false</c>.
        /// </value>
        public bool? IsOemCustomizedNoDetect { get; set; }

        #endregion
    }
}
