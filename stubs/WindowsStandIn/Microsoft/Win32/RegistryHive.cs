// Stand-in for Microsoft.Win32.RegistryHive off Windows (README, "Stand-ins").
namespace Microsoft.Win32
{
    /// <summary>
    /// The top-level keys of the registry, with their Windows handle values.
    /// </summary>
    public enum RegistryHive
    {
        ClassesRoot = unchecked((int)0x80000000),
        CurrentUser = unchecked((int)0x80000001),
        LocalMachine = unchecked((int)0x80000002),
        Users = unchecked((int)0x80000003),
        CurrentConfig = unchecked((int)0x80000005)
    }
}
