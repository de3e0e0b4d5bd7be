using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using static Intel.DSA.CommonCore.Global;
using CommonResources = Intel.DSA.CommonCore.Resources.Resources;

namespace SydeNex;

/// <summary>
/// Handles complexity associated with url selection and management
/// </summary>
public class UrlController
{
    /// <summary>
    /// Production builds use the main site link; all other builds use the beta link.
    /// </summary>
    public static string GetDsaUrl()
    {
        UpdateCulture();
        return Common.IsProdBuild() ? CommonResources.DsaUrl : CommonResources.DsaBetaUrl;
    }

    public static string GetFaqUrl()
    {
        UpdateCulture();
        return CommonResources.FAQUrl;
    }
    public static string GetSupportUrl()
    {
        UpdateCulture();
        return CommonResources.SupportUrl;
    }

    public static string GetIcipUrl()
    {
        UpdateCulture();
        return CommonResources.IcipLink;
    }

    /// <summary>
    /// Sets the thread culture so the resource lookup that follows returns the localized link. This
    /// happens only for the SystemDefault setting; any other setting leaves the current thread
    /// culture unchanged.
    /// </summary>
    private static void UpdateCulture()
    {
        ISettingsRead settingsReadController = new SettingsReadController();
        LanguageSetting languageSetting = settingsReadController.GetLanguageSetting();
        UserLanguage systemDefaultLanguage = settingsReadController.GetSystemDefaultLanguage();
        if (LanguageSetting.SystemDefault == languageSetting)
        {
            UserLanguage userLanguageFromLanguageSetting = Localization.GetUserLanguageFromLanguageSetting(
                languageSetting,
                systemDefaultLanguage
            );
            Localization.SetThreadCulture(userLanguageFromLanguageSetting);
        }
    }
}
