/*
 * Supplies the marshaling entry points for StorageLibraryChangeTracker. These turn an instance
 * into an object reference or an owned raw pointer, turn a pointer back into an instance, and do
 * both for arrays. The work is done by MarshalInspectable and MarshalInterfaceHelper using
 * IStorageLibraryChangeTrackerMethods.IID; this struct only fixes the type arguments and the
 * per-element delegates. Cleanup is split by kind, with one Dispose method for each form a value
 * can take.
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
    internal struct StorageLibraryChangeTracker
    {

        /// <summary>
        /// Returns null for a null tracker before reaching the helper. Otherwise the helper
        /// marshals the tracker as an inspectable for the tracker interface id.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageLibraryChangeTracker obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.StorageLibraryChangeTracker>.CreateMarshaler<IUnknownVftbl>(obj, IStorageLibraryChangeTrackerMethods.IID, true);

        /// <summary>
        /// Returns an ObjectReferenceValue, the form that FromManaged detaches its pointer from.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageLibraryChangeTracker obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageLibraryChangeTrackerMethods.IID, true);

        /// <summary>
        /// A null reference gives IntPtr.Zero; otherwise the helper reads the pointer held by the
        /// reference.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Defers to the projected class's own FromAbi, which this struct also hands to the array
        /// helpers.
        /// </summary>
        public static unsafe global::Windows.Storage.StorageLibraryChangeTracker FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageLibraryChangeTracker.FromAbi(thisPtr);

        /// <summary>
        /// Example: null gives IntPtr.Zero. A tracker gives a pointer detached from its marshaler
        /// value, which the receiver now owns.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageLibraryChangeTracker obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageLibraryChangeTracker[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.GetAbiArray(box);

        public static unsafe global::Windows.Storage.StorageLibraryChangeTracker[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.FromAbiArray(box, FromAbi);

        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageLibraryChangeTracker[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Converts each element with FromManaged and returns the count together with the data
        /// pointer; release the result with DisposeAbiArray.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageLibraryChangeTracker[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        /// <summary>
        /// Frees what CreateMarshalerArray produced.
        /// </summary>
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibraryChangeTracker>.DisposeMarshalerArray(array);

        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageLibraryChangeTrackerRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the incoming inspectable's object reference in a new tracker for the runtime.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageLibraryChangeTracker(inspectable.ObjRef);
    }
}
