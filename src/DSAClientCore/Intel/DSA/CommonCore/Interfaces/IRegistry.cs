using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Reads and writes the registry.
    /// </summary>
    public interface IRegistry : IBaseRegistry
    {
        void SetStringValue(RegistryHive hive, string subkey, string valueName, string value);
        void SetIntvalue(RegistryHive hive, string subkey, string valueName, int value);
        void SetValue(RegistryHive hive, string subkey, string valueName, RegistryValueKind valueKind, object value);
        void CreateKeyIfNotExist(RegistryHive hive, string subkey);
        void DeleteValue(RegistryHive hive, string subkey, string valueName);
        void DeleteKey(RegistryHive hive, string subkey);
        bool DoesValueMatch(RegistryHive hive, string subkey, string valueName, RegistryValueKind valueKind, object value);
    }
}
