/*
 * Runs DSAArcDetect64 in a child dotnet process against a machine described in JSON, and checks
 * what it prints. Each case builds the machine with Machine and hands it to Run. Run writes the
 * machine into a fresh temporary working directory beside a copy of Rebar.json, points DSA_MACHINE
 * at it, preloads libmachineos.so and returns standard output. The theory parses that output as
 * ArcOutput JSON and checks the message id of the first failing check, the devices found and the
 * form factor. The fact checks the one-line-per-check text of the verbose mode.
 */
using System.Diagnostics;
using System.Text;
using System.Text.Json.Nodes;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using Xunit;

namespace DSA.Tests.ArcDetect
{
    /// <summary>
    /// DSAArcDetect64 run as its user runs it: in a working directory that holds `.\Rebar.json`
    /// (the shipped configuration), on a machine description made for each case (DSA_MACHINE),
    /// with the machine's Windows version reported through libmachineos.so.
    /// </summary>
    public class ResizableBarDetectionTests
    {
        /// <summary>
        /// Device parts of PCI ids. Machine builds full vendor-8086 ids around them, and the
        /// program reports the part back in FoundDeviceIds.
        /// </summary>
        private const string ArcA770 = "DEV_56A0";
        private const string Z690 = "DEV_7A84";
        private const string B560 = "DEV_4387";
        private const string HM570 = "DEV_438B";
        /// <summary>
        /// A Windows version that passes the OS check. The first theory case uses 6.1.7601 instead,
        /// which yields ArcOsNotCompatible.
        /// </summary>
        private const string Win10 = "10.0.19045";

        /// <summary>
        /// Columns in order: Arc device, OS version, UEFI, driver answer, battery, processor
        /// vendor, chipset device, OEM argument, expected message id and expected chipset
        /// description.
        /// </summary>
        [Theory]
        // With an Arc card: OS, then the driver's answer, then resizable BAR supported and enabled.
        [InlineData(ArcA770, "6.1.7601", true, "enabled", false, "GenuineIntel", B560, null, MessageIds.ArcOsNotCompatible, null)]
        [InlineData(ArcA770, Win10, false, "error", false, "GenuineIntel", B560, null, MessageIds.ArcNotRunningInUefiMode, null)]
        [InlineData(ArcA770, Win10, true, "error", false, "GenuineIntel", B560, null, MessageIds.ArcCheckResizableBarError, null)]
        [InlineData(ArcA770, Win10, true, null, false, "GenuineIntel", B560, null, MessageIds.ArcCheckResizableBarError, null)]
        [InlineData(ArcA770, Win10, true, "unsupported", false, "GenuineIntel", B560, null, MessageIds.ArcResizableBarNotSupported, null)]
        [InlineData(ArcA770, Win10, true, "disabled", false, "GenuineIntel", B560, null, MessageIds.ArcResizableBarNotEnabled, null)]
        [InlineData(ArcA770, Win10, true, "enabled", false, "GenuineIntel", B560, null, MessageIds.None, null)]
        // Without one: form factor, processor vendor, a 600-series chipset, then the OEM's entry.
        [InlineData(null, Win10, true, null, true, "GenuineIntel", Z690, null, MessageIds.None, null)]
        [InlineData(null, Win10, true, null, false, "AuthenticAMD", null, null, MessageIds.CheckAmdPlatform, null)]
        [InlineData(null, Win10, true, "unsupported", false, "GenuineIntel", Z690, "Contoso", MessageIds.IntelArcReady, "Intel Z690 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", B560, "Contoso", MessageIds.PlatformFwUpdateAvailable, "Intel B560 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", B560, "fabrikam", MessageIds.PlatformFwWithoutReBar, "Intel B560 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", B560, "Northwind", MessageIds.PlatformFwOnOdm, "Intel B560 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", B560, "Unlisted", MessageIds.CheckPlatformError, "Intel B560 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", B560, null, MessageIds.CheckPlatformError, "Intel B560 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", HM570, "Contoso", MessageIds.None, "Intel HM570 Chipset")]
        [InlineData(null, Win10, true, null, false, "GenuineIntel", "DEV_A382", "Contoso", MessageIds.None, null)]
        public void JsonReportsTheFirstCheckThatFails(string? arcDevice, string osVersion, bool uefi, string? resizableBar,
            bool battery, string vendor, string? chipsetDevice, string? oem, MessageIds expected, string? chipsetDescription)
        {
            var machine = Machine(arcDevice, osVersion, uefi, resizableBar, battery, vendor, chipsetDevice);
            // With an OEM, the program also gets a data URL and the OEM name. For a B560 machine
            // the name picks the message: Contoso gives PlatformFwUpdateAvailable, and Unlisted or
            // no OEM gives CheckPlatformError.
            var arguments = oem == null ? new[] { "json" } : new[] { "json", "https://127.0.0.1/data", oem };

            var stdout = Run(machine, arguments);

            ArcOutput output;
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(stdout)))
            {
                output = ArcOutput.LoadFromJsonStream(stream);
            }
            Assert.Equal(expected, output.MessageId);
            // A message is shown exactly when the id is not None, so the passing cases expect
            // ShowMessage false.
            Assert.Equal(expected != MessageIds.None, output.ShowMessage);
            Assert.Equal(arcDevice != null, output.ArcPresent);
            // The program reports only the Arc card, not the chipset, as a found device id.
            Assert.Equal(arcDevice == null ? new string[0] : new[] { arcDevice }, output.FoundDeviceIds);
            Assert.Equal(battery, output.IsMobileFormFactor);
            // Null, not an empty array, is expected whenever no chipset description is given: the
            // Arc cases, the AMD case and the DEV_A382 case.
            Assert.Equal(chipsetDescription == null ? null : new[] { chipsetDescription }, output.ChipsetDevices);
        }

        [Fact]
        public void VerbosePrintsOneLinePerCheck()
        {
            // Z690 with a disabled resizable BAR on a desktop, so every check up to the last
            // prints a passing value.
            var machine = Machine(ArcA770, Win10, true, "disabled", false, "GenuineIntel", Z690);

            var lines = Run(machine, new[] { "verbose" }).Split('\n', StringSplitOptions.RemoveEmptyEntries);

            // [0x6 0x97] is Family 6 and Model 151 in hex. PCIe Slots comes from
            // Firmware.PcieSlots. OEM is empty because no OEM argument is passed. The final line
            // is 40 dashes.
            Assert.Equal(new[]
            {
                "OEM: ",
                "OS Compatibility: True",
                "UEFI Boot Mode: True",
                "Is Mobile Form Factor: False",
                "PCIe Slots: 2",
                "Supported Chipset: True (Intel Z690 Chipset) - Desktop: True",
                "Supported Processor: True (GenuineIntel: Test CPU [0x6 0x97])",
                "Arc Device Present: True (DEV_56A0)",
                "Resizable bar supported: True",
                "Resizable bar enabled: False",
                new string('-', 40)
            }, lines);
        }

        /// <summary>
        /// A desktop of the given parts; resizableBar is what the graphics driver answers:
        /// "enabled", "disabled", "unsupported", "error" (the query fails), or null (no driver).
        /// </summary>
        private static JsonObject Machine(string arcDevice, string osVersion, bool uefi, string resizableBar,
            bool battery, string vendor, string chipsetDevice)
        {
            var devices = new JsonArray();
            foreach (var id in new[] { arcDevice, chipsetDevice })
            {
                if (id != null)
                {
                    // For DEV_56A0 the instance id ends in &56A0, since Substring(4) drops "DEV_".
                    // The hardware ids list the id with and then without its SUBSYS and REV parts.
                    devices.Add(new JsonObject
                    {
                        ["DeviceId"] = $"PCI\\VEN_8086&{id}&SUBSYS_00000000&REV_01\\3&11583659&0&{id.Substring(4)}",
                        ["HardwareIds"] = new JsonArray($"PCI\\VEN_8086&{id}&SUBSYS_00000000&REV_01", $"PCI\\VEN_8086&{id}"),
                        ["IsPresent"] = true
                    });
                }
            }
            var machine = new JsonObject
            {
                ["Os"] = new JsonObject { ["Version"] = osVersion },
                ["Firmware"] = new JsonObject { ["Uefi"] = uefi, ["PcieSlots"] = 2 },
                ["Battery"] = new JsonObject { ["Present"] = battery },
                ["Processor"] = new JsonObject { ["Vendor"] = vendor, ["Brand"] = "Test CPU", ["Family"] = 6, ["Model"] = 151 },
                ["Devices"] = devices
            };
            // Leaving out GraphicsDriver is how a null answer models a machine with no driver.
            if (resizableBar != null)
            {
                // "error" yields supported true, enabled false and a nonzero error code.
                // "unsupported" yields supported false.
                machine["GraphicsDriver"] = new JsonObject
                {
                    ["ResizableBarSupported"] = resizableBar != "unsupported",
                    ["ResizableBarEnabled"] = resizableBar == "enabled",
                    ["ErrorCode"] = resizableBar == "error" ? 31 : 0
                };
            }
            return machine;
        }

        /// <summary>
        /// Runs the program with the arguments in a new working directory that holds the shipped
        /// configuration under the name the code opens, and returns what it prints.
        /// </summary>
        private static string Run(JsonObject machine, string[] arguments)
        {
            var programDirectory = AppContext.BaseDirectory;
            var workingDirectory = Directory.CreateTempSubdirectory("arcdetect-").FullName;
            try
            {
                // Off Windows the backslash is an ordinary character, so the copy's file name is
                // literally .\Rebar.json, the name the program opens relative to its working
                // directory.
                File.Copy(Path.Combine(programDirectory, "Rebar.json"), Path.Combine(workingDirectory, ".\\Rebar.json"));
                var machinePath = Path.Combine(workingDirectory, "machine.json");
                File.WriteAllText(machinePath, machine.ToJsonString());

                // Uses the dotnet host that runs the tests when DOTNET_HOST_PATH names it, and
                // otherwise "dotnet" from the PATH.
                var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
                {
                    WorkingDirectory = workingDirectory,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                start.ArgumentList.Add(Path.Combine(programDirectory, "DSAArcDetect64.dll"));
                foreach (var argument in arguments)
                {
                    start.ArgumentList.Add(argument);
                }
                start.Environment["DSA_MACHINE"] = machinePath;
                start.Environment["LD_PRELOAD"] = Path.Combine(programDirectory, "libmachineos.so");

                using (var process = Process.Start(start))
                {
                    // Standard error is drained asynchronously while standard output is read.
                    // Otherwise a child that fills the unread pipe would block, and ReadToEnd
                    // would never return.
                    var stderr = process.StandardError.ReadToEndAsync();
                    var stdout = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    // On a nonzero exit, the failure message carries both outputs.
                    Assert.True(process.ExitCode == 0, stdout + stderr.Result);
                    return stdout;
                }
            }
            finally
            {
                // Removed recursively even when the run or an assertion throws, so no case leaves
                // its machine file behind.
                Directory.Delete(workingDirectory, true);
            }
        }
    }
}
