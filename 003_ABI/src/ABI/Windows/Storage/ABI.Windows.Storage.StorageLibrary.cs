/*
 * Marshals the projected StorageLibrary class to and from raw pointers for calls across the WinRT
 * boundary, either one value at a time or in arrays. Every member forwards to MarshalInspectable
 * or MarshalInterfaceHelper, with IStorageLibraryMethods.IID identifying the interface to marshal.
 * Element-wise work reuses CreateMarshaler2, FromManaged and FromAbi as delegates. Values made by
 * a Create or From method are released by the Dispose method that accepts the same type.
 */
using System;
using System.ComponentModel;
using global::Windows.Foundation;
using global::Windows.Foundation.Collections;
using global::Windows.Storage;
using global::Windows.Storage.Search;
using global::WinRT;
using global::WinRT.Interop;
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 1998
namespace ABI.Windows.Storage
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageLibrary
    {

        /// <summary>
        /// Marshals the library as an inspectable for the library interface id, passing true to the
        /// helper. A null library short-circuits to null.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageLibrary obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.StorageLibrary>.CreateMarshaler<IUnknownVftbl>(obj, IStorageLibraryMethods.IID, true);

        /// <summary>
        /// Unlike CreateMarshaler, this makes no null test; FromManaged performs one before calling
        /// it.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageLibrary obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageLibraryMethods.IID, true);

        /// <summary>
        /// Takes what CreateMarshaler returned, so its null result maps to IntPtr.Zero.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.StorageLibrary FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageLibrary.FromAbi(thisPtr);

        /// <summary>
        /// Example: null yields IntPtr.Zero. A live library yields the pointer that Detach removes
        /// from the marshaler value; the receiver now holds that pointer and must release it.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageLibrary obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Marshals each element with CreateMarshaler2; DisposeMarshalerArray releases the array
        /// this returns.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageLibrary[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.GetAbiArray(box);

        public static unsafe global::Windows.Storage.StorageLibrary[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.FromAbiArray(box, FromAbi);

        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageLibrary[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Because each element goes through FromManaged, a null entry becomes IntPtr.Zero in the
        /// returned data.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageLibrary[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageLibrary>.DisposeMarshalerArray(array);

        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageLibraryRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Gives the runtime a StorageLibrary for an incoming inspectable by wrapping that object's
        /// reference as it is.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageLibrary(inspectable.ObjRef);
    }
}
