// Stand-in for System.Security.Principal.WindowsBuiltInRole off Windows (README, "Stand-ins").
namespace System.Security.Principal
{
    /// <summary>
    /// Built-in groups, by their relative ids.
    /// </summary>
    public enum WindowsBuiltInRole
    {
        Administrator = 0x220
    }
}
