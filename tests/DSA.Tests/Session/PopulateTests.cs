/*
 * Runs one scan over a configuration data package built in memory and checks which updates the
 * scan offers. Each case writes a machine description with its own Wi-Fi driver version and points
 * DSA_MACHINE at it. It then creates a session, wires up the device list, and hands the zipped
 * package to Initialize. Populate follows, reading the same settings the session was created over.
 * MakeConfigurationData zips eight entries of JSON, XML and an assembly, and MakeRulesAssembly
 * supplies the empty rules assembly among them. Dispose clears the process-wide variable and
 * removes the files each case made.
 */
using System.IO.Compression;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using DSAClientCore;
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Session;
using DSAClientCore.Models;
using DSACoreInterop;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Xunit;

namespace DSA.Tests.Session
{
    /// <summary>
    /// A scan (PopulateSessionController.Populate on a new session) over a small configuration
    /// data package made here: a graphics driver package and a Wi-Fi driver package, both for
    /// Windows 11 64-bit. The PC (a machine description of its own, DSA_MACHINE) has the graphics
    /// device with an older driver and the Wi-Fi device with the package's driver, a newer one or
    /// an older one; its devices, as the interop stand-in gives them, are the scan's device list
    /// through DevicesSource.SetEnumerateDevices. Settings and the DSA directory are the test's
    /// own (DSA_REGISTRY; the DSA directory fallback under SystemRoot); those variables are the
    /// process's, so the test runs in the registry collection.
    /// </summary>
    [Collection("Registry")]
    public class PopulateTests : IDisposable
    {
        /// <summary>
        /// The Wi-Fi driver's Version is the placeholder WIFI_DRIVER_VERSION, which each case
        /// replaces before writing the file. The graphics driver stays at 31.0.101.4091.
        /// Backslashes are doubled for JSON, so the parsed device ids have single ones.
        /// </summary>
        internal const string Machine = """
            {
              "Os": {"Version": "10.0.22631", "Server": false},
              "Devices": [
                {"DeviceId": "PCI\\VEN_8086&DEV_46A6&SUBSYS_30508086&REV_0C\\3&11583659&0&10", "ClassGuid": "{4d36e968-e325-11ce-bfc1-08002be10318}",
                 "HardwareIds": ["PCI\\VEN_8086&DEV_46A6&SUBSYS_30508086&REV_0C", "PCI\\VEN_8086&DEV_46A6&SUBSYS_30508086", "PCI\\VEN_8086&DEV_46A6"],
                 "Name": "Intel(R) Iris(R) Xe Graphics", "IsPresent": true,
                 "Drivers": [{"Description": "Intel(R) Iris(R) Xe Graphics", "InfFile": "oem12.inf", "Manufacturer": "Intel Corporation", "Version": "31.0.101.4091", "ReleaseDate": "2023-01-30", "IsInstalled": true}]},
                {"DeviceId": "PCI\\VEN_8086&DEV_2725&SUBSYS_00248086&REV_1A\\4&2A0B5C4&0&00E4", "ClassGuid": "{4d36e972-e325-11ce-bfc1-08002be10318}",
                 "HardwareIds": ["PCI\\VEN_8086&DEV_2725&SUBSYS_00248086&REV_1A", "PCI\\VEN_8086&DEV_2725&SUBSYS_00248086", "PCI\\VEN_8086&DEV_2725"],
                 "Name": "Intel(R) Wi-Fi 6E AX210 160MHz", "IsPresent": true,
                 "Drivers": [{"Description": "Intel(R) Wi-Fi 6E AX210 160MHz", "InfFile": "oem40.inf", "Manufacturer": "Intel Corporation", "Version": "WIFI_DRIVER_VERSION", "ReleaseDate": "2024-01-10", "IsInstalled": true}]}
              ],
              "Wmi": {
                "Win32_ComputerSystem": [{"Name": "CT-14-PC", "Manufacturer": "Contoso", "Model": "CT-14"}],
                "Win32_BaseBoard": [{"Tag": "Base Board", "Manufacturer": "Contoso", "Product": "CT-14"}],
                "Win32_OperatingSystem": [{"Name": "Microsoft Windows 11 Pro", "Caption": "Microsoft Windows 11 Pro", "Version": "10.0.22631"}]
              }
            }
            """;

        /// <summary>
        /// This is the one operating system that both packages' files list. The session's detected
        /// build 22631 is at least its MinimumBuild 22000, and both are 64-bit and not server.
        /// </summary>
        private const string OperatingSystems = """
            [{"DsaId": "w11x64", "Name": "Windows 11 64-bit", "Version": "10.0", "MinimumBuild": 22000, "Is64Bit": true, "IsServer": false}]
            """;

        // Graphics (category 5) and Wireless (11), detected by hardware id (detection type 0);
        // the graphics versions compare on their last two fields, the Wi-Fi ones on all.
        private const string SoftwareConfigurations = """
            [
              {"InstallOptions": "-s", "Components": [{"RevisionDate": null, "DetectionValues": ["VEN_8086&DEV_46A6"], "OperatingSystemOverrides": [], "Category": 5, "Version": null, "VersionComparisonMask": "x.x.#.#", "DetectionType": 0, "VersionDisplayMask": null, "DchDriver": false, "ManifestId": 0}],
               "Details": "Intel graphics driver", "ExtendedDetails": "", "Files": [{"Url": "https://downloads.example/gfx_win_101.4502.exe", "Hash": "5D41402ABC4B2A76B9719D911017C592", "Size": 1000, "OperatingSystems": ["w11x64"]}],
               "Name": "Intel Graphics Driver", "IntelSystemOnly": false, "ForceReboot": false, "Id": 101, "DisplayReleaseDate": "\/Date(1687305600000)\/", "Version": "31.0.101.4502", "IsCritical": false,
               "AllowSilentInstallation": true, "AllowAutomaticInstallation": true, "Url": "https://www.example/101", "GroupId": "graphics", "BoardNumbers": [], "IsBeta": false, "ModelNumbers": []},
              {"InstallOptions": "-s", "Components": [{"RevisionDate": null, "DetectionValues": ["VEN_8086&DEV_2725"], "OperatingSystemOverrides": [], "Category": 11, "Version": null, "VersionComparisonMask": null, "DetectionType": 0, "VersionDisplayMask": null, "DchDriver": false, "ManifestId": 0}],
               "Details": "Intel Wi-Fi driver", "ExtendedDetails": "", "Files": [{"Url": "https://downloads.example/WiFi-23.30.0-Driver64-Win10-Win11.exe", "Hash": "7D793037A0760186574B0282F2F435E7", "Size": 2000, "OperatingSystems": ["w11x64"]}],
               "Name": "Intel Wireless Wi-Fi Driver", "IntelSystemOnly": false, "ForceReboot": false, "Id": 202, "DisplayReleaseDate": "\/Date(1704844800000)\/", "Version": "23.30.0.6", "IsCritical": false,
               "AllowSilentInstallation": true, "AllowAutomaticInstallation": true, "Url": "https://www.example/202", "GroupId": "wireless", "BoardNumbers": [], "IsBeta": false, "ModelNumbers": []}
            ]
            """;

        /// <summary>
        /// A fresh temporary folder for each test case, since xUnit constructs the class once per
        /// case. It holds machine.json and is deleted with its contents in Dispose.
        /// </summary>
        private readonly string _root = Directory.CreateTempSubdirectory("dsa-populate-").FullName;
        /// <summary>
        /// Owned by this instance and disposed in Dispose.
        /// </summary>
        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();

        public void Dispose()
        {
            // Cleared first because the variable is process-wide; a later test in the collection
            // would otherwise read a machine file that is about to be deleted.
            Environment.SetEnvironmentVariable("DSA_MACHINE", null);
            _dsaDirectory.Dispose();
            // The delete is recursive, so machine.json goes with the folder.
            Directory.Delete(_root, true);
        }

        [Theory]
        [InlineData("23.30.0.6", new[] { 101 })]
        [InlineData("23.40.0.2", new[] { 101 })]
        [InlineData("23.20.0.4", new[] { 101, 202 })]
        public async Task OlderDriversGetTheirPackageAsAnUpdate(string wifiDriverVersion, int[] expectedUpdateIds)
        {
            string machineFile = Path.Combine(_root, "machine.json");
            // Only the Wi-Fi version differs between cases; the rest of the description is the
            // constant as written.
            File.WriteAllText(machineFile, Machine.Replace("WIFI_DRIVER_VERSION", wifiDriverVersion));
            Environment.SetEnvironmentVariable("DSA_MACHINE", machineFile);
            var settings = new SettingsController();
            var logging = new NoLogging();
            // A process-wide static, given a new controller over this test's logging on each run.
            DsaApp.InstallHistory = new InstallHistoryController(logging, Global.Telemetry, Global.Localization);
            // Matches the package's w11x64 entry: version 10.0, build 22631 above its minimum of
            // 22000, 64-bit, not server.
            var detectedOperatingSystem = new DetectedOperatingSystem { Version = "10.0", Build = 22631, Is64Bit = true, IsServer = false };
            using var session = new SessionController(new Version(1, 0, 0, 0), new FileSystemSafetyController(new FileSystemController()), Global.Localization, logging);
            // The session and the later Populate call read the same SettingsController, here
            // through the cache wrapper.
            session.Create(UserLanguage.En, new CachedSettingsController(settings), detectedOperatingSystem);

            var devicesSource = new DevicesSource();
            // Each enumerated device is wrapped as a MutableDevice, and the errors collection the
            // caller supplies goes to the enumerator unchanged.
            devicesSource.SetEnumerateDevices(errors => new DeviceEnumerator().EnumerateDevices(errors).Select(device => new MutableDevice(device)).ToList());
            var populate = new PopulateSessionController(session, logging, false)
            {
                Devices = new DeviceController { DevicesSource = devicesSource }
            };
            // The package bytes are read as a zip from memory. Initialize is awaited before
            // Populate, so the scan runs over this package.
            await populate.Initialize(new ConfigurationDataSourceController(new ZipController(new MemoryStream(MakeConfigurationData())), new Uri("https://data.example/data/en")));
            await populate.Populate(settings);

            var updates = session.GetUpdates();
            // Order sorts the ids ascending, so the assertion does not depend on the order
            // GetUpdates returns; the expected arrays are written ascending.
            Assert.Equal(expectedUpdateIds, updates.Select(update => update.Id).Order());
            // Single fails the test if 101 is missing or appears twice.
            var graphicsUpdate = updates.Single(update => update.Id == 101);
            // The update carries the package's full version, not the masked 101.4502 used for
            // comparison.
            Assert.Equal("31.0.101.4502", graphicsUpdate.Version);
            // A verbatim string, so each backslash is single, matching the DeviceId after JSON
            // unescaping. The update is tied to the device instance id, not only to the hardware
            // id it was detected by.
            Assert.Contains(@"PCI\VEN_8086&DEV_46A6&SUBSYS_30508086&REV_0C\3&11583659&0&10", graphicsUpdate.AssociatedIdentifiers);
        }

        /// <summary>
        /// The test's configuration data package; <paramref name="entries"/> are added to it, or
        /// replace its entries of their names.
        /// </summary>
        internal static byte[] MakeConfigurationData(Dictionary<string, byte[]> entries = null)
        {
            // The eight default entries; most are empty JSON objects or arrays, and the system
            // gather XML holds an empty SystemGather element.
            var packageEntries = new Dictionary<string, byte[]>
            {
                ["operating-systems.json"] = Encoding.UTF8.GetBytes(OperatingSystems),
                ["software-configurations.json"] = Encoding.UTF8.GetBytes(SoftwareConfigurations),
                ["oem-support-contact-info.json"] = Encoding.UTF8.GetBytes("[]"),
                ["rules.dll"] = MakeRulesAssembly(),
                ["rules-translations.json"] = Encoding.UTF8.GetBytes("{}"),
                ["system-gather.xml"] = Encoding.UTF8.GetBytes("<SystemReport><SystemGather /></SystemReport>"),
                ["system-gather-translations.json"] = Encoding.UTF8.GetBytes("{}"),
                ["install-history-error-code-links.json"] = Encoding.UTF8.GetBytes("{}")
            };
            // A null argument means no extra entries, leaving the defaults as they are.
            foreach (KeyValuePair<string, byte[]> entry in entries ?? new Dictionary<string, byte[]>())
            {
                // The indexer replaces a default of the same name or adds a new entry. For
                // example, passing "rules.dll" swaps the empty rules assembly for the caller's
                // bytes.
                packageEntries[entry.Key] = entry.Value;
            }

            var package = new MemoryStream();
            // leaveOpen is true so that disposing the archive, which writes the zip's central
            // directory, does not close the MemoryStream read below.
            using (var zip = new ZipArchive(package, ZipArchiveMode.Create, true))
            {
                foreach (KeyValuePair<string, byte[]> entry in packageEntries)
                {
                    // Each entry stream is disposed before the next CreateEntry, because a
                    // ZipArchive in Create mode allows only one open entry at a time.
                    using (Stream entryStream = zip.CreateEntry(entry.Key).Open())
                    {
                        entryStream.Write(entry.Value);
                    }
                }
            }
            // Taken after the using block, once the archive has been fully written.
            return package.ToArray();
        }

        // A rules assembly without rule sets: every decision is the scan's own.
        private static byte[] MakeRulesAssembly()
        {
            // Built against the core library that defines object; no types are defined in the
            // assembly.
            var rules = new PersistedAssemblyBuilder(new AssemblyName("Rules"), typeof(object).Assembly);
            rules.DefineDynamicModule("Rules");
            var assembly = new MemoryStream();
            // Save writes the assembly image to the stream, giving the bytes stored as rules.dll.
            rules.Save(assembly);
            return assembly.ToArray();
        }
    }
}
