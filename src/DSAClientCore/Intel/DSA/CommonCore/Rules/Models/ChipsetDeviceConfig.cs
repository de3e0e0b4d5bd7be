/*
 * One device id to substring-match, its display description and a desktop flag.
 */
namespace Intel.DSA.CommonCore.Rules.Models;

public class ChipsetDeviceConfig
{
    public string Description { get; set; }

    public string DeviceId { get; set; }

    public bool Desktop { get; set; }
}
