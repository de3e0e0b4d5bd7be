using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Reads the registry.
    /// </summary>
    public interface IBaseRegistry
    {
        /// <summary>
        /// Opens a key read-only in the default view; null when it does not exist.
        /// </summary>
        RegistryKey GetRegistryKey(RegistryHive hive, string subkey);

        /// <summary>
        /// Opens a key, in the 64-bit view when <paramref name="no32BitOn64Bit"/> is set, and
        /// writable when <paramref name="writable"/> is set; null when it does not exist.
        /// </summary>
        RegistryKey GetRegistryKey(RegistryHive hive, string subkey, bool no32BitOn64Bit, bool writable);

        /// <summary>
        /// Opens a key read-only in the 64-bit view on a 64-bit OS.
        /// </summary>
        RegistryKey GetRegistryKeyNo32BitOn64Bit(RegistryHive hive, string subkey);

        string GetStringValue(RegistryHive hive, string subkey, string valueName);
        string GetStringValue(RegistryKey key, string valueName);
        int? GetIntValue(RegistryKey key, string valueName);
        bool DoesKeyExist(RegistryHive hive, string subkey);
        bool DoesValueExist(RegistryHive hive, string subkey, string valueName, RegistryValueKind valueKind, out object value);
    }
}
