/*
 * Converts between the projected StorageFolder class and raw interface pointers, for single values
 * and for arrays, by forwarding every call to the WinRT marshaling helpers. A value is marshaled
 * with CreateMarshaler or CreateMarshaler2, read with GetAbi or Detach, and released with the
 * Dispose method that takes the same type. The array methods repeat this for each element through
 * the delegates they pass to the helpers.
 */
using System;
using System.ComponentModel;
using global::Windows.Storage;
using global::WinRT;
using global::WinRT.Interop;
#pragma warning disable CA1416
namespace ABI.Windows.Storage
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageFolder
    {
        /// <summary>
        /// Marshals through the IStorageFolder interface rather than as a plain inspectable. A null
        /// folder returns null without reaching the helper.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageFolder obj) => obj is null ? null : global::WinRT.MarshalInterface<global::Windows.Storage.IStorageFolder>.CreateMarshaler(obj);
        /// <summary>
        /// Makes no null test itself; FromManaged tests for null before calling it.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageFolder obj) => global::WinRT.MarshalInterface<global::Windows.Storage.IStorageFolder>.CreateMarshaler2(obj, IStorageFolderMethods.IID);
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        public static unsafe global::Windows.Storage.StorageFolder FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageFolder.FromAbi(thisPtr);
        /// <summary>
        /// A null folder gives IntPtr.Zero. Otherwise Detach takes the pointer out of the marshaler
        /// value, so the receiver then owns that reference and must release it.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageFolder obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageFolder[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.GetAbiArray(box);
        /// <summary>
        /// FromAbi is the per-element converter, so each pointer in the box becomes a StorageFolder
        /// exactly as a single pointer would.
        /// </summary>
        public static unsafe global::Windows.Storage.StorageFolder[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageFolder[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.CopyAbiArray(array, box, FromAbi);
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageFolder[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageFolder>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageFolderRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Builds the managed StorageFolder straight from the incoming inspectable's object
        /// reference, with no further query or check.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageFolder(inspectable.ObjRef);
    }
}
