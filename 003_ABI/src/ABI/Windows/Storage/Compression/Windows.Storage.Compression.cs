/*
 * Provides the ABI marshaling for the two compression classes, Compressor and Decompressor, so
 * they can be passed to and received from native WinRT code singly or in arrays. Both structs
 * follow one pattern: each object is wrapped as an inspectable and queried for its own class
 * interface IID, either into a marshaler the caller disposes or into a detached raw pointer the
 * caller releases. The array helpers reuse the single-object conversions element by element. Each
 * RcwFactory attribute rebuilds the projected class from an inspectable that has already been
 * received. Compressor and Decompressor differ only in the type and the IID they use.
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

namespace ABI.Windows.Storage.Compression
{
    /// <summary>
    /// ABI helpers for Compressor, keyed by the ICompressorMethods IID throughout.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct Compressor
    {
        /// <summary>
        /// A null compressor gives a null reference. Otherwise the inspectable marshaler is asked
        /// for the ICompressorMethods IID, and the caller must free the result with
        /// DisposeMarshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.Compression.Compressor obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.Compression.Compressor>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.Compression.ICompressorMethods.IID);

        /// <summary>
        /// This overload returns an ObjectReferenceValue instead of an IObjectReference and has no
        /// null check of its own. FromManaged and CreateMarshalerArray build on it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Compression.Compressor obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.Compression.ICompressorMethods.IID);

        /// <summary>
        /// Null maps to IntPtr.Zero, so a missing compressor is sent to native code as a zero
        /// pointer.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Forwards to Compressor.FromAbi in the projected class, which decides how the pointer
        /// becomes a managed object.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.Compression.Compressor FromAbi(IntPtr thisPtr) => global::Windows.Storage.Compression.Compressor.FromAbi(thisPtr);

        /// <summary>
        /// Detach moves ownership of the reference out of the value returned by CreateMarshaler2.
        /// The caller must release the pointer with DisposeAbi. Null short-circuits to IntPtr.Zero.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.Compression.Compressor obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// One CreateMarshaler2 result per element, later released together through
        /// DisposeMarshalerArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Compression.Compressor[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        /// <summary>
        /// Returns the length and data pointer held in a boxed marshaler array. For example, an
        /// empty array gives length 0.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.GetAbiArray(box);

        /// <summary>
        /// Native element pointers become Compressor objects one by one through FromAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.Compression.Compressor[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.FromAbiArray(box, FromAbi);

        /// <summary>
        /// Writes into an array the caller already allocated, converting each native element
        /// through FromAbi.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.Compression.Compressor[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Each element is converted with FromManaged, so each native slot owns one reference and
        /// the block pairs with DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Compression.Compressor[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Releases a marshaler from CreateMarshaler through MarshalInspectable&lt;object&gt;.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Compressor>.DisposeMarshalerArray(array);

        /// <summary>
        /// Pairs with FromManaged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory attribute that rebuilds a Compressor around an inspectable that has already been
    /// received.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class CompressorRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Uses the inspectable's ObjRef as it stands, so a null inspectable fails at the
            // ObjRef access.
            return new global::Windows.Storage.Compression.Compressor(inspectable.ObjRef);
        }
    }
    /// <summary>
    /// Mirror of the Compressor helpers for Decompressor, using the IDecompressorMethods IID in
    /// both marshaler overloads.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal struct Decompressor
    {
        /// <summary>
        /// A null object gives a null reference. Any other object gets an inspectable marshaler for
        /// the IDecompressorMethods IID, which the caller frees with DisposeMarshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.Compression.Decompressor obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.Compression.Decompressor>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Storage.Compression.IDecompressorMethods.IID);

        /// <summary>
        /// The generic argument is object, so only the IID passed here fixes which interface
        /// pointer the value holds.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Compression.Decompressor obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Storage.Compression.IDecompressorMethods.IID);

        /// <summary>
        /// A null marshaler gives IntPtr.Zero, which stands for a null decompressor on the native
        /// side.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::Windows.Storage.Compression.Decompressor FromAbi(IntPtr thisPtr) => global::Windows.Storage.Compression.Decompressor.FromAbi(thisPtr);

        /// <summary>
        /// Returns a detached pointer the caller owns. A null object gives IntPtr.Zero without
        /// creating a marshaler.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static IntPtr FromManaged(global::Windows.Storage.Compression.Decompressor obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Per-element CreateMarshaler2, freed as a group with DisposeMarshalerArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Compression.Decompressor[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.GetAbiArray(box);

        /// <summary>
        /// Converts each native element back through FromAbi above.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe global::Windows.Storage.Compression.Decompressor[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.FromAbiArray(box, FromAbi);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe void CopyAbiArray(global::Windows.Storage.Compression.Decompressor[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Built from FromManaged per element. Pair it with DisposeAbiArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Compression.Decompressor[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.FromManagedArray(array, (o) => FromManaged(o));

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Compression.Decompressor>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a pointer obtained from FromManaged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        /// <summary>
        /// Releases a native array obtained from FromManagedArray.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "Marshalling code for supported types is handled by the CsWinRT source generator.")]
    internal sealed class DecompressorRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Wraps the inspectable's ObjRef in a new Decompressor. A null inspectable throws at
            // the ObjRef access.
            return new global::Windows.Storage.Compression.Decompressor(inspectable.ObjRef);
        }
    }
}
