// Stand-in for Microsoft.Win32.RegistryValueKind off Windows (README, "Stand-ins").
namespace Microsoft.Win32
{
    /// <summary>
    /// The data type of a registry value, with the Windows REG_* numbers.
    /// </summary>
    public enum RegistryValueKind
    {
        None = -1,
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 7,
        QWord = 11
    }
}
