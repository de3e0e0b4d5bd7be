/*
 * Converts Windows.Storage.ApplicationData objects between managed projected instances and raw
 * interface pointers, either singly or as arrays. Each static member forwards to the
 * MarshalInspectable or MarshalInterfaceHelper helpers and keys them with the
 * IApplicationDataMethods IID. There are two paths. On the IObjectReference path, CreateMarshaler
 * feeds GetAbi and DisposeMarshaler. On the raw-pointer path, FromManaged produces a detached nint
 * and DisposeAbi takes one.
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
    internal struct ApplicationData
    {
        /// <summary>
        /// Returns null for a null object. For anything else, the typed helper builds an
        /// IObjectReference for the ApplicationData IID, and the result is cast to that interface.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.ApplicationData obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.Storage.ApplicationData>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.IApplicationDataMethods.IID, true);
        /// <summary>
        /// Same IID and flag as CreateMarshaler, but built through MarshalInspectable&lt;object&gt;
        /// and returned as an ObjectReferenceValue. The single and array FromManaged paths reach it
        /// only for non-null elements.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.ApplicationData obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.IApplicationDataMethods.IID, true);
        /// <summary>
        /// Null maps to IntPtr.Zero before the helper is reached.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        public static global::Windows.Storage.ApplicationData FromAbi(nint thisPtr) => global::Windows.Storage.ApplicationData.FromAbi(thisPtr);
        /// <summary>
        /// A null object gives IntPtr.Zero. A live one is marshaled with CreateMarshaler2 and then
        /// detached, so the returned pointer no longer belongs to the temporary value.
        /// </summary>
        public static nint FromManaged(global::Windows.Storage.ApplicationData obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.ApplicationData[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.GetAbiArray(box);
        /// <summary>
        /// Converts each element with this struct's FromAbi, which defers to the projected class's
        /// own FromAbi.
        /// </summary>
        public static global::Windows.Storage.ApplicationData[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.ApplicationData[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Routes each element through FromManaged, so null entries become zero pointers. For
        /// example, {x, null, y} gives three pointers, with the middle one zero.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.Storage.ApplicationData[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.ApplicationData>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
