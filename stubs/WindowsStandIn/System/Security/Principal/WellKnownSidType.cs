// Stand-in for System.Security.Principal.WellKnownSidType off Windows (README, "Stand-ins"): the
// members the code uses.
namespace System.Security.Principal
{
    /// <summary>
    /// Well-known security identifiers.
    /// </summary>
    public enum WellKnownSidType
    {
        LocalSystemSid = 22,
        BuiltinAdministratorsSid = 26
    }
}
