using System.Globalization;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Maps language settings, user languages, cultures and URI paths onto each other.
    /// </summary>
    public interface ILocalization
    {
        UserLanguage GetUserLanguageFromLanguageSetting(LanguageSetting languageSetting, UserLanguage systemDefaultLanguage);
        UserLanguage GetUserLanguageFromLanguageSetting(LanguageSetting languageSetting, string cultureName);
        UserLanguage GetUserLanguageFromUriPath(string language, string country);
        UserLanguage GetUserLanguageFromSystemDefault();
        string GetCultureFromLanguageSetting(LanguageSetting languageSetting, UserLanguage systemDefaultLanguage);
        CultureInfo GetCurrentCulture();
        void SetThreadCulture(UserLanguage userLanguage);
        string LocalizeReleaseDate(DateTime releaseDate, UserLanguage userLanguage);
        string CleanLongDatePattern(UserLanguage userLanguage);
    }
}
