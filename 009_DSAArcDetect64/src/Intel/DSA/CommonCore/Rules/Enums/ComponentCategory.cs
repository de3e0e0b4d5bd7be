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
        OtherDownloads = 13
    }

}
