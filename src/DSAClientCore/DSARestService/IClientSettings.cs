using Intel.DSA.Common.Rules.Enums;

namespace DSARestService
{
    /// <summary>
    /// The settings the client shows and changes, and the folder and consent dialogs it opens.
    /// </summary>
    public interface IClientSettings
    {
        List<object>? GetAllSettings(UserLanguage userLanguage);
        object SetSetting(string settingName, string settingValue);
        object OpenIcip();
        object OpenFolder();
        object OpenFolderDialog();
    }
}
