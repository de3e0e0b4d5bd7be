/*
 * Converts the projected XmlAttribute runtime class to and from native pointers, singly and in
 * arrays. CreateMarshaler2 wraps an object under the IXmlAttribute interface ID, FromManaged
 * detaches that wrapper to hand the pointer out, and FromAbi rebuilds the projected object from a
 * pointer. The array helpers pass these per-element conversions to MarshalInterfaceHelper.
 * XmlAttributeRcwFactoryAttribute builds the projected wrapper when the runtime meets a native
 * attribute object.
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
    internal struct XmlAttribute
    {
        /// <summary>
        /// A null attribute gives a null marshaler without calling into MarshalInspectable.
        /// Otherwise the object is wrapped under IXmlAttributeMethods.IID.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlAttribute obj) => obj is null ? null : MarshalInspectable<global::Windows.Data.Xml.Dom.XmlAttribute>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IXmlAttributeMethods.IID, true);
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlAttribute obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IXmlAttributeMethods.IID, true);

        /// <summary>
        /// A null reference maps to IntPtr.Zero, so a null attribute crosses as a null pointer.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.Data.Xml.Dom.XmlAttribute FromAbi(IntPtr thisPtr) => global::Windows.Data.Xml.Dom.XmlAttribute.FromAbi(thisPtr);

        /// <summary>
        /// Detach gives the marshaler's reference to whoever receives the pointer, so that receiver
        /// must release it. A null attribute yields IntPtr.Zero.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Data.Xml.Dom.XmlAttribute obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// The array helpers share one rule: MarshalInterfaceHelper walks the array and uses the
        /// callback given here for each element.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlAttribute[] array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.GetAbiArray(box);
        public static global::Windows.Data.Xml.Dom.XmlAttribute[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlAttribute[] array, object box) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlAttribute[] array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.FromManagedArray(array,
            (o) => FromManaged(o));

        /// <summary>
        /// The dispose helpers undo CreateMarshaler, CreateMarshalerArray, FromManaged and
        /// FromManagedArray.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlAttribute>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory the runtime uses to create the projected XmlAttribute for a native object.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlAttributeRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The new projected XmlAttribute is built on the inspectable's existing object reference.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlAttribute(inspectable.ObjRef);
    }
}
