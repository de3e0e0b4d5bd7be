/*
 * Defines the component categories with fixed numeric values; three members carry a
 * System.ComponentModel Description giving display text that differs from the member name.
 */
using System.ComponentModel;

namespace Intel.DSA.CommonCore.Rules.Enums
{
    /// <summary>
    /// Explicit values start at 1, so 0 is not a valid category.
    /// </summary>
    public enum ComponentCategory
    {
        Audio = 1,
        BIOS = 2,
        Bluetooth = 3,
        Chipset = 4,
        /// <summary>
        /// Install.GetUpdateResult looks up scan categories by this member's ToString name, so
        /// renaming it changes that lookup key.
        /// </summary>
        Graphics = 5,
        Infrared = 6,
        LAN = 7,
        ME = 8,
        [Description("RAID/Storage")]
        RAID = 9,
        USB = 10,
        Wireless = 11,
        [Description("Other Drivers")]
        OtherDrivers = 12,
        [Description("Other Downloads")]
        OtherDownloads = 13,
        Driver = 14,
        Computer = 15,
        Network = 16,
        Memory = 17,
        PcbotherThanCpu = 18,
        Security = 19,
        Storage = 20,
        UCM = 21,
        UsbControllerPcieBus = 22,
        UsbControllerPcieBusPcieSlot = 23,
        UsbDevices = 24
    }

}
