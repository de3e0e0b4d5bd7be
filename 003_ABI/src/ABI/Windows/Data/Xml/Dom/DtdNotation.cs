/*
 * Converts between the projected Windows.Data.Xml.Dom.DtdNotation and native interface pointers,
 * for single values and for arrays, and lets the runtime create the projected type around a native
 * object. CreateMarshaler and CreateMarshaler2 build references that GetAbi reads and
 * DisposeMarshaler releases. FromManaged returns a detached raw pointer matched by DisposeAbi. The
 * array helpers hand the same per-element conversions to MarshalInterfaceHelper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WinRT;

#pragma warning disable 

namespace ABI.Windows.Data.Xml.Dom
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]        
    internal struct DtdNotation
    {
        /// <summary>
        /// Null input yields a null reference, not a marshaler, so GetAbi then returns IntPtr.Zero.
        /// Non-null objects are marshaled for the interface whose identifier is
        /// IDtdNotationMethods.IID.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.DtdNotation obj) => obj is not null ? MarshalInspectable<global::Windows.Data.Xml.Dom.DtdNotation>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IDtdNotationMethods.IID) : null;
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.DtdNotation obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IDtdNotationMethods.IID);
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);
        public static global::Windows.Data.Xml.Dom.DtdNotation FromAbi(IntPtr thisPtr) => global::Windows.Data.Xml.Dom.DtdNotation.FromAbi(thisPtr);
        /// <summary>
        /// Null becomes IntPtr.Zero. Otherwise the CreateMarshaler2 result gives up its pointer
        /// through Detach, and DisposeAbi is the paired release for that pointer.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Data.Xml.Dom.DtdNotation obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// Elements are converted one by one with CreateMarshaler2; DisposeMarshalerArray releases
        /// the array marshaler afterwards.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.DtdNotation[] array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.GetAbiArray(box);
        public static global::Windows.Data.Xml.Dom.DtdNotation[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Data.Xml.Dom.DtdNotation[] array, object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.CopyAbiArray(array, box, FromAbi);
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Data.Xml.Dom.DtdNotation[] array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.DtdNotation>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);

    }
    
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]    
    internal sealed class DtdNotationRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the object reference of the given native inspectable in a new projected
        /// DtdNotation.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.DtdNotation(inspectable.ObjRef);
    }
}
