/*
 * Moves the BulkAccess projected classes FileInformation and FileInformationFactory across the
 * WinRT ABI boundary, both as single objects and as arrays. Each ABI struct is a set of static
 * helpers that turn a managed object into a native interface pointer, turn a native pointer back
 * into a managed object, and release whatever was produced. The array helpers run every element
 * through the single-object helpers, so a change to one element's marshaling reaches the arrays
 * too. Each paired RcwFactory attribute wraps an inspectable already in hand as the projected
 * class. Each producing call pairs with a Dispose call: CreateMarshaler with DisposeMarshaler,
 * CreateMarshalerArray with DisposeMarshalerArray, FromManaged with DisposeAbi, and
 * FromManagedArray with DisposeAbiArray.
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

namespace ABI.Windows.Storage.BulkAccess
{
    /// <summary>
    /// FileInformation is marshaled through its IStorageItemInformation interface with
    /// MarshalInterface, not as a plain inspectable the way FileInformationFactory is below, so the
    /// pointer handed to native code is for that interface's IID.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct FileInformation
    {
        /// <summary>
        /// A null object gives a null reference. Otherwise the object is wrapped through
        /// IStorageItemInformation, and the returned IObjectReference belongs to the caller until
        /// DisposeMarshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.BulkAccess.FileInformation obj) => obj is null ? null : global::WinRT.MarshalInterface<global::Windows.Storage.BulkAccess.IStorageItemInformation>.CreateMarshaler(obj);

        /// <summary>
        /// There is no null check at this level, so null is handled inside the library call. The
        /// explicit IID picks the interface pointer that the ObjectReferenceValue carries.
        /// FromManaged and CreateMarshalerArray both rely on this overload.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.BulkAccess.FileInformation obj) => global::WinRT.MarshalInterface<global::Windows.Storage.BulkAccess.IStorageItemInformation>.CreateMarshaler2(obj, global::ABI.Windows.Storage.BulkAccess.IStorageItemInformationMethods.IID);

        /// <summary>
        /// Reads the raw pointer out of a marshaler made by CreateMarshaler. A null marshaler gives
        /// IntPtr.Zero, which is how a null FileInformation reaches native code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// The reverse direction only forwards the pointer to the projected class's own FromAbi, so
        /// the wrapping rules live there.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.BulkAccess.FileInformation FromAbi(IntPtr thisPtr) => global::Windows.Storage.BulkAccess.FileInformation.FromAbi(thisPtr);

        /// <summary>
        /// Detach hands the reference held by the temporary ObjectReferenceValue to the caller, who
        /// then owns the returned pointer and releases it with DisposeAbi. A null object gives
        /// IntPtr.Zero and nothing is created.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.BulkAccess.FileInformation obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Builds one marshaler per element through CreateMarshaler2. The whole MarshalerArray is
        /// released at once with DisposeMarshalerArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.BulkAccess.FileInformation[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        /// <summary>
        /// Reads the element count and native data pointer out of a boxed marshaler array. For
        /// example, a three-element array gives length 3 and a pointer to three interface pointers.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.GetAbiArray(box);

        /// <summary>
        /// Builds a new managed array from a native box, turning each element pointer into a
        /// FileInformation through FromAbi above.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.BulkAccess.FileInformation[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Fills the caller's existing array from native data instead of allocating one, again
        /// element by element through FromAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.BulkAccess.FileInformation[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Each slot of the native array comes from FromManaged, so each slot holds its own
        /// detached reference. The block pairs with DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.BulkAccess.FileInformation[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// The release goes through MarshalInspectable&lt;object&gt; for any IObjectReference,
        /// including the interface-based one that CreateMarshaler returns.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformation>.DisposeMarshalerArray(array);

        /// <summary>
        /// Counterpart of FromManaged, releasing the reference that it detached.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory attribute whose CreateInstance turns an inspectable already obtained into the
    /// projected FileInformation.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class FileInformationRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Passes the inspectable's ObjRef straight to the FileInformation constructor. A null
            // inspectable throws at the ObjRef access.
            return new global::Windows.Storage.BulkAccess.FileInformation(inspectable.ObjRef);
        }
    }
    /// <summary>
    /// Same set of helpers for FileInformationFactory, but built on MarshalInspectable and keyed by
    /// the IFileInformationFactoryMethods IID instead of an interface projection.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct FileInformationFactory
    {
        /// <summary>
        /// A null object stays null. Otherwise an inspectable marshaler over the IUnknown vtable
        /// layout is requested for the IFileInformationFactoryMethods IID.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.BulkAccess.FileInformationFactory obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.BulkAccess.FileInformationFactory>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID);

        /// <summary>
        /// The generic argument here is object, unlike in CreateMarshaler, so only the IID ties the
        /// result to FileInformationFactory.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.BulkAccess.FileInformationFactory obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.BulkAccess.FileInformationFactory FromAbi(IntPtr thisPtr) => global::Windows.Storage.BulkAccess.FileInformationFactory.FromAbi(thisPtr);

        /// <summary>
        /// The null object gives IntPtr.Zero. Any other object gives a detached pointer that the
        /// caller must release with DisposeAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.BulkAccess.FileInformationFactory obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Each element goes through CreateMarshaler2, so the IID rule above holds for every
        /// element.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.BulkAccess.FileInformationFactory[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.GetAbiArray(box);

        /// <summary>
        /// Element pointers are converted one at a time through FromAbi above.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.BulkAccess.FileInformationFactory[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.FromAbiArray(box, FromAbi);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.BulkAccess.FileInformationFactory[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Each element becomes its own detached reference through FromManaged. Release them with
        /// DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.BulkAccess.FileInformationFactory[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.FromManagedArray(array, (o) => FromManaged(o));

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.BulkAccess.FileInformationFactory>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a pointer returned by FromManaged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class FileInformationFactoryRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // The projected FileInformationFactory is built around the existing ObjRef, so a null
            // inspectable throws here.
            return new global::Windows.Storage.BulkAccess.FileInformationFactory(inspectable.ObjRef);
        }
    }
}
