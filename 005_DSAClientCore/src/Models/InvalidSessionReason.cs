/*
 * Reasons a session is found invalid; six name a changed setting or environment, two a version or
 * state mismatch.
 */
namespace DSAClientCore.Models
{
    public enum InvalidSessionReason
    {
        WrongVersion,
        OsChanged,
        UserLanguageChanged,
        SourceEnvironmentChanged,
        OverrideIntelDetectionChanged,
        InvalidSessionState,
        BetaOptInChanged,
        GraphicsDriverTypeChanged
    }
}
