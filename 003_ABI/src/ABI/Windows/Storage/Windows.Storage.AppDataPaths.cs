/*
 * Converts Windows.Storage.AppDataPaths objects between their projected managed form and raw
 * interface pointers, both one at a time and in arrays, and builds a projected object from an
 * inspectable reference received from native code. Every static member of the struct hands its
 * work to the WinRT marshaling helpers and supplies the IID from IAppDataPathsMethods.
 * CreateMarshaler produces an IObjectReference, which GetAbi and DisposeMarshaler take.
 * FromManaged and DisposeAbi work on raw nint pointers instead. The attribute class supplies the
 * managed wrapper.
 */
using ABI.System;
using ABI.System.Collections.Generic;
using ABI.Windows.UI;
using System;
using System.ComponentModel;
using WinRT;
#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value 'null'
namespace ABI.Windows.Storage
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct AppDataPaths
    {
        /// <summary>
        /// A null object returns null and no helper is called. Otherwise the typed
        /// MarshalInspectable helper builds the reference from the AppDataPaths IID, and the true
        /// flag is passed through as given.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.AppDataPaths obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.Storage.AppDataPaths>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.IAppDataPathsMethods.IID, true);
        /// <summary>
        /// Uses the untyped MarshalInspectable&lt;object&gt; helper with the same IID and flag as
        /// CreateMarshaler, and returns an ObjectReferenceValue. FromManaged checks for null before
        /// it calls this.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.AppDataPaths obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.IAppDataPathsMethods.IID, true);
        /// <summary>
        /// A null reference maps to IntPtr.Zero, so a null object that went through CreateMarshaler
        /// ends up as a zero pointer.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        public static global::Windows.Storage.AppDataPaths FromAbi(nint thisPtr) => global::Windows.Storage.AppDataPaths.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise Detach takes the pointer out of the
        /// ObjectReferenceValue, so the caller now holds it rather than that value.
        /// </summary>
        public static nint FromManaged(global::Windows.Storage.AppDataPaths obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element is wrapped by CreateMarshaler2, not by CreateMarshaler, so the elements are
        /// ObjectReferenceValue marshalers.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.AppDataPaths[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.GetAbiArray(box);
        /// <summary>
        /// FromAbi is the converter for each element, so each pointer in the box becomes a
        /// projected AppDataPaths exactly as a single pointer would.
        /// </summary>
        public static global::Windows.Storage.AppDataPaths[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.AppDataPaths[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Each element goes through FromManaged, so the array {a, null} yields a's detached
        /// pointer followed by IntPtr.Zero.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.Storage.AppDataPaths[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AppDataPaths>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
namespace ABI.Windows.Storage
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class AppDataPathsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Wraps the object reference the inspectable already carries, so the new projected
            // AppDataPaths shares that reference instead of creating another.
            return new global::Windows.Storage.AppDataPaths(inspectable.ObjRef);
        }
    }
}
