/*
 * Builds a registry file and a package cache as an old installer release left them, runs
 * InstallCleanup directly, then checks the result. The registry file is JSON: each property is a
 * full key path, and its value is an object of named values. The bundle's Uninstall entry points
 * at its cached installer through BundleCachePath. A Dependents subkey ties the product to the
 * bundle. After the cleanup, no key may still contain either GUID or the packed product name, and
 * only the unrelated cache folder may remain.
 */
using System.Text.Json.Nodes;
using Intel.DSA.Service;
using Xunit;

namespace DSA.Tests.Service
{
    /// <summary>
    /// The service's install cleanup (Uninstall, ten minutes after its start) on what a faulty old
    /// installer release left: its registry keys, in a registry file of the test's own
    /// (DsaDataDirectory), and its bundle's and package's folders in a package cache of the test's
    /// own, beside another product's.
    /// </summary>
    [Collection("Registry")]
    public class UninstallTests : IDisposable
    {
        /// <summary>
        /// The bundle's provider key. It names the bundle's Uninstall and Dependencies keys and its
        /// cache folder.
        /// </summary>
        private const string Bundle = "{3F1E6A52-8C2B-4D7E-A1F0-9B4C2D6E8A13}";
        private const string Product = "{7A2C4E61-5B3D-4F8A-9C1E-2D6B8F0A4C35}";
        /// <summary>
        /// Both key prefixes end in a backslash because GUIDs are appended to them directly.
        /// </summary>
        private const string UninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string DependenciesKey = @"HKEY_CLASSES_ROOT\Installer\Dependencies\";
        // The product's key name in Windows Installer's Products keys: its packed GUID.
        private const string ProductKeyName = "16E4C2A7D3B5A8F4C9E1D2B6F8A0C453";

        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();
        /// <summary>
        /// A fresh folder for each test, deleted with its contents in Dispose, so whatever the
        /// cleanup leaves goes with it.
        /// </summary>
        private readonly string _packageCache = Directory.CreateTempSubdirectory("dsa-package-cache-").FullName;

        public void Dispose()
        {
            _dsaDirectory.Dispose();
            Directory.Delete(_packageCache, true);
        }

        [Fact]
        public void CleanupDeletesTheFaultyReleasesKeysAndCachedFoldersOnly()
        {
            // The bundle folder is named by the bundle GUID, the package folder by the product
            // GUID followed by "v" and the version, and the third folder by an unrelated GUID that
            // must survive.
            string bundleFile = Path.Combine(_packageCache, Bundle, "Installer.exe");
            string packageFolder = Path.Combine(_packageCache, Product + "v19.7.30.2");
            string otherFolder = Path.Combine(_packageCache, "{11111111-2222-3333-4444-555555555555}");
            foreach (string folder in new[] { Path.GetDirectoryName(bundleFile), packageFolder, otherFolder })
            {
                Directory.CreateDirectory(folder);
            }
            // Writes an empty file so that the path BundleCachePath names exists on disk.
            File.WriteAllText(bundleFile, "");
            // The cleanup works on this file, so the keys are written into it rather than into a
            // real registry.
            string registryFile = Environment.GetEnvironmentVariable("DSA_REGISTRY");
            File.WriteAllText(registryFile, new JsonObject
            {
                [UninstallKey + Bundle] = new JsonObject
                {
                    ["BundleVersion"] = Value("String", "19.7.30.2"),
                    ["BundleUpgradeCode"] = Value("String", "{E220B4DB-8AE5-49E2-90EA-BF47D7E813D0}"),
                    ["BundleProviderKey"] = Value("String", Bundle),
                    ["BundleCachePath"] = Value("String", bundleFile)
                },
                [DependenciesKey + Bundle] = new JsonObject(),
                [DependenciesKey + Product] = new JsonObject
                {
                    ["DisplayName"] = Value("String", "Intel Driver && Support Assistant"),
                    ["Version"] = Value("String", "19.7.30.2")
                },
                [DependenciesKey + Product + @"\Dependents\" + Bundle] = new JsonObject(),
                [@"HKEY_CLASSES_ROOT\Installer\Products\" + ProductKeyName] = new JsonObject(),
                [@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\" + ProductKeyName] = new JsonObject()
            }.ToJsonString());

            new Uninstall().InstallCleanup();

            // Searches the whole file text, so any surviving key path or value that holds a GUID
            // fails the test.
            string keys = File.ReadAllText(registryFile);
            Assert.DoesNotContain(Bundle, keys);
            Assert.DoesNotContain(Product, keys);
            Assert.DoesNotContain(ProductKeyName, keys);
            Assert.False(Directory.Exists(Path.GetDirectoryName(bundleFile)));
            Assert.False(Directory.Exists(packageFolder));
            Assert.True(Directory.Exists(otherFolder));
        }

        /// <summary>
        /// Builds one registry value in the file's format: its kind and its text.
        /// </summary>
        private static JsonObject Value(string kind, string value)
        {
            return new JsonObject { ["Kind"] = kind, ["Value"] = value };
        }
    }
}
