// Stand-in for System.Security.AccessControl.PropagationFlags off Windows (README, "Stand-ins").
namespace System.Security.AccessControl
{
    /// <summary>
    /// How an inherited access rule propagates further.
    /// </summary>
    [Flags]
    public enum PropagationFlags
    {
        None = 0,
        NoPropagateInherit = 1,
        InheritOnly = 2
    }
}
