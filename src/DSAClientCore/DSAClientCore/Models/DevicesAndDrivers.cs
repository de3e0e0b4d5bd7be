using System.Collections.Generic;

namespace DSAClientCore.Models
{
    /// <summary>
    /// The devices of the computer.
    /// </summary>
    public class DevicesAndDrivers
    {
        /// <summary>
        /// Gets or sets the categories, keyed by name (e.g. Graphics).
        /// </summary>
        public Dictionary<string, Category> Categories { get; set; }
    }

    /// <summary>
    /// The devices of one category.
    /// </summary>
    public class Category
    {
        public string Name { get; set; }

        public List<DeviceDetails> Devices { get; set; }
    }
}
