using System.Runtime.InteropServices;

namespace Intel.DSA.CommonCore.Interop
{
    /// <summary>
    /// Calls into shlwapi.dll.
    /// </summary>
    public static class ShlwApiWrapper
    {
        /// <summary>
        /// True when the running Windows has the feature or is of the edition
        /// <paramref name="osType"/> names.
        /// </summary>
        [DllImport("shlwapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsOS(ShlwApiOSType osType);
    }
}
