// Stand-in for System.Security.AccessControl.AccessControlType off Windows (README, "Stand-ins").
namespace System.Security.AccessControl
{
    /// <summary>
    /// Whether an access rule allows or denies.
    /// </summary>
    public enum AccessControlType
    {
        Allow = 0,
        Deny = 1
    }
}
