using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Exceptions;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Controller class to deal with the registry.
    /// </summary>
    public class RegistryController : BaseRegistryController, IRegistry, IBaseRegistry
    {
        /// <summary>
        /// Deletes the named value from a subkey.
        /// </summary>
        /// <param name="subkey">The subkey to delete the value from.</param>
        /// <param name="valueName">The name of the value to delete.</param>
        /// <exception cref="T:System.UnauthorizedAccessException" />
        /// <exception cref="T:System.Security.SecurityException" />
        /// <exception cref="T:System.ArgumentException" />
        public void DeleteValue(RegistryHive hive, string subkey, string valueName)
        {
            // OpenBaseKey comes from the base class; a missing subkey is ignored, and a missing
            // value does not throw because the second argument is false.
            RegistryKey key = OpenBaseKey(hive);
            using (RegistryKey deleteKey = key.OpenSubKey(subkey, true))
            {
                deleteKey?.DeleteValue(valueName, false);
            }
        }

        /// <summary>
        /// Deletes the specified subkey.
        /// </summary>
        /// <param name="subkey">The name of the subkey to delete.</param>
        /// <exception cref="T:System.ArgumentException" />
        /// <exception cref="T:System.UnauthorizedAccessException" />
        /// <exception cref="T:System.Security.SecurityException" />
        /// <exception cref="T:System.InvalidOperationException" />
        public void DeleteKey(RegistryHive hive, string subkey)
        {
            RegistryKey key = OpenBaseKey(hive);
            // Throws if the subkey does not exist or still has child keys.
            key.DeleteSubKey(subkey);
        }

        /// <summary>
        /// Compares a given registry value of a given kind to a supplied value.
        /// </summary>
        /// <param name="subkey">The subkey to check.</param>
        /// <param name="valueName">The named value to compare.</param>
        /// <param name="valueKind">The expected value kind.</param>
        /// <param name="value">The value to compare to.</param>
        /// <returns>Boolean result of the comparison. False if value or value kind does not exist.</returns>
        public bool DoesValueMatch(RegistryHive hive, string subkey, string valueName, RegistryValueKind valueKind, object value)
        {
            object registryValue;
            // A missing value, or one of a different kind, counts as no match before any cast is
            // attempted.
            if (!DoesValueExist(hive, subkey, valueName, valueKind, out registryValue))
            {
                return false;
            }

            switch (valueKind)
            {
                case RegistryValueKind.String:
                case RegistryValueKind.ExpandString:
                    // Strings compare by ordinal value and are case-sensitive.
                    return value as string == registryValue as string;
                case RegistryValueKind.DWord:
                    // The supplied value must be of the matching boxed type, or the cast throws.
                    return (int) value == (int) registryValue;
                case RegistryValueKind.QWord:
                    return (long) value == (long) registryValue;
                case RegistryValueKind.MultiString:
                    string[] compareStrings = (string[]) value;
                    string[] foundStrings = (string[]) registryValue;
                    // Multi-string values must match in length and in every position, in order.
                    if (compareStrings.Length != foundStrings.Length)
                    {
                        return false;
                    }

                    for (int i = 0; i < compareStrings.Length; i++)
                    {
                        if (compareStrings[i] != foundStrings[i])
                        {
                            return false;
                        }
                    }

                    return true;
                case RegistryValueKind.None:
                // None is compared as raw bytes just like Binary.
                case RegistryValueKind.Binary:
                    byte[] compareBytes = (byte[]) value;
                    byte[] foundBytes = (byte[]) registryValue;
                    if (compareBytes.Length != foundBytes.Length)
                    {
                        return false;
                    }

                    for (int i = 0; i < compareBytes.Length; i++)
                    {
                        if (compareBytes[i] != foundBytes[i])
                        {
                            return false;
                        }
                    }

                return true;
                default:
                    // Any other kind, such as Unknown, throws rather than returning false.
                    throw new UnsupportedRegistryValueKindException(valueKind.ToString());
            }

        }
    }
}
