/*
 * Removes the registry entries and package cache folders left by installed bundles whose upgrade
 * code matches a fixed GUID and whose version is one of three listed strings. InstallCleanup runs
 * the steps in a set order and passes lists between them. The Uninstall scan yields cached bundle
 * file paths and provider key GUIDs. The Installer\Dependencies walk uses those keys to yield
 * product GUIDs and package folder names. Later steps delete the Products keys (in packed GUID
 * form), the Uninstall entries and the cache folders. Per-item failures are logged or ignored so
 * that one bad entry does not stop the rest, and a final catch logs anything else.
 */
using System;
using Intel.DSA.CommonCore.Controllers.Computer;
using System.Collections.Generic;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;
using System.Linq;
using System.IO;
using System.Text;

namespace Intel.DSA.Service
{
    /// <summary>
    /// Stateless apart from its two dependencies, so one instance can run InstallCleanup more than
    /// once; each run builds fresh lists.
    /// </summary>
    internal class Uninstall
    {
        private readonly ILogging _logging;
        private readonly RegistryController _registry;
        /// <summary>
        /// Compared against each Uninstall entry's BundleUpgradeCode after parsing, so equality is
        /// by GUID value, and letter case or braces in the registry string do not affect a match.
        /// </summary>
        private readonly Guid _bundleUpgradeCodeGuid = new Guid("e220b4db-8ae5-49e2-90ea-bf47d7e813d0");

        /// <summary>
        /// Both dependencies come from the shared global instances, so those must be set up before
        /// this object is built; the catch in InstallCleanup itself logs through _logging.
        /// </summary>
        internal Uninstall()
        {
            _logging = CommonCore.Global.Logging;
            _registry = CommonCore.Global.Registry;
        }

        /// <summary>
        /// Each step reads lists filled by the steps before it, so the order matters. Dependencies
        /// must be walked before Products and Uninstall keys are deleted, because that walk is what
        /// produces the product GUIDs. The cache folders go last, since their paths come from the
        /// first scan.
        /// </summary>
        internal void InstallCleanup()
        {
            try
            {
                var bundleCachedInstallerFilenames = new List<string>();
                var bundleProviderKeys = new List<Guid>();
                FindBadOldIdsaInstalls(bundleCachedInstallerFilenames, bundleProviderKeys);
                // With no matching bundle nothing else is touched, and this early return is also
                // what keeps the later First() call on the cached file list from running on an
                // empty list.
                if (bundleProviderKeys.Count == 0)
                    return;

                var productGuids = new List<Guid>();
                var packageInstallDirectories = new List<string>();
                DeleteIdsaInstallerDependenciesRegistryKeys(bundleProviderKeys, productGuids, packageInstallDirectories);

                // The packed strings are computed once and shared by both Products locations,
                // which use the same naming.
                var modifiedProductGuids = ConvertProductGuids(productGuids);
                DeleteIdsaInstallerProductsRegistryKeys(modifiedProductGuids);
                DeleteIdsaInstallerLocalSystemProductsRegistryKeys(modifiedProductGuids);

                // Both kinds of GUID are passed, so a product's own Uninstall entry is removed as
                // well as the bundle's.
                DeleteUninstallRegistryKeys(bundleProviderKeys, productGuids);

                DeleteBundlePackageCacheDirectories(bundleCachedInstallerFilenames);
                DeleteInstallerPackageCacheDirectories(packageInstallDirectories, bundleCachedInstallerFilenames);
            }
            catch (Exception e)
            {
                // Any exception not caught inside a step ends the whole cleanup at that point, and
                // steps already done are not undone.
                _logging.TraceError("Exception cleaning up installs", e, GetType(), nameof(InstallCleanup));
            }
        }

        /// <summary>
        /// Fills the two lists for each Uninstall entry whose upgrade code matches and whose
        /// BundleVersion passes IsBadInstall, adding the cache path first and the provider key
        /// second.
        /// </summary>
        private void FindBadOldIdsaInstalls(List<string> bundleCachedInstallerFilenames, List<Guid> bundleProviderKeys)
        {
            using (RegistryKey rkey = _registry.GetRegistryKey(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true, false))
            {
                string[] subkeyNames = rkey.GetSubKeyNames();
                foreach (var subKeyName in subkeyNames)
                {
                    try
                    {
                        // Any exception while reading one entry is swallowed by the empty catch
                        // below, so a malformed entry is skipped and the scan goes on to the next
                        // one.
                        using(RegistryKey subkey = rkey.OpenSubKey(subKeyName))
                        {
                            if (subkey == null)
                                continue;

                            object bundleUpgradeCode = subkey.GetValue("BundleUpgradeCode");
                            // A REG_SZ value reads back as a string and a REG_MULTI_SZ value as a
                            // string array, so both shapes are checked.
                            string value = bundleUpgradeCode as string;
                            if (value != null)
                            {
                                // new Guid throws FormatException on a malformed string, and here
                                // that lands in the outer empty catch, skipping the whole entry.
                                if (_bundleUpgradeCodeGuid == new Guid(value))
                                {
                                    string bundleVersion = subkey.GetValue("BundleVersion") as string;
                                    if (IsBadInstall(bundleVersion))
                                    {
                                        string bundleCachePath = subkey.GetValue("BundleCachePath") as string;
                                        bundleCachedInstallerFilenames.Add(bundleCachePath);

                                        var bundleProviderKey = subkey.GetValue("BundleProviderKey") as string;
                                        bundleProviderKeys.Add(new Guid(bundleProviderKey));
                                    }
                                }
                            }
                            else
                            {
                                // In the array form each item is parsed on its own, so one
                                // malformed item only skips that item and the others can still
                                // match.
                                string[] values = bundleUpgradeCode as string[];
                                if (values != null)
                                {
                                    foreach (var valueItem in values)
                                    {
                                        try
                                        {
                                            if (_bundleUpgradeCodeGuid == new Guid(valueItem))
                                            {
                                                var bundleVersion = subkey.GetValue("BundleVersion") as string;
                                                if (IsBadInstall(bundleVersion))
                                                {
                                                    string bundleCachePath = subkey.GetValue("BundleCachePath") as string;
                                                    bundleCachedInstallerFilenames.Add(bundleCachePath);

                                                    var bundleProviderKey = subkey.GetValue("BundleProviderKey") as string;
                                                    bundleProviderKeys.Add(new Guid(bundleProviderKey));
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Every Dependencies subkey named by a bundle provider key is deleted outright. Any other
        /// subkey is deleted only if its Dependents list names a provider key and its DisplayName
        /// and Version values match. In that case its GUID goes into productGuids and a
        /// "{GUID}v{version}" folder name goes into packageInstallDirectories.
        /// </summary>
        private void DeleteIdsaInstallerDependenciesRegistryKeys(List<Guid> bundleProviderKeys, List<Guid> productGuids, List<string> packageInstallDirectories)
        {
            using (RegistryKey rkey = _registry.GetRegistryKey(RegistryHive.ClassesRoot, @"Installer\Dependencies", false, true))
            {
                string[] subkeyNames = rkey.GetSubKeyNames();
                foreach (string subkey in subkeyNames)
                {
                    // Only subkeys written as braced GUIDs are considered. The next parse drops
                    // any that start with a brace but are not valid GUIDs.
                    if (!subkey.StartsWith("{"))
                        continue;

                    Guid subkeyGuid;
                    try
                    {
                        subkeyGuid = new Guid(subkey);
                    }
                    catch
                    {
                        continue;
                    }

                    // List.Contains compares Guid values, so the subkey's letter case does not
                    // matter here.
                    if (bundleProviderKeys.Contains(subkeyGuid))
                    {
                        _logging.TraceInformation("Deleting " + rkey.Name + "\\" + subkey, GetType(), nameof(DeleteIdsaInstallerDependenciesRegistryKeys));
                        try
                        {
                            rkey.DeleteSubKeyTree(subkey);
                        }
                        catch (Exception e)
                        {
                            _logging.TraceError("Failed to delete " + rkey.Name + "\\" + subkey, e, GetType(), nameof(DeleteIdsaInstallerDependenciesRegistryKeys));
                        }
                    }
                    else
                    {
                        try
                        {
                            bool delete = false;
                            // Opened writable, though deletion is done through the parent rkey.
                            using (RegistryKey dependencyKey = rkey.OpenSubKey(subkey, true))
                            {
                                // This continue leaves the using block, disposing the key, and
                                // moves on to the next Dependencies subkey.
                                if (dependencyKey == null)
                                    continue;

                                string[] dependencySubkeyNames = dependencyKey.GetSubKeyNames();
                                foreach (string dependencySubkey in dependencySubkeyNames)
                                {
                                    // The name comparison is exact and case-sensitive, so only a
                                    // subkey spelled "Dependents" is examined.
                                    if (dependencySubkey != "Dependents")
                                        continue;

                                    using (RegistryKey dependentsKey = dependencyKey.OpenSubKey(dependencySubkey))
                                    {
                                        if (dependentsKey == null)
                                            continue;

                                        string[] dependentNames = dependentsKey.GetSubKeyNames();
                                        foreach (string dependent in dependentNames)
                                        {
                                            Guid dependentGuid;
                                            try
                                            {
                                                dependentGuid = new Guid(dependent);
                                            }
                                            catch
                                            {
                                                continue;
                                            }

                                            // Dependent subkey names that do not parse as GUIDs
                                            // are skipped, and so are GUIDs that are not provider
                                            // keys; neither is logged.
                                            if (bundleProviderKeys.Contains(dependentGuid))
                                            {
                                                var displayName = dependencyKey.GetValue("DisplayName") as string;
                                                var version = dependencyKey.GetValue("Version") as string;
                                                // The name must equal the literal exactly, including
                                                // its doubled ampersand, and IsBadInstall returns
                                                // false on a null version. A failing check only logs
                                                // and goes on to the next dependent.
                                                if (displayName == "Intel Driver && Support Assistant" && IsBadInstall(version))
                                                {
                                                    packageInstallDirectories.Add(subkey + "v" + version);
                                                    productGuids.Add(subkeyGuid);
                                                    delete = true;
                                                    // One matching dependent is enough, so the
                                                    // dependents loop stops here and each product is
                                                    // recorded only once.
                                                    break;
                                                }
                                                else
                                                {
                                                    _logging.TraceInformation($"Skipping IDSA install key: DisplayName ({displayName})/Version ({version})", GetType(), nameof(DeleteIdsaInstallerDependenciesRegistryKeys));
                                                }
                                            }
                                        }
                                    }

                                    // The delete happens after the Dependents key has been
                                    // disposed, but while dependencyKey is still open.
                                    if (delete)
                                    {
                                        _logging.TraceInformation("Deleting " + rkey.Name + "\\" + subkey, GetType(), nameof(DeleteIdsaInstallerDependenciesRegistryKeys));
                                        try
                                        {
                                            rkey.DeleteSubKeyTree(subkey);
                                        }
                                        catch (Exception e)
                                        {
                                            _logging.TraceError("Failed to delete " + rkey.Name + "\\" + subkey, e, GetType(), nameof(DeleteIdsaInstallerDependenciesRegistryKeys));
                                        }
                                    }

                                    // Only the first subkey named Dependents is handled; the break
                                    // stops the scan of this key's subkeys whether or not anything
                                    // was deleted.
                                    break;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure on one Dependencies subkey is logged, and the walk
                            // continues with the next.
                            _logging.TraceError("Failed to process " + rkey.Name + "\\" + subkey, e, GetType(), nameof(DeleteIdsaInstallerDependenciesRegistryKeys));
                        }
                    }
                }
            }
        }

        private void DeleteIdsaInstallerProductsRegistryKeys(List<string> modifiedProductGuids)
        {
            DeleteProductsRegistryKeys(RegistryHive.ClassesRoot, @"Installer\Products", modifiedProductGuids);
        }

        private void DeleteIdsaInstallerLocalSystemProductsRegistryKeys(List<string> modifiedProductGuids)
        {
            DeleteProductsRegistryKeys(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products", modifiedProductGuids);
        }

        /// <summary>
        /// Only subkeys that exist and whose name is in the packed list are deleted. A product with
        /// no key here is passed over without a log entry.
        /// </summary>
        private void DeleteProductsRegistryKeys(RegistryHive hive, string productsKeyName, List<string> modifiedProductGuids)
        {
            using (RegistryKey rkey = _registry.GetRegistryKey(hive, productsKeyName, false, true))
            {
                string[] subkeyNames = rkey.GetSubKeyNames();
                foreach (string subkey in subkeyNames)
                {
                    if (!modifiedProductGuids.Contains(subkey))
                        continue;

                    _logging.TraceInformation("Deleting " + rkey.Name + "\\" + subkey, GetType(), nameof(DeleteProductsRegistryKeys));
                    try
                    {
                        rkey.DeleteSubKeyTree(subkey);
                    }
                    catch (Exception e)
                    {
                        _logging.TraceError("Failed to delete " + rkey.Name + "\\" + subkey, e, GetType(), nameof(DeleteProductsRegistryKeys));
                    }
                }
            }
        }

        private void DeleteUninstallRegistryKeys(List<Guid> bundleProviderKeys, List<Guid> productGuids)
        {
            // Provider keys come first and product GUIDs after, and each is tried even if it has
            // no key.
            var guidsToDelete = new List<Guid>(bundleProviderKeys);
            guidsToDelete.AddRange(productGuids);
        
            using (RegistryKey rkey = _registry.GetRegistryKey(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true, true))
            {
                foreach (Guid guidToDelete in guidsToDelete)
                {
                    _logging.TraceInformation($"Deleting {rkey.Name}\\{guidToDelete:B}", GetType(), nameof(DeleteUninstallRegistryKeys));
                    try
                    {
                        // "B" gives the braced lowercase form. Registry names are
                        // case-insensitive, so it matches the usual uppercase keys. A missing key
                        // makes DeleteSubKeyTree throw ArgumentException, which is logged like any
                        // other failure.
                        rkey.DeleteSubKeyTree(guidToDelete.ToString("B"));
                    }
                    catch (Exception e)
                    {
                        _logging.TraceError($"Failed to delete {rkey.Name}\\{guidToDelete:B}", e, GetType(), nameof(DeleteUninstallRegistryKeys));
                    }
                }
            }
        }

        private void DeleteBundlePackageCacheDirectories(List<string> bundleCachedInstallerFilenames)
        {
            // Any failure, such as a null path or a folder already gone, is silently skipped for
            // that entry.
            foreach (var bundleCachedInstallerFilename in bundleCachedInstallerFilenames)
            {
                try
                {
                    // Each entry is the cached bundle file, so its parent, the bundle's own folder
                    // in the package cache, is the folder that gets deleted recursively.
                    var bundleInstallDirectory = Directory.GetParent(bundleCachedInstallerFilename).FullName;
                    _logging.TraceInformation("Deleting bundle cache directory.", GetType(), nameof(DeleteBundlePackageCacheDirectories));
                    Directory.Delete(bundleInstallDirectory, true);
                }
                catch { }
            }
        }

        private void DeleteInstallerPackageCacheDirectories(List<string> packageInstallDirectories, List<string> bundleCachedInstallerFilenames)
        {
            // First() relies on the list being non-empty. It is filled in step with
            // bundleProviderKeys, and InstallCleanup returns early when that list is empty. Each
            // entry is a cached bundle file, so fileInfo.Directory is the bundle's folder and
            // packageCache is the package cache that holds it.
            FileInfo fileInfo = new FileInfo(bundleCachedInstallerFilenames.First());
            // The parent of the bundle's folder is the package cache root. For example,
            // C:\Cache\{X}\setup.exe gives C:\Cache.
            string packageCache = Directory.GetParent(fileInfo.Directory.FullName).FullName;
            foreach (var packageInstallDirectory in packageInstallDirectories)
            {
                // Entries are relative names, so Path.Combine places them directly under the cache
                // root, such as C:\Cache\{AB12…}v19.7.30.2.
                var combinedPath = Path.Combine(packageCache, packageInstallDirectory);
                _logging.TraceInformation("Deleting " + combinedPath, GetType(), nameof(DeleteInstallerPackageCacheDirectories));
                try
                {
                    Directory.Delete(combinedPath, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Exact, case-sensitive string match against three versions; null and any other string
        /// give false.
        /// </summary>
        private static bool IsBadInstall(string version)
        {
            return version switch
            {
                "19.7.30.2" => true,
                "19.6.26.3" => true,
                "19.6.26.4" => true,
                _ => false,
            };
        }

        /// <summary>
        /// Keeps order and duplicates, one packed string per GUID.
        /// </summary>
        private static List<string> ConvertProductGuids(List<Guid> productGuids)
        {
            return productGuids.Select(CreateModifiedProductGuid).ToList();
        }

        /// <summary>
        /// Gives the packed form Windows Installer names its Products keys by: the uppercase "D"
        /// form split at its dashes, the first three groups' characters reversed, the last two
        /// groups' characters swapped in pairs, joined without dashes. For example,
        /// 12345678-9abc-def0-1234-56789abcdef0 becomes 87654321CBA90FED21436587A9CBEDF0. Callers
        /// compare it against subkey names as an exact string.
        /// </summary>
        private static string CreateModifiedProductGuid(Guid productGuid)
        {
            // The "D" form always has five groups of 8, 4, 4, 4 and 12 hex digits. Guid prints
            // these in lowercase, so they are uppercased here.
            var guidParts = productGuid.ToString("D").ToUpperInvariant().Split('-');
            // The 32 hex digits, with the dashes removed, fill the builder exactly.
            var resultBuilder = new StringBuilder(32);
            for (int i = 0; i < guidParts.Length; i++)
            {
                // The first three groups are reversed as whole strings. The last two are cut into
                // two-character chunks, each written second character first.
                resultBuilder.Append(i < 3 ? new string(guidParts[i].Reverse().ToArray()) : string.Concat(guidParts[i].Chunk(2).Select(pair => $"{pair[1]}{pair[0]}")));
            }
            return resultBuilder.ToString();
        }
    }
}
