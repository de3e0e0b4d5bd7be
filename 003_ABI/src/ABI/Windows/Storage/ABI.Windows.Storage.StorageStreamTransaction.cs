/*
 * Handles marshaling of the projected StorageStreamTransaction class between managed instances and
 * raw pointers, both one at a time and in arrays. Every member is a thin forward to
 * MarshalInspectable or MarshalInterfaceHelper, with IStorageStreamTransactionMethods.IID
 * identifying the interface whenever a managed value is marshaled out. Values come in three forms:
 * an object reference, a detached pointer and an array. Each form must be released by the Dispose
 * method for that form, and the attribute class supplies wrappers for incoming pointers.
 */
using System;
using System.ComponentModel;
using global::Windows.Foundation;
using global::Windows.Storage.Streams;
using global::WinRT;
using global::WinRT.Interop;
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 1998
namespace ABI.Windows.Storage
{
    /// <summary>
    /// The struct only holds static methods; it has no fields, so nothing in it depends on
    /// initialization order.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageStreamTransaction
    {

        /// <summary>
        /// A null transaction returns null. Otherwise the helper marshals it as an inspectable for
        /// the transaction interface id, with true as its last argument.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageStreamTransaction obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.StorageStreamTransaction>.CreateMarshaler<IUnknownVftbl>(obj, IStorageStreamTransactionMethods.IID, true);

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageStreamTransaction obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageStreamTransactionMethods.IID, true);

        /// <summary>
        /// Maps a null reference to IntPtr.Zero, and otherwise reads the pointer from the
        /// reference.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.StorageStreamTransaction FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageStreamTransaction.FromAbi(thisPtr);

        /// <summary>
        /// Has two outcomes: IntPtr.Zero for null, or a pointer detached from the result of
        /// CreateMarshaler2, which the receiver then owns.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageStreamTransaction obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Applies CreateMarshaler2 to each element; DisposeMarshalerArray frees the result.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageStreamTransaction[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.GetAbiArray(box);

        public static unsafe global::Windows.Storage.StorageStreamTransaction[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Copies from the pointers in the box into the given array, converting each one with
        /// FromAbi.
        /// </summary>
        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageStreamTransaction[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.CopyAbiArray(array, box, FromAbi);

        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageStreamTransaction[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Releases a reference that CreateMarshaler made.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageStreamTransaction>.DisposeMarshalerArray(array);

        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageStreamTransactionRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the incoming inspectable's object reference in a new StorageStreamTransaction for
        /// the runtime.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageStreamTransaction(inspectable.ObjRef);
    }
}
