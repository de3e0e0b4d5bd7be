/*
 * Bridges the projected StorageLibraryChangeReader class and its raw pointer form, so a reader can
 * cross the WinRT boundary as an argument, a result or an array element. Marshaling and
 * unmarshaling are delegated to MarshalInspectable and MarshalInterfaceHelper, with
 * IStorageLibraryChangeReaderMethods.IID selecting the interface. The array methods reuse the
 * single-value methods as per-element delegates, so any change to CreateMarshaler2, FromManaged or
 * FromAbi carries over to arrays.
 */
using System;
using System.ComponentModel;
using global::Windows.Foundation;
using global::Windows.Foundation.Collections;
using global::Windows.Storage;
using global::WinRT;
using global::WinRT.Interop;
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 1998
namespace ABI.Windows.Storage
{
    /// <summary>
    /// The struct has only static members, so no instance of it carries state.
    /// EditorBrowsableState.Never keeps it out of editor completion lists.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageLibraryChangeReader
    {

        /// <summary>
        /// Null in gives null out. A non-null reader is marshaled as an inspectable for the reader
        /// interface id.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageLibraryChangeReader obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.StorageLibraryChangeReader>.CreateMarshaler<IUnknownVftbl>(obj, IStorageLibraryChangeReaderMethods.IID, true);

        /// <summary>
        /// Used by FromManaged and CreateMarshalerArray; only FromManaged filters out null first.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageLibraryChangeReader obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageLibraryChangeReaderMethods.IID, true);

        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.StorageLibraryChangeReader FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageLibraryChangeReader.FromAbi(thisPtr);

        /// <summary>
        /// Returns IntPtr.Zero for null. Otherwise it detaches the pointer from the result of
        /// CreateMarshaler2, so the caller owns that reference.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageLibraryChangeReader obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// The helper calls CreateMarshaler2 for each element; release the result with
        /// DisposeMarshalerArray.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageLibraryChangeReader[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.GetAbiArray(box);

        public static unsafe global::Windows.Storage.StorageLibraryChangeReader[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Fills the supplied array from the pointers in the box, converting each one through
        /// FromAbi.
        /// </summary>
        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageLibraryChangeReader[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Converts each element with FromManaged: a null entry becomes IntPtr.Zero, and every
        /// other entry becomes a detached pointer.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageLibraryChangeReader[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeReader>.DisposeMarshalerArray(array);

        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageLibraryChangeReaderRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Lets the runtime build a StorageLibraryChangeReader for an inspectable by wrapping its
        /// object reference.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageLibraryChangeReader(inspectable.ObjRef);
    }
}
