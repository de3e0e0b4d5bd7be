using DSAClientCore.Controllers.Configuration;
using Intel.DSA.Common.Controllers;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Enums;
using Xunit;

namespace DSA.Tests.Localization
{
    /// <summary>
    /// The language a user has set, as the service's requests carry it: the setting gives the
    /// user language (SystemDefault the system's default language), which the bridge puts in a
    /// scan request as language and country, the REST routes read back, and the configuration
    /// data address names (with the data host of the settings, so the tests are in the registry
    /// collection).
    /// </summary>
    [Collection("Registry")]
    public class LocalizationControllerTests
    {
        [Theory]
        [InlineData(LanguageSetting.En, UserLanguage.Fr, "en", "us")]
        [InlineData(LanguageSetting.SystemDefault, UserLanguage.Fr, "fr", "fr")]
        [InlineData(LanguageSetting.SystemDefault, UserLanguage.En, "en", "us")]
        [InlineData(LanguageSetting.PtBr, UserLanguage.En, "pt", "br")]
        [InlineData(LanguageSetting.ZhCn, UserLanguage.ZhTw, "zh", "cn")]
        [InlineData(LanguageSetting.SystemDefault, UserLanguage.ZhTw, "zh", "tw")]
        [InlineData(LanguageSetting.Vi, UserLanguage.En, "vi", "vn")]
        public void LanguageSettingGoesToTheUriPathAndBack(LanguageSetting setting, UserLanguage systemDefaultLanguage, string expectedLanguage, string expectedCountry)
        {
            var localization = new LocalizationController();

            UserLanguage userLanguage = localization.GetUserLanguageFromLanguageSetting(setting, systemDefaultLanguage);
            BaseLocalizationController.GetUriPathFromUserLanguage(userLanguage, out string language, out string country);

            Assert.Equal((expectedLanguage, expectedCountry), (language, country));
            Assert.Equal(userLanguage, localization.GetUserLanguageFromUriPath(language, country));
            Assert.EndsWith($"/data/{language}-{country}", ConfigurationDataSourceController.GetConfigurationDataUri(SourceEnvironment.Production, userLanguage).AbsolutePath);
        }
    }
}
