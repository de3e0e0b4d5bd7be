/*
 * Converts the projected AppDisplayInfo class to and from its raw ABI pointer form, for single
 * objects and for arrays. Every static member of the AppDisplayInfo struct is a one-line forward
 * to the WinRT marshaling helpers, and IAppDisplayInfoMethods.IID names the interface that is
 * handed out. The array members reuse CreateMarshaler2, FromManaged and FromAbi to convert each
 * element. The Dispose members take the same types that the create members return.
 * AppDisplayInfoRcwFactoryAttribute goes the other way, turning an IInspectable back into a
 * projected AppDisplayInfo.
 */
using System;
using System.ComponentModel;

namespace ABI.Windows.ApplicationModel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct AppDisplayInfo
    {
        /// <summary>
        /// A null object maps to a null reference without reaching MarshalInspectable. A non-null
        /// object is marshaled as the interface identified by IAppDisplayInfoMethods.IID, with
        /// IUnknownVftbl as the vtable type argument.
        /// </summary>
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.ApplicationModel.AppDisplayInfo obj) => obj is not null ? global::WinRT.MarshalInspectable<global::Windows.ApplicationModel.AppDisplayInfo>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.ApplicationModel.IAppDisplayInfoMethods.IID, true) : null;
        /// <summary>
        /// Unlike CreateMarshaler, this method has no null check of its own, so what a null
        /// argument yields depends on MarshalInspectable.
        /// </summary>
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.ApplicationModel.AppDisplayInfo obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.ApplicationModel.IAppDisplayInfoMethods.IID, true);
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        public static unsafe global::Windows.ApplicationModel.AppDisplayInfo FromAbi(nint thisPtr) => global::Windows.ApplicationModel.AppDisplayInfo.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise Detach takes the pointer out of the
        /// ObjectReferenceValue that CreateMarshaler2 builds. FromManagedArray calls this method
        /// for each element.
        /// </summary>
        public static unsafe nint FromManaged(global::Windows.ApplicationModel.AppDisplayInfo obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.MarshalerArray CreateMarshalerArray(global::Windows.ApplicationModel.AppDisplayInfo[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.GetAbiArray(box);
        public static unsafe global::Windows.ApplicationModel.AppDisplayInfo[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.ApplicationModel.AppDisplayInfo[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.ApplicationModel.AppDisplayInfo[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.FromManagedArray(array, (o) => FromManaged(o));
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.ApplicationModel.AppDisplayInfo>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class AppDisplayInfoRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Builds a new projected AppDisplayInfo from the given IInspectable, passing on only its
        /// ObjRef.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.ApplicationModel.AppDisplayInfo(inspectable.ObjRef);
    }
}
