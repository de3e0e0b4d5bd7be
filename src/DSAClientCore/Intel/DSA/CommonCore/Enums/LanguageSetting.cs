/*
 * Language choices with the same values as UserLanguage, plus SystemDefault at -1, which is
 * outside UserLanguage's range.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum LanguageSetting
    {
        SystemDefault = -1,
        En = 0,
        Fr = 1,
        De = 2,
        Es = 3,
        PtBr = 5,
        Ja = 6,
        Ko = 8,
        ZhCn = 9,
        ZhTw = 10,
        Id = 11,
        Th = 13,
        Vi = 15
    }
}
