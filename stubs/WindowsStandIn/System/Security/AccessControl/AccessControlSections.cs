// Stand-in for System.Security.AccessControl.AccessControlSections off Windows (README, "Stand-ins").
namespace System.Security.AccessControl
{
    /// <summary>
    /// The parts of a security descriptor to read.
    /// </summary>
    [Flags]
    public enum AccessControlSections
    {
        None = 0,
        Audit = 1,
        Access = 2,
        Owner = 4,
        Group = 8,
        All = 15
    }
}
