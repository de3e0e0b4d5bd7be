/*
 * Marshals AdvertisingManagerForUser between managed and native form and creates its wrapper. The
 * struct's static methods turn an instance into an IObjectReference or a raw pointer, with null
 * mapping to null or 0. They convert a pointer back through the projected class's FromAbi and do
 * the same element by element for arrays, and the Dispose methods release the results. The
 * RcwFactory attribute wraps an IInspectable's object reference in a new
 * AdvertisingManagerForUser.
 */
namespace ABI.Windows.System.UserProfile
{
    /// <summary>
    /// Holds no fields; every member is static and routes to MarshalInspectable,
    /// MarshalInterfaceHelper or the projected class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    struct AdvertisingManagerForUser
    {
        /// <summary>
        /// Null input returns null; otherwise the reference is built for the IID taken from
        /// IAdvertisingManagerForUserMethods, to be released later with DisposeMarshaler.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserProfile.AdvertisingManagerForUser obj) => (obj is not null) ? global::WinRT.MarshalInspectable<global::Windows.System.UserProfile.AdvertisingManagerForUser>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(
            obj, IAdvertisingManagerForUserMethods.IID) : default;

        public unsafe static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserProfile.AdvertisingManagerForUser obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IAdvertisingManagerForUserMethods.IID);

        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? default : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.System.UserProfile.AdvertisingManagerForUser FromAbi(nint thisPtr) => global::Windows.System.UserProfile.AdvertisingManagerForUser.FromAbi(thisPtr);


        /// <summary>
        /// Returns 0 for null; otherwise returns a pointer detached from CreateMarshaler2, which
        /// the caller then releases, for example with DisposeAbi.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserProfile.AdvertisingManagerForUser obj) => obj is null ? default : CreateMarshaler2(obj).Detach();

        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserProfile.AdvertisingManagerForUser[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.GetAbiArray(box);

        /// <summary>
        /// Each native pointer in the box goes through FromAbi, which defers to the projected
        /// class's FromAbi.
        /// </summary>
        public static global::Windows.System.UserProfile.AdvertisingManagerForUser[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.FromAbiArray(box, FromAbi);

        public static void CopyAbiArray(global::Windows.System.UserProfile.AdvertisingManagerForUser[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Null elements come out as 0 because each element passes through FromManaged before being
        /// written.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserProfile.AdvertisingManagerForUser[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AdvertisingManagerForUser>.DisposeMarshalerArray(array);

        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);

    }

}

namespace ABI.Windows.System.UserProfile
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class AdvertisingManagerForUserRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// inspectable must be non-null, since its ObjRef is read before the
        /// AdvertisingManagerForUser constructor runs.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserProfile.AdvertisingManagerForUser(inspectable.ObjRef);
    }
}
