using System;
using System.Linq;

namespace DSAClientCore.Models
{
    /// <summary>
    /// An Intel SSD found among the storage devices, with its installed firmware version (what a
    /// firmware update is built for).
    /// </summary>
    public class DetectedIntelSsd
    {
        private const string SCSI_DISK_PREFIX = @"SCSI\Disk";
        private const int SCSI_VENDOR_LENGTH = 8;
        private const int SCSI_PRODUCT_LENGTH = 16;

        /// <summary>
        /// Holds the SSD's storage device and its firmware version.
        /// </summary>
        public DetectedIntelSsd(Device device, string installedFirmwareVersion)
        {
            Device = device;
            InstalledFirmwareVersion = installedFirmwareVersion;
        }

        /// <summary>
        /// The SSD's storage device.
        /// </summary>
        public Device Device { get; }

        /// <summary>
        /// The name the SSD is shown with.
        /// </summary>
        public string DeviceNameDisplay => Device.Name;

        /// <summary>
        /// The firmware version the SSD runs.
        /// </summary>
        public string InstalledFirmwareVersion { get; }

        /// <summary>
        /// The SSD's model: the product identification of its SCSI hardware id
        /// ("SCSI\Disk" + vendor in 8 characters + product in 16, padded with '_'), e.g.
        /// "SSDSC2KW512G8" from "SCSI\DiskINTEL___SSDSC2KW512G8___LHF0".
        /// </summary>
        /// <exception cref="InvalidOperationException">The device has no SCSI disk hardware id.</exception>
        public string GetModel()
        {
            string hardwareId = Device.HardwareIds.First(id => id.StartsWith(SCSI_DISK_PREFIX, StringComparison.OrdinalIgnoreCase) &&
                id.Length >= SCSI_DISK_PREFIX.Length + SCSI_VENDOR_LENGTH + SCSI_PRODUCT_LENGTH);
            return hardwareId.Substring(SCSI_DISK_PREFIX.Length + SCSI_VENDOR_LENGTH, SCSI_PRODUCT_LENGTH).Replace('_', ' ').Trim();
        }
    }
}
