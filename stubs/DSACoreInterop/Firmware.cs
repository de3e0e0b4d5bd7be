// Stand-in for DSACoreInterop.Firmware (README, "Stand-ins"): reads the machine description's
// "Firmware" section.
namespace DSACoreInterop
{
    /// <summary>
    /// The system firmware queries.
    /// </summary>
    public class Firmware
    {
        /// <summary>
        /// Returns whether the machine booted through UEFI (false for a legacy BIOS boot).
        /// </summary>
        public bool IsRunningInUefiMode()
        {
            return Machine.Section("Firmware").Value.GetProperty("Uefi").GetBoolean();
        }

        /// <summary>
        /// Returns the number of PCI Express slots that the firmware lists.
        /// </summary>
        public uint GetPcieSlotCount()
        {
            return Machine.Section("Firmware").Value.GetProperty("PcieSlots").GetUInt32();
        }
    }
}
