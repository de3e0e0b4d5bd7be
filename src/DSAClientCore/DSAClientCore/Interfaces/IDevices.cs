using System.Collections.Generic;
using System.Threading.Tasks;
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
    /// <summary>
    /// Detects the devices a scan matches against the driver configurations, with their drivers
    /// (DeviceController).
    /// </summary>
    public interface IDevices
    {
        /// <summary>
        /// The devices whose hardware IDs the scan looks at (Intel and USB ones), with their
        /// drivers.
        /// </summary>
        Task<List<MutableDevice>> GetDevices();

        /// <summary>
        /// The storage devices (SCSI, and IDE too on Windows 7), with their drivers.
        /// </summary>
        Task<List<MutableDevice>> GetStorageDevices(bool isWindows7);
    }
}
