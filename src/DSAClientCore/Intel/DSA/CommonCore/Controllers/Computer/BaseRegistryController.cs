using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Exceptions;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Opens, reads and writes registry keys and values.
    /// </summary>
    public class BaseRegistryController : IBaseRegistry
    {
        /// <summary>
        /// Opens the root key of a hive in the default view.
        /// </summary>
        public RegistryKey OpenBaseKey(RegistryHive hive)
        {
            return RegistryKey.OpenBaseKey(hive, RegistryView.Default);
        }

        /// <summary>
        /// Opens a subkey read-only in the default view; null when it does not exist.
        /// </summary>
        public RegistryKey GetRegistryKey(RegistryHive hive, string subkey)
        {
            return GetRegistryKey(hive, subkey, false, false);
        }

        /// <summary>
        /// Opens a subkey, in the 64-bit view on a 64-bit OS when <paramref name="no32BitOn64Bit"/>
        /// is set, writable when <paramref name="writable"/> is set; null when it does not exist.
        /// </summary>
        public RegistryKey GetRegistryKey(RegistryHive hive, string subkey, bool no32BitOn64Bit, bool writable)
        {
            RegistryView view = no32BitOn64Bit && Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                return baseKey.OpenSubKey(subkey, writable);
            }
        }

        /// <summary>
        /// Opens a subkey read-only in the 64-bit view on a 64-bit OS.
        /// </summary>
        public RegistryKey GetRegistryKeyNo32BitOn64Bit(RegistryHive hive, string subkey)
        {
            return GetRegistryKey(hive, subkey, true, false);
        }

        /// <summary>
        /// Reads a string value; null when the key or value does not exist.
        /// </summary>
        public string GetStringValue(RegistryHive hive, string subkey, string valueName)
        {
            using (RegistryKey key = GetRegistryKey(hive, subkey))
            {
                return key == null ? null : GetStringValue(key, valueName);
            }
        }

        /// <summary>
        /// Reads a value of an open key as a string; null when it does not exist.
        /// </summary>
        public string GetStringValue(RegistryKey key, string valueName)
        {
            return key.GetValue(valueName)?.ToString();
        }

        /// <summary>
        /// Reads a DWORD value of an open key; null when it does not exist or is not a DWORD.
        /// </summary>
        public int? GetIntValue(RegistryKey key, string valueName)
        {
            return key.GetValue(valueName) as int?;
        }

        /// <summary>
        /// True when the subkey exists.
        /// </summary>
        public bool DoesKeyExist(RegistryHive hive, string subkey)
        {
            using (RegistryKey key = GetRegistryKey(hive, subkey))
            {
                return key != null;
            }
        }

        /// <summary>
        /// True when the value exists with the given kind; <paramref name="value"/> is its data.
        /// </summary>
        public bool DoesValueExist(RegistryHive hive, string subkey, string valueName, RegistryValueKind valueKind, out object value)
        {
            value = null;
            using (RegistryKey key = GetRegistryKey(hive, subkey))
            {
                if (key == null || !key.GetValueNames().Contains(valueName, StringComparer.OrdinalIgnoreCase)
                    || key.GetValueKind(valueName) != valueKind)
                {
                    return false;
                }
                value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                return true;
            }
        }

        /// <summary>
        /// Writes a string value, creating the subkey if needed.
        /// </summary>
        public void SetStringValue(RegistryHive hive, string subkey, string valueName, string value)
        {
            SetValue(hive, subkey, valueName, RegistryValueKind.String, value);
        }

        /// <summary>
        /// Writes a DWORD value, creating the subkey if needed.
        /// </summary>
        public void SetIntvalue(RegistryHive hive, string subkey, string valueName, int value)
        {
            SetValue(hive, subkey, valueName, RegistryValueKind.DWord, value);
        }

        /// <summary>
        /// Writes a value of the given kind, creating the subkey if needed.
        /// </summary>
        /// <exception cref="OpenSubKeyFailedException">The subkey can't be opened for writing.</exception>
        public void SetValue(RegistryHive hive, string subkey, string valueName, RegistryValueKind valueKind, object value)
        {
            using (RegistryKey baseKey = OpenBaseKey(hive))
            using (RegistryKey key = baseKey.CreateSubKey(subkey, true))
            {
                if (key == null)
                {
                    throw new OpenSubKeyFailedException(subkey);
                }
                key.SetValue(valueName, value, valueKind);
            }
        }

        /// <summary>
        /// Creates the subkey when it does not exist.
        /// </summary>
        public void CreateKeyIfNotExist(RegistryHive hive, string subkey)
        {
            using (RegistryKey baseKey = OpenBaseKey(hive))
            using (baseKey.CreateSubKey(subkey, true))
            {
            }
        }
    }
}
