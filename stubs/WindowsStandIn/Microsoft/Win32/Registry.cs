// Stand-in for Microsoft.Win32.Registry off Windows (README, "Stand-ins"): the root keys over the
// registry kept in the file that DSA_REGISTRY names.
namespace Microsoft.Win32
{
    /// <summary>
    /// The root keys of the registry.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// HKEY_CURRENT_USER.
        /// </summary>
        public static readonly RegistryKey CurrentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
    }
}
