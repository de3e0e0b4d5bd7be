/*
 * Error codes for hiding messages; the values match HideUpdatesErrorCodes one for one.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum HideMessagesErrorCodes
    {
        NoError = 0,
        InvalidParameter = 1,
        NoMatchingIdentifiers = 2,
        UnsupportedDuration = 3,
        HideError = 4,
        SetFailed = 5,
    }
}
