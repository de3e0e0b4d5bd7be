/*
 * Marshals the projected StorageProvider class across the WinRT boundary by forwarding to the
 * WinRT marshaling helpers, in both directions and for single values and arrays.
 * Managed-to-pointer calls pass IStorageProviderMethods.IID to the inspectable marshaler.
 * Pointer-to-managed calls end in StorageProvider.FromAbi. The array forms call the single-value
 * methods for each element. A caller that creates a marshaler or a pointer here must release it
 * through the Dispose method of the same kind.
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
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageProvider
    {

        /// <summary>
        /// Skips the helper and returns null for a null provider.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.StorageProvider obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.StorageProvider>.CreateMarshaler<IUnknownVftbl>(obj, IStorageProviderMethods.IID, true);

        /// <summary>
        /// Makes no null test; FromManaged checks for null before calling it.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.StorageProvider obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageProviderMethods.IID, true);

        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.StorageProvider FromAbi(IntPtr thisPtr) => global::Windows.Storage.StorageProvider.FromAbi(thisPtr);

        /// <summary>
        /// Null becomes IntPtr.Zero. Otherwise the pointer is detached from the value
        /// CreateMarshaler2 returns, which leaves its release to the receiver.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.StorageProvider obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Wraps each element through CreateMarshaler2 and returns a MarshalerArray for
        /// DisposeMarshalerArray to release.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.StorageProvider[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.GetAbiArray(box);

        /// <summary>
        /// FromAbi converts each pointer in the box, mirroring the single-value path.
        /// </summary>
        public static unsafe global::Windows.Storage.StorageProvider[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.FromAbiArray(box, FromAbi);

        public static unsafe void CopyAbiArray(global::Windows.Storage.StorageProvider[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Each element goes through FromManaged, so null entries become IntPtr.Zero.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.StorageProvider[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.StorageProvider>.DisposeMarshalerArray(array);

        public static unsafe void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StorageProviderRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Supplies the runtime with a StorageProvider that wraps the given inspectable's object
        /// reference.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.StorageProvider(inspectable.ObjRef);
    }
}
