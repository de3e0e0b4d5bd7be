/*
 * Lists user interface languages, each Description giving the language's own name. The numbers
 * skip 4, 7, 12 and 14, and they match LanguageSetting apart from its SystemDefault value of -1.
 */
using System.ComponentModel;

namespace Intel.DSA.Common.Rules.Enums
{
    public enum UserLanguage
    {
        [Description("English")]
        En = 0,
        [Description("Français")]
        Fr = 1,
        [Description("Deutsch")]
        De = 2,
        [Description("Español")]
        Es = 3,
        [Description("Português (Brasil)")]
        PtBr = 5,
        [Description("日本語")]
        Ja = 6,
        [Description("한국어")]
        Ko = 8,
        [Description("简体中文")]
        ZhCn = 9,
        [Description("繁體中文")]
        ZhTw = 10,
        [Description("Bahasa Indonesia")]
        Id = 11,
        [Description("ภาษาไทย")]
        Th = 13,
        [Description("Tiếng Việt")]
        Vi = 15
    }
}
