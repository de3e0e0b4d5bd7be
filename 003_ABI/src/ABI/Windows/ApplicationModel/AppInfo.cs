/*
 * Marshals the projected AppInfo class across the WinRT ABI, mapping single objects and arrays
 * between managed references and native pointers. The AppInfo struct holds only static one-line
 * forwards to MarshalInspectable and MarshalInterfaceHelper, keyed by IAppInfoMethods.IID. Its
 * array members pass in FromAbi, FromManaged or CreateMarshaler2 as the per-element conversion.
 * AppInfoRcwFactoryAttribute goes the other way, building a projected AppInfo from an
 * IInspectable's object reference.
 */
using System;
using System.ComponentModel;

namespace ABI.Windows.ApplicationModel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct AppInfo
    {
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.ApplicationModel.AppInfo obj) => obj is not null ? global::WinRT.MarshalInspectable<global::Windows.ApplicationModel.AppInfo>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.ApplicationModel.IAppInfoMethods.IID, true) : null;
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.ApplicationModel.AppInfo obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.ApplicationModel.IAppInfoMethods.IID, true);
        /// <summary>
        /// Reads the native pointer from an existing object reference through the helper
        /// instantiated on object rather than on AppInfo. A null reference gives IntPtr.Zero.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        /// <summary>
        /// Delegates straight to the projected class's own FromAbi, so this struct adds no handling
        /// of its own for a zero pointer.
        /// </summary>
        public static unsafe global::Windows.ApplicationModel.AppInfo FromAbi(nint thisPtr) => global::Windows.ApplicationModel.AppInfo.FromAbi(thisPtr);
        public static unsafe nint FromManaged(global::Windows.ApplicationModel.AppInfo obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.MarshalerArray CreateMarshalerArray(global::Windows.ApplicationModel.AppInfo[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.GetAbiArray(box);
        public static unsafe global::Windows.ApplicationModel.AppInfo[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Fills the array the caller passes in, converting each native element in the box through
        /// FromAbi. It takes the same boxed form that GetAbiArray and FromAbiArray read.
        /// </summary>
        public static unsafe void CopyAbiArray(global::Windows.ApplicationModel.AppInfo[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.ApplicationModel.AppInfo[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.FromManagedArray(array, (o) => FromManaged(o));
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppInfo>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class AppInfoRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the ObjRef of the given IInspectable in a new projected AppInfo. The inspectable
        /// must be non-null, because its ObjRef is read without a check.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.ApplicationModel.AppInfo(inspectable.ObjRef);
    }
}
