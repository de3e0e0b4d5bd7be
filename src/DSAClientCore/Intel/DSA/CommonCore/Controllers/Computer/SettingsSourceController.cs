/*
 * Stores every setting as a string value under one LocalMachine registry key, reached through
 * Global.Registry. Typed reads return null when the value is absent, and throw
 * ArgumentOutOfRangeException when the text does not parse, so callers can tell corrupt data from
 * missing data. Typed saves convert to text and go through SetSettingValue, which creates the key
 * first. Flags are represented by whether the value exists at all: saving false deletes it.
 */
using System;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Controller class for reading and writing DSA application settings.
    /// </summary>
    public class SettingsSourceController : ISettingsSource
    {
        /// <inheritdoc />
        public int? ReadIntSetting(String settingName)
        {
            // Int32.TryParse accepts a sign and surrounding whitespace, so " -3 " gives -3. Text
            // such as "4.5" or "3000000000" fails and throws below.
            String? value = Global.Registry.GetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName);
            if (value is null)
            {
                return null;
            }

            if (Int32.TryParse(value, out var result))
            {
                return result;
            }

            throw new ArgumentOutOfRangeException("Failed to parse an int from " + value);
        }

        /// <inheritdoc />
        public String? ReadStringSetting(String settingName)
        {
            return Global.Registry.GetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName);
        }

        /// <inheritdoc />
        public bool? ReadBoolSetting(String settingName)
        {
            String? value = Global.Registry.GetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName);
            if (value is null)
            {
                return null;
            }

            // Boolean.TryParse ignores case and surrounding whitespace, so "TRUE" parses.
            // SaveBoolSetting writes "True" or "False", which both read back correctly.
            if (Boolean.TryParse(value, out Boolean result))
            {
                return result;
            }

            throw new ArgumentOutOfRangeException("Failed to parse a bool from " + value);
        }

        /// <inheritdoc />
        public DateTime? ReadDateTimeSetting(String settingName)
        {
            String? value = Global.Registry.GetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName);
            if (value is null)
            {
                return null;
            }

            // The value is stored as ticks by SaveDateTimeSetting. The rebuilt DateTime has Kind
            // Unspecified, so whether it was UTC or local is not kept.
            if (Int64.TryParse(value, out Int64 ticks))
            {
                return new DateTime(ticks);
            }

            throw new ArgumentOutOfRangeException("Failed to parse a DateTime from " + value);
        }

        /// <inheritdoc />
        public bool ReadFlag(String settingName)
        {
            // Only the presence of a string-kind value counts, and its text is discarded through
            // out _.
            return Global.Registry.DoesValueExist(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName, RegistryValueKind.String, out _);
        }

        /// <inheritdoc />
        public void SaveIntSetting(String settingName, Int32 value)
        {
            SetSettingValue(settingName, value.ToString());
        }

        /// <inheritdoc />
        public void SaveStringSetting(String settingName, String value)
        {
            SetSettingValue(settingName, value);
        }

        /// <inheritdoc />
        public void SaveBoolSetting(String settingName, bool value)
        {
            SetSettingValue(settingName, value.ToString());
        }

        /// <inheritdoc />
        public void SaveDateTimeSetting(String settingName, DateTime value)
        {
            SetSettingValue(settingName, value.Ticks.ToString());
        }

        /// <inheritdoc />
        public void SaveFlagSetting(String settingName, bool value)
        {
            // true writes "True", while false deletes the value, because ReadFlag would treat any
            // value that is present as set.
            if (value)
            {
                SetSettingValue(settingName, value.ToString());
            }
            else
            {
                Global.Registry.DeleteValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName);
            }
        }

        /// <summary>
        /// Save the input <paramref name="value"/> to the appropriate registry key for DSA settings.
        /// </summary>
        /// <param name="settingName">The name of the setting value to save.</param>
        /// <param name="value">The value to save.</param>
        private static void SetSettingValue(String settingName, String value)
        {
            if (settingName is null)
            {
                throw new ArgumentNullException(nameof(settingName));
            }
            if (value is null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // CreateKeyIfNotExist runs before every write, so the settings key does not need to
            // exist beforehand.
            Global.Registry.CreateKeyIfNotExist(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY);
            Global.Registry.SetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, settingName, value);
        }
    }
}
