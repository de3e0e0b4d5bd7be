using System.Runtime.InteropServices;

namespace Intel.DSA.CommonCore.Interop
{
    /// <summary>
    /// A property value (PROPVARIANT): its type and the data or a pointer to it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PropVariant
    {
        // The fields give the native layout; only the native calls read and write them.
#pragma warning disable CS0169
        private ushort _valueType;
        private ushort _reserved1;
        private ushort _reserved2;
        private ushort _reserved3;
        private IntPtr _value;
        private IntPtr _value2;
#pragma warning restore CS0169
    }
}
