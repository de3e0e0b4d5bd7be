
namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Reads and writes the raw setting values in the settings store (SettingsSourceController).
    /// </summary>
    public interface ISettingsSource
    {
        int? ReadIntSetting(String settingName);
        String? ReadStringSetting(String settingName);
        bool? ReadBoolSetting(String settingName);
        DateTime? ReadDateTimeSetting(String settingName);
        bool ReadFlag(String settingName);
        void SaveIntSetting(String settingName, Int32 value);
        void SaveStringSetting(String settingName, String value);
        void SaveBoolSetting(String settingName, bool value);
        void SaveDateTimeSetting(String settingName, DateTime value);
        void SaveFlagSetting(String settingName, bool value);
    }
}
