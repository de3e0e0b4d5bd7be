/*
 * Prints a readable report of each check in a fixed order: OEM name, OS compatibility, UEFI boot,
 * mobile form factor, PCIe slot count, supported chipset, processor, Arc devices, then the
 * driver's resizable BAR status. Unlike the JSON mode, it reports every result instead of stopping
 * at the first deciding check. It loads Rebar.json before anything reads Config.
 */
using System;
using System.Linq;
using DSAArcDetect64.Models;

namespace DSAArcDetect64.Output
{
    public class VerboseOutput : OutputBase
    {
        public VerboseOutput(Uri dataUri, string oemName) : base(dataUri, oemName) { }

        public override void RunDetection()
        {
            LoadConfig();

            // Is this an OEM wanting more specific results about their configuration
            System.Console.WriteLine("OEM: " + this.OemName);

            Os os = new()
            {
            };
            System.Console.WriteLine($"OS Compatibility: {os.IsCompatible()}");

            Firmware firmware = new()
            {
            };
            System.Console.WriteLine($"UEFI Boot Mode: {firmware.IsRunningInUefiMode()}");

            FormFactor formFactor = new FormFactor();
            System.Console.WriteLine($"Is Mobile Form Factor: {formFactor.IsMobile()}");

            System.Console.WriteLine($"PCIe Slots: {firmware.GetPcieSlotCount()}");

            // One enumeration is shared by the chipset and Arc checks so both see the same device
            // list.
            var availableDevices = new AvailableDevices();
            availableDevices.EnumerateDevices();

            var chipset = new Chipset(Config, availableDevices);
            var isChipsetCompatible = chipset.IsSupportedChipset(out var matchedChipsetDevices, out var chipsetSeries, out var isDesktop);
            System.Console.WriteLine($"Supported Chipset: {isChipsetCompatible} ({String.Join(", ", matchedChipsetDevices.Select(o => o.Description).ToList())}) - Desktop: {isDesktop}");

            var processor = new Processor(this.Config);
            var isIntelProcessor = processor.IsIntelProcessor(out var vendor, out var brand, out var family, out var model);
            // Family and model print as unpadded hexadecimal, so family 6 and model 151 show as
            // 0x6 0x97.
            System.Console.WriteLine($"Supported Processor: {isIntelProcessor} ({vendor}: {brand} [0x{family:X} 0x{model:X}])");

            var arcDevice = new ArcDevice(Config, availableDevices);
            var arcPresent = arcDevice.IsArcDevicePresent(out var foundDeviceIds);
            System.Console.WriteLine($"Arc Device Present: {arcPresent} ({String.Join(", ", foundDeviceIds)})");

            var intelGraphicsDriver = new IntelGraphicsDriver();
            var driverRebarCheck = intelGraphicsDriver.CheckResizableBarStatus(out var isSupported, out var isEnabled, out var errorCode);
            if (driverRebarCheck)
            {
                System.Console.WriteLine($"Resizable bar supported: {isSupported}");
                System.Console.WriteLine($"Resizable bar enabled: {isEnabled}");
            }
            else
            {
                // X8 pads to eight hex digits, so error code 5 prints as 0x00000005 and -1 as
                // 0xFFFFFFFF.
                System.Console.WriteLine($"Failed to check graphics driver for resizable bar status. Error 0x{errorCode:X8}");
            }

            System.Console.WriteLine(@"----------------------------------------");
        }
    }
}
