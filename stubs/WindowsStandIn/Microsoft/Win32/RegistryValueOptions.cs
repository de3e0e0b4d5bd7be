// Stand-in for Microsoft.Win32.RegistryValueOptions off Windows (README, "Stand-ins").
namespace Microsoft.Win32
{
    /// <summary>
    /// How a value is read.
    /// </summary>
    [Flags]
    public enum RegistryValueOptions
    {
        None = 0,

        /// <summary>
        /// An ExpandString value is returned as stored, without expanding %variables%.
        /// </summary>
        DoNotExpandEnvironmentNames = 1
    }
}
