/*
 * Bridges the projected XmlCDataSection runtime class and its native interface pointer, handling
 * both single values and arrays. Outgoing objects are wrapped under the IXmlCDataSection interface
 * ID by CreateMarshaler2, and FromManaged detaches that wrapper into a pointer the receiver owns.
 * Incoming pointers are turned back into projected objects by XmlCDataSection.FromAbi, and the
 * array helpers apply these conversions per element through MarshalInterfaceHelper.
 * XmlCDataSectionRcwFactoryAttribute creates the projected wrapper for a native CDATA section.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WinRT;
using WinRT.Interop;

#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0414 // The field 'xxx' is assigned but its value is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value
#pragma warning disable 8019 // Unnecessary using directive
#pragma warning disable 8305 // Type is for evaluation purposes only and is subject to change or removal in future updates.
namespace ABI.Windows.Data.Xml.Dom
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct XmlCDataSection
    {
        /// <summary>
        /// A null input short-circuits to a null marshaler. A non-null one is wrapped under
        /// IXmlCDataSectionMethods.IID, the ID of the class's default interface.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlCDataSection obj) => obj is null ? null : MarshalInspectable<global::Windows.Data.Xml.Dom.XmlCDataSection>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IXmlCDataSectionMethods.IID, true);
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlCDataSection obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IXmlCDataSectionMethods.IID, true);

        /// <summary>
        /// Turns a marshaler back into its raw pointer, with a null marshaler giving IntPtr.Zero.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Delegates to the projected class's own FromAbi, which builds the managed wrapper for the
        /// pointer.
        /// </summary>
        public static global::Windows.Data.Xml.Dom.XmlCDataSection FromAbi(IntPtr thisPtr) => global::Windows.Data.Xml.Dom.XmlCDataSection.FromAbi(thisPtr);

        /// <summary>
        /// Detaching gives the reference to the receiver of the pointer. A null object becomes
        /// IntPtr.Zero instead of creating a marshaler.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Data.Xml.Dom.XmlCDataSection obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// The array helpers pass CreateMarshaler2, FromAbi or FromManaged as per-element
        /// callbacks, so array elements follow the same conversions as single values.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlCDataSection[] array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.GetAbiArray(box);
        public static global::Windows.Data.Xml.Dom.XmlCDataSection[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlCDataSection[] array, object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlCDataSection[] array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.FromManagedArray(array,
            (o) => FromManaged(o));

        /// <summary>
        /// The dispose helpers release what the marshaling helpers above created, one value or a
        /// whole array at a time.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlCDataSection>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Runtime factory that produces the projected XmlCDataSection for an incoming inspectable.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlCDataSectionRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The inspectable's object reference is passed straight to the projected class's
        /// constructor.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlCDataSection(inspectable.ObjRef);
    }
}
