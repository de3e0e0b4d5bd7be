using System.Globalization;
using Intel.DSA.Common.Rules.Enums;

namespace Intel.DSA.Common.Controllers
{
    /// <summary>
    /// The culture of each user language (English is en-US), and the language and country that
    /// name it in URI paths and queries.
    /// </summary>
    public class BaseLocalizationController
    {
        /// <summary>
        /// Every user language with its culture name.
        /// </summary>
        protected static readonly IReadOnlyDictionary<UserLanguage, string> CultureNames = new Dictionary<UserLanguage, string>
        {
            { UserLanguage.En, "en-US" },
            { UserLanguage.Fr, "fr-FR" },
            { UserLanguage.De, "de-DE" },
            { UserLanguage.Es, "es-ES" },
            { UserLanguage.PtBr, "pt-BR" },
            { UserLanguage.Ja, "ja-JP" },
            { UserLanguage.Ko, "ko-KR" },
            { UserLanguage.ZhCn, "zh-CN" },
            { UserLanguage.ZhTw, "zh-TW" },
            { UserLanguage.Id, "id-ID" },
            { UserLanguage.Th, "th-TH" },
            { UserLanguage.Vi, "vi-VN" }
        };

        /// <summary>
        /// The culture of a user language; throws for a value that is not a user language.
        /// </summary>
        protected static CultureInfo GetCulture(UserLanguage userLanguage)
        {
            return CultureInfo.GetCultureInfo(CultureNames[userLanguage]);
        }

        /// <summary>
        /// The language and country of a user language as URI paths and queries carry them, in
        /// lower case: "en" and "us" for English.
        /// </summary>
        public static void GetUriPathFromUserLanguage(UserLanguage userLanguage, out string language, out string country)
        {
            string[] parts = GetLanguageString(userLanguage).Split('-');
            language = parts[0];
            country = parts[1];
        }

        /// <summary>
        /// The language of a user language as one URI path segment: its culture name in lower
        /// case, "en-us" for English.
        /// </summary>
        public static string GetLanguageString(UserLanguage userLanguage)
        {
            return CultureNames[userLanguage].ToLowerInvariant();
        }
    }
}
