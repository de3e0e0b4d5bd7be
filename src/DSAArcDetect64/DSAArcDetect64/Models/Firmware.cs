namespace DSAArcDetect64.Models
{
    /// <summary>
    /// Wraps the native firmware queries.
    /// </summary>
    public class Firmware
    {
        protected DSACoreInterop.Firmware FirmwareInterop { get; set; }

        public Firmware()
        {
            FirmwareInterop = new DSACoreInterop.Firmware();
        }

        /// <summary>
        /// Returns an indication whether the system was booted using UEFI.
        /// </summary>
        /// <returns></returns>
        public bool IsRunningInUefiMode()
        {
            return FirmwareInterop.IsRunningInUefiMode();
        }

        /// <summary>
        /// Returns a count of the PCI slots that are available for use.
        /// </summary>
        /// <returns></returns>
        public uint GetPcieSlotCount()
        {
            return FirmwareInterop.GetPcieSlotCount();
        }
    }
}
