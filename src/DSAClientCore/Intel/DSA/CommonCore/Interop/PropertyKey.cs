using System.Runtime.InteropServices;

namespace Intel.DSA.CommonCore.Interop
{
    /// <summary>
    /// Names a shell property: its property set and its id in the set (PROPERTYKEY).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PropertyKey
    {
        /// <summary>
        /// The property set.
        /// </summary>
        public Guid FormatId;

        /// <summary>
        /// The property's id in the set.
        /// </summary>
        public uint PropertyId;
    }
}
