/*
 * Provides the conversions the projection uses to pass StorageLibraryChange objects across the
 * WinRT boundary. These turn a managed instance into an object reference or a raw pointer, turn a
 * pointer back into an instance, and do the same for arrays. Each method is a one-line forward to
 * MarshalInspectable or MarshalInterfaceHelper, keyed by IStorageLibraryChangeMethods.IID.
 * Whatever a Create or FromManaged call produces must later go to the matching Dispose method, and
 * the factory attribute below supplies new wrappers when the runtime asks for them.
 */
using System;
using System.ComponentModel;
using global::Windows.Foundation;
using global::Windows.Storage;
using global::WinRT;
using global::WinRT.Interop;
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 1998
namespace ABI.Windows.Storage
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageLibraryChange
    {

        /// <summary>
        /// A null change short-circuits to null. Otherwise the helper marshals it as an inspectable
        /// for this IID, with true as its last argument.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageLibraryChange obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.StorageLibraryChange>.CreateMarshaler<IUnknownVftbl>(obj, IStorageLibraryChangeMethods.IID, true);

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageLibraryChange obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageLibraryChangeMethods.IID, true);

        /// <summary>
        /// Returns IntPtr.Zero for a null reference, so a null result from CreateMarshaler passes
        /// through as a null pointer.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.StorageLibraryChange FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageLibraryChange.FromAbi(thisPtr);

        /// <summary>
        /// Has two cases: null maps to IntPtr.Zero, and anything else maps to the detached pointer
        /// of CreateMarshaler2, which the receiver must release.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageLibraryChange obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageLibraryChange[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.GetAbiArray(box);

        /// <summary>
        /// Each pointer in the box goes through FromAbi, the same path a single pointer takes.
        /// </summary>
        public static unsafe global::Windows.Storage.StorageLibraryChange[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.FromAbiArray(box, FromAbi);

        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageLibraryChange[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.CopyAbiArray(array, box, FromAbi);

        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageLibraryChange[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Releases a reference produced by CreateMarshaler.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChange>.DisposeMarshalerArray(array);

        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageLibraryChangeRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the incoming inspectable's object reference in a new StorageLibraryChange for the
        /// runtime.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageLibraryChange(inspectable.ObjRef);
    }
}
