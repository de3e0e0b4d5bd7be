/*
 * One chipset series by name, with the device ids that identify it.
 */
using System.Collections.Generic;

namespace Intel.DSA.CommonCore.Rules.Models;

public class ChipsetConfig
{
    public string Name { get; set; }

    public List<ChipsetDeviceConfig> Devices { get; set; }
}
