// Stand-in for System.Security.AccessControl.InheritanceFlags off Windows (README, "Stand-ins").
namespace System.Security.AccessControl
{
    /// <summary>
    /// Which children inherit an access rule.
    /// </summary>
    [Flags]
    public enum InheritanceFlags
    {
        None = 0,
        ContainerInherit = 1,
        ObjectInherit = 2
    }
}
