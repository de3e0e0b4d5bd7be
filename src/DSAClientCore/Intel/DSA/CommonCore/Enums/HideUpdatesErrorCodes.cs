/*
 * Error codes for hiding updates; the values match HideMessagesErrorCodes one for one.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum HideUpdatesErrorCodes
    {
        NoError = 0,
        InvalidParameter = 1,
        NoMatchingIdentifiers = 2,
        UnsupportedDuration = 3,
        HideError = 4,
        SetFailed = 5,
    }
}
