/*
 * Marshals three FileProperties classes, StorageItemContentProperties, StorageItemThumbnail and
 * VideoProperties, between managed objects and native WinRT pointers, both singly and in arrays.
 * StorageItemContentProperties and VideoProperties are wrapped as inspectables and queried for
 * their own class interface IIDs. StorageItemThumbnail instead goes through the
 * IRandomAccessStreamWithContentType interface from the Streams namespace, so its native pointer
 * is that interface's pointer. In every struct the array helpers reuse the single-object helpers,
 * and each producing call pairs with a Dispose call. The RcwFactory attributes turn an inspectable
 * already received into the matching projected class by passing its object reference to that
 * class's constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.Marshalling;
using Windows.Foundation.Metadata;
using static ABI.InternalTypeHelperExtensions;
#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 8305
#pragma warning disable CA1416


#pragma warning disable CS0169

namespace ABI.Windows.Storage.FileProperties
{
    /// <summary>
    /// Helpers for StorageItemContentProperties, keyed by the IStorageItemContentPropertiesMethods
    /// IID.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct StorageItemContentProperties
    {
        /// <summary>
        /// A null object gives a null reference. Otherwise an inspectable marshaler over the
        /// IUnknown vtable layout is requested for the IStorageItemContentPropertiesMethods IID.
        /// The caller frees it with DisposeMarshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.FileProperties.StorageItemContentProperties obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.FileProperties.StorageItemContentProperties>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.FileProperties.IStorageItemContentPropertiesMethods.IID);

        /// <summary>
        /// Unlike CreateMarshaler, this overload does not check for null and uses object as its
        /// generic argument, so the IID alone selects the interface. FromManaged and
        /// CreateMarshalerArray depend on it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.FileProperties.StorageItemContentProperties obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.FileProperties.IStorageItemContentPropertiesMethods.IID);

        /// <summary>
        /// Gives IntPtr.Zero for a null marshaler, so an absent properties object reaches native
        /// code as a zero pointer.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Forwards to the projected class's FromAbi, which owns the rules for wrapping a native
        /// pointer.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.FileProperties.StorageItemContentProperties FromAbi(IntPtr thisPtr) => global::Windows.Storage.FileProperties.StorageItemContentProperties.FromAbi(thisPtr);

        /// <summary>
        /// Detach leaves the caller owning the returned reference, which DisposeAbi releases later.
        /// A null object gives IntPtr.Zero and creates nothing.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.FileProperties.StorageItemContentProperties obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Every element passes through CreateMarshaler2, and the resulting MarshalerArray is freed
        /// in one DisposeMarshalerArray call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.FileProperties.StorageItemContentProperties[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        /// <summary>
        /// Reads the element count and data pointer out of the boxed marshaler array. For example,
        /// two elements give length 2 and a pointer to two interface pointers.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.GetAbiArray(box);

        /// <summary>
        /// Allocates a managed array and fills it by running each native element pointer through
        /// FromAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.FileProperties.StorageItemContentProperties[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Same conversion as FromAbiArray, but it writes into the caller's array instead of
        /// allocating a new one.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.FileProperties.StorageItemContentProperties[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Each element is converted by FromManaged, so each native slot carries its own detached
        /// reference. Free the block with DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.FileProperties.StorageItemContentProperties[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Release goes through MarshalInspectable&lt;object&gt;, matching how CreateMarshaler
        /// built the reference.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemContentProperties>.DisposeMarshalerArray(array);

        /// <summary>
        /// Counterpart of FromManaged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        /// <summary>
        /// Counterpart of FromManagedArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory attribute that builds a StorageItemContentProperties from an inspectable already in
    /// hand.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class StorageItemContentPropertiesRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Hands the inspectable's ObjRef to the constructor unchanged. Reading ObjRef on a
            // null inspectable throws.
            return new global::Windows.Storage.FileProperties.StorageItemContentProperties(inspectable.ObjRef);
        }
    }
    /// <summary>
    /// StorageItemThumbnail is projected as the IRandomAccessStreamWithContentType interface. Both
    /// marshaler overloads therefore use MarshalInterface for that stream interface instead of
    /// MarshalInspectable, and the IID comes from the Streams ABI namespace.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct StorageItemThumbnail
    {
        /// <summary>
        /// A null thumbnail gives a null reference. Any other thumbnail is wrapped through its
        /// IRandomAccessStreamWithContentType interface, and the caller frees the result with
        /// DisposeMarshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.FileProperties.StorageItemThumbnail obj) => obj is null ? null : global::WinRT.MarshalInterface<global::Windows.Storage.Streams.IRandomAccessStreamWithContentType>.CreateMarshaler(obj);

        /// <summary>
        /// The explicit IRandomAccessStreamWithContentTypeMethods IID makes the value carry the
        /// stream interface pointer. This overload has no null check of its own, and FromManaged
        /// and CreateMarshalerArray build on it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.FileProperties.StorageItemThumbnail obj) => global::WinRT.MarshalInterface<global::Windows.Storage.Streams.IRandomAccessStreamWithContentType>.CreateMarshaler2(obj, global::ABI.Windows.Storage.Streams.IRandomAccessStreamWithContentTypeMethods.IID);

        /// <summary>
        /// Same as the other structs: a null marshaler gives IntPtr.Zero, and any other marshaler
        /// gives the pointer it holds.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// The native pointer is turned back into a StorageItemThumbnail by the projected class,
        /// not by the stream interface's marshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.FileProperties.StorageItemThumbnail FromAbi(IntPtr thisPtr) => global::Windows.Storage.FileProperties.StorageItemThumbnail.FromAbi(thisPtr);

        /// <summary>
        /// Because CreateMarshaler2 is interface-based, the detached pointer here is the stream
        /// interface pointer. The caller owns it and releases it with DisposeAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.FileProperties.StorageItemThumbnail obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Each element is wrapped through the stream interface by CreateMarshaler2. Free the array
        /// with DisposeMarshalerArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.FileProperties.StorageItemThumbnail[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        /// <summary>
        /// Returns the length and data pointer held in the boxed marshaler array.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.GetAbiArray(box);

        /// <summary>
        /// Each native stream pointer becomes a StorageItemThumbnail through FromAbi above.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.FileProperties.StorageItemThumbnail[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Fills the caller's existing array element by element through FromAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.FileProperties.StorageItemThumbnail[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Each slot is produced by FromManaged and so holds a detached stream interface pointer.
        /// Pair with DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.FileProperties.StorageItemThumbnail[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Disposal uses MarshalInspectable&lt;object&gt; even though this struct builds its
        /// references with MarshalInterface.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.StorageItemThumbnail>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a pointer returned by FromManaged through the inspectable path.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory attribute that builds a StorageItemThumbnail from an inspectable already received.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class StorageItemThumbnailRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Wraps the inspectable's ObjRef in a new StorageItemThumbnail. A null inspectable
            // throws at the ObjRef access.
            return new global::Windows.Storage.FileProperties.StorageItemThumbnail(inspectable.ObjRef);
        }
    }
    /// <summary>
    /// Helpers for VideoProperties, which follow the inspectable pattern keyed by the
    /// IVideoPropertiesMethods IID.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct VideoProperties
    {
        /// <summary>
        /// A null object gives a null reference. Otherwise an inspectable marshaler is requested
        /// for the IVideoPropertiesMethods IID and must be freed with DisposeMarshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.FileProperties.VideoProperties obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.FileProperties.VideoProperties>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.FileProperties.IVideoPropertiesMethods.IID);

        /// <summary>
        /// With object as the generic argument, only this IID ties the value to VideoProperties.
        /// FromManaged and CreateMarshalerArray use this overload.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.FileProperties.VideoProperties obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.FileProperties.IVideoPropertiesMethods.IID);

        /// <summary>
        /// IntPtr.Zero stands in for a null marshaler, so a missing VideoProperties is sent as a
        /// zero pointer.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Delegates to VideoProperties.FromAbi in the projected class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.FileProperties.VideoProperties FromAbi(IntPtr thisPtr) => global::Windows.Storage.FileProperties.VideoProperties.FromAbi(thisPtr);

        /// <summary>
        /// The caller receives ownership of the detached reference and releases it with DisposeAbi.
        /// Null gives IntPtr.Zero.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.FileProperties.VideoProperties obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// One CreateMarshaler2 value per element, all freed together by DisposeMarshalerArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.FileProperties.VideoProperties[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.GetAbiArray(box);

        /// <summary>
        /// Rebuilds a managed array by converting each native pointer through FromAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.FileProperties.VideoProperties[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Converts into the array the caller passed, using FromAbi per element.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.FileProperties.VideoProperties[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Built from FromManaged per element, so each native slot owns one reference. Pair with
        /// DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.FileProperties.VideoProperties[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.FromManagedArray(array, (o) => FromManaged(o));

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.FileProperties.VideoProperties>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a pointer returned by FromManaged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        /// <summary>
        /// Releases a native array returned by FromManagedArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory attribute that builds a VideoProperties from an inspectable already received.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class VideoPropertiesRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Passes the inspectable's ObjRef to the VideoProperties constructor. A null
            // inspectable throws at the ObjRef access.
            return new global::Windows.Storage.FileProperties.VideoProperties(inspectable.ObjRef);
        }
    }
}
