/*
 * Decides which single resizable BAR message, if any, to report for this system. Detect enumerates
 * devices once, then follows the Arc path when a configured Arc id matches a present device, and
 * the non-Arc path otherwise. Each path runs its checks in order and returns at the first one that
 * settles the outcome, setting ShowMessage and MessageId. When no check sets a message,
 * ShowMessage keeps its default of false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using DSAArcDetect64.Models;
using static DSAArcDetect64.Models.Config;

namespace DSAArcDetect64
{
    public class ResizableBarDetection
    {
        private Config Config { get; set; }

        public ResizableBarDetection()
        {
            // Reads Rebar.json from the working directory, where the service writes the data's copy,
            // else from the executable folder; a missing file throws here.
            using (FileStream openStream = File.OpenRead(File.Exists(".\\Rebar.json") ? ".\\Rebar.json" : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rebar.json")))
            {
                this.Config = Config.LoadFromJsonStream(openStream);
            }
        }

        /// <summary>
        /// The output is created first, so the caller gets an object even when no message applies.
        /// </summary>
        public void Detect(out ArcOutput output, string oemName)
        {
            output = new ArcOutput();

            // Enumerate all devices by device ids provided in Config
            var availableDevices = new AvailableDevices();
            availableDevices.EnumerateDevices();

            var arcDevice = new ArcDevice(this.Config, availableDevices);
            bool arcPresent = arcDevice.IsArcDevicePresent(out var foundIds);

            // Arc Path
            if (arcPresent)
            {
                // ArcOutput creates FoundDeviceIds empty, so AddRange needs no null check here.
                output.FoundDeviceIds.AddRange(foundIds);
                output.ArcPresent = true;
                DetectWithArc(output, availableDevices);
            }
            // Non-Arc Path
            else
            {
                DetectWithoutArc(output, availableDevices, oemName);
            }
        }


        /// <summary>
        /// Checks run in order: OS, then the driver's resizable BAR query, then support, then
        /// enablement. The first failure decides the message; passing all of them leaves no
        /// message.
        /// </summary>
        private void DetectWithArc(ArcOutput output, AvailableDevices availableDevices)
        {
            var os = new Os();
            if (!os.IsCompatible())
            {
                output.ShowMessage = true;
                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.ArcOsNotCompatible;
                return;
            }

            var intelGraphicsDriver = new IntelGraphicsDriver();
            var driverRebarCheck = intelGraphicsDriver.CheckResizableBarStatus(out var isSupported, out var isEnabled, out var errorCode);
            // When the driver query itself fails, UEFI mode is checked to tell a non-UEFI boot
            // apart from a plain query error.
            if (!driverRebarCheck)
            {
                var firmware = new Firmware();
                if (!firmware.IsRunningInUefiMode())
                {
                    output.ShowMessage = true;
                    output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.ArcNotRunningInUefiMode;
                    return;
                }

                output.ShowMessage = true;
                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.ArcCheckResizableBarError;
                return;
            }
            if (!isSupported)
            {
                output.ShowMessage = true;
                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.ArcResizableBarNotSupported;
                return;
            }
            if (!isEnabled)
            {
                output.ShowMessage = true;
                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.ArcResizableBarNotEnabled;
                return;
            }
        }

        /// <summary>
        /// Mobile systems, and systems whose chipset is unsupported or supported but not desktop,
        /// end with no message. Non-Intel processors get CheckAmdPlatform, a 600-series match gets
        /// IntelArcReady, and desktop platforms go on to the OEM table.
        /// </summary>
        private void DetectWithoutArc(ArcOutput output, AvailableDevices availableDevices, string oemName)
        {
            var formFactor = new FormFactor();
            if (formFactor.IsMobile())
            {
                output.IsMobileFormFactor = true;
                return;
            }

            var processor = new Processor(this.Config);
            var isIntelProcessor = processor.IsIntelProcessor(out var vendor, out var brand, out var family, out var model);
            // The vendor is recorded before the Intel check so it appears in the output either
            // way.
            output.ProcessorVendor = vendor;
            if (!isIntelProcessor)
            {
                output.ShowMessage = true;
                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.CheckAmdPlatform;
                return;
            }

            var chipset = new Chipset(this.Config, availableDevices);
            // Has it been updated and ready for Arc.
            var is12thGen = chipset.Is12thGenChipset(out var matchedChipsetDevices);
            if (is12thGen)
            {
                output.ChipsetDevices = matchedChipsetDevices.Select(o => o.Description).ToList();
                output.ShowMessage = true;
                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.IntelArcReady;
                return;
            }

            // Is this OEM definitively compatible or not supported?
            OemCompatibilityConfig oemCompatibility = null;
            if (!string.IsNullOrWhiteSpace(oemName))
            {
                // OEM names compare case-insensitively. SingleOrDefault throws if two entries
                // share the name and gives null when none matches.
                oemCompatibility = this.Config.OemCompatibility.SingleOrDefault(o => String.Compare(o.Name, oemName, ignoreCase: true) == 0);
            }

            // Supported Intel Chipset
            var isSupportedChipset = chipset.IsSupportedChipset(out matchedChipsetDevices, out var chipsetSeries, out var isDesktop);
            if (isSupportedChipset)
            {
                output.ChipsetDevices = matchedChipsetDevices.Select(o => o.Description).ToList();
                if (!isDesktop)
                {
                    // if not desktop do nothing at this time
                    return;
                }
                else
                {
                    // Without an OEM entry or a chipset series, the switch is skipped and the
                    // result is CheckPlatformError.
                    if (oemCompatibility != null && !String.IsNullOrWhiteSpace(chipsetSeries))
                    {
                        // A missing series entry yields null, which the default case treats like
                        // Never. Example: if the OEM's entry for series "S1" is 3 (Yes) and "S1"
                        // is detected, the message is PlatformFwUpdateAvailable.
                        var rebarSupportedType = oemCompatibility.ChipsetCompatibility.SingleOrDefault(o => String.Compare(o.Series, chipsetSeries, ignoreCase: true) == 0)?.ReBarSupported;
                        switch (rebarSupportedType)
                        {
                            // Never breaks out of the switch rather than returning, so it ends in
                            // CheckPlatformError.
                            case ReBarSupported.Never:
                                break;
                            case ReBarSupported.No:
                                output.ShowMessage = true;
                                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.PlatformFwOnOdm;
                                return;
                            case ReBarSupported.Partial:
                                output.ShowMessage = true;
                                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.PlatformFwWithoutReBar;
                                return;
                            case ReBarSupported.Yes:
                                output.ShowMessage = true;
                                output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.PlatformFwUpdateAvailable;
                                return;
                            default:
                                // empty by design
                                break;
                        }
                    }

                }
            }
            else
            {
                return;
            }

            // Reached only for desktop platforms on a supported chipset whose OEM table gave no
            // specific message.
            output.ShowMessage = true;
            output.MessageId = Intel.DSA.CommonCore.Rules.Enums.MessageIds.CheckPlatformError;
            return;
        }
    }//class
}//namespace
