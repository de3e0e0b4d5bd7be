// Stand-in for Microsoft.Win32.RegistryView off Windows (README, "Stand-ins").
namespace Microsoft.Win32
{
    /// <summary>
    /// Which view of the registry a 32-bit or 64-bit process opens. The programs here are 64-bit
    /// processes, whose default view is the 64-bit one, so both views open the same keys.
    /// </summary>
    public enum RegistryView
    {
        Default = 0,
        Registry64 = 0x100
    }
}
