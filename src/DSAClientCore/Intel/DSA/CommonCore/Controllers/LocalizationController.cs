using System.Globalization;
using System.Text.RegularExpressions;
using Intel.DSA.Common.Controllers;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers
{
    /// <summary>
    /// Maps language settings, user languages, cultures and URI paths onto each other. A language
    /// setting other than SystemDefault is the user language of the same value; SystemDefault is
    /// the language of the system's culture, English where that culture has no user language.
    /// </summary>
    public class LocalizationController : BaseLocalizationController, ILocalization
    {
        /// <summary>
        /// The day of the week in a date pattern, with the separators around it and the literal
        /// text that follows it (quoted, or letters that are no format specifier, as th-TH has).
        /// </summary>
        private static readonly Regex _dayOfWeekPattern = new Regex(@"[\s,]*dddd('[^']*'|[^\s'dMyHhmsfFgtzK])*[\s,]*", RegexOptions.Compiled);

        /// <summary>
        /// The user language of a culture: the one of the same culture, else the one whose
        /// culture has the same parent language (fr-CA gives Fr, zh-HK gives ZhTw).
        /// </summary>
        /// <exception cref="ArgumentException">The name is no culture, or no user language
        /// matches it.</exception>
        public static UserLanguage GetUserLanguageFromCultureName(string cultureName)
        {
            if (!TryGetUserLanguageFromCultureName(cultureName, out UserLanguage userLanguage))
            {
                throw new ArgumentException($"No user language for the culture '{cultureName}'", nameof(cultureName));
            }
            return userLanguage;
        }

        /// <inheritdoc />
        public UserLanguage GetUserLanguageFromLanguageSetting(LanguageSetting languageSetting, UserLanguage systemDefaultLanguage)
        {
            return languageSetting == LanguageSetting.SystemDefault ? systemDefaultLanguage : (UserLanguage)(int)languageSetting;
        }

        /// <summary>
        /// The user language of a setting, where SystemDefault stands for the culture named
        /// <paramref name="cultureName"/> (English when it has no user language).
        /// </summary>
        public UserLanguage GetUserLanguageFromLanguageSetting(LanguageSetting languageSetting, string cultureName)
        {
            if (languageSetting != LanguageSetting.SystemDefault)
            {
                return (UserLanguage)(int)languageSetting;
            }
            return TryGetUserLanguageFromCultureName(cultureName, out UserLanguage userLanguage) ? userLanguage : UserLanguage.En;
        }

        /// <summary>
        /// The user language of a URI path's language and country ("fr" and "fr").
        /// </summary>
        /// <exception cref="ArgumentException">No user language matches them.</exception>
        public UserLanguage GetUserLanguageFromUriPath(string language, string country)
        {
            return GetUserLanguageFromCultureName($"{language}-{country}");
        }

        /// <summary>
        /// The user language of the culture the operating system was installed with; English
        /// when it has none.
        /// </summary>
        public UserLanguage GetUserLanguageFromSystemDefault()
        {
            return GetUserLanguageFromLanguageSetting(LanguageSetting.SystemDefault, CultureInfo.InstalledUICulture.Name);
        }

        /// <summary>
        /// The culture name ("en-US") of the user language of a setting.
        /// </summary>
        public string GetCultureFromLanguageSetting(LanguageSetting languageSetting, UserLanguage systemDefaultLanguage)
        {
            return CultureNames[GetUserLanguageFromLanguageSetting(languageSetting, systemDefaultLanguage)];
        }

        /// <summary>
        /// The current thread's culture.
        /// </summary>
        public CultureInfo GetCurrentCulture()
        {
            return CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Sets the current thread's culture and UI culture (which resource lookups use) to the
        /// culture of <paramref name="userLanguage"/>.
        /// </summary>
        public void SetThreadCulture(UserLanguage userLanguage)
        {
            CultureInfo culture = GetCulture(userLanguage);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// A release date in the short date format of the user language's culture.
        /// </summary>
        public string LocalizeReleaseDate(DateTime releaseDate, UserLanguage userLanguage)
        {
            return releaseDate.ToString("d", GetCulture(userLanguage));
        }

        /// <summary>
        /// The long date pattern of the user language's culture without the day of the week:
        /// "MMMM d, yyyy" for English.
        /// </summary>
        public string CleanLongDatePattern(UserLanguage userLanguage)
        {
            return _dayOfWeekPattern.Replace(GetCulture(userLanguage).DateTimeFormat.LongDatePattern, " ").Trim();
        }

        private static bool TryGetUserLanguageFromCultureName(string cultureName, out UserLanguage userLanguage)
        {
            CultureInfo culture;
            try
            {
                culture = CultureInfo.GetCultureInfo(cultureName);
            }
            catch (CultureNotFoundException)
            {
                userLanguage = default;
                return false;
            }

            // From the culture up through its parents, to the invariant culture (empty name).
            for (; culture.Name.Length > 0; culture = culture.Parent)
            {
                foreach (KeyValuePair<UserLanguage, string> pair in CultureNames)
                {
                    var userLanguageCulture = CultureInfo.GetCultureInfo(pair.Value);
                    if (culture.Name == userLanguageCulture.Name || culture.Name == userLanguageCulture.Parent.Name)
                    {
                        userLanguage = pair.Key;
                        return true;
                    }
                }
            }

            userLanguage = default;
            return false;
        }
    }
}
