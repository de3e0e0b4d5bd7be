using System.Runtime.InteropServices;

namespace Intel.DSA.CommonCore.Interop
{
    /// <summary>
    /// The property-system calls of propsys.dll and shell32.dll. Each returns an HRESULT.
    /// </summary>
    public static class PropSysWrapper
    {
        /// <summary>
        /// Finds the key of a property from its canonical name, e.g. "System.AppUserModel.ToastActivatorCLSID".
        /// </summary>
        [DllImport("propsys.dll", CharSet = CharSet.Unicode)]
        public static extern int PSGetPropertyKeyFromName(string name, out PropertyKey propertyKey);

        /// <summary>
        /// Opens the property store of the file at <paramref name="path"/>.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHGetPropertyStoreFromParsingName(string path, IntPtr bindContext, GETPROPERTYSTOREFLAGS flags,
            ref Guid interfaceId, out IPropertyStore propertyStore);

        /// <summary>
        /// Makes <paramref name="propVariant"/> hold the CLSID <paramref name="clsid"/>.
        /// </summary>
        [DllImport("propsys.dll")]
        public static extern int InitPropVariantFromCLSID(ref Guid clsid, [Out] PropVariant propVariant);
    }
}
