/*
 * Marshals five projected XML DOM classes, XmlLoadSettings, XmlNamedNodeMap, XmlNodeList,
 * XmlProcessingInstruction and XmlText, between managed objects and raw WinRT ABI pointers, singly
 * and in arrays. Each class has an ABI struct of static one-line forwards, plus an RCW factory
 * attribute that wraps an IInspectable's ObjRef in a new projected instance. Four of the structs
 * go through MarshalInspectable with their class's IID. XmlText instead goes through
 * MarshalInterface over the IXmlText interface, although its disposal members still use
 * MarshalInspectable<object>. In every struct the Dispose members take the same types the create
 * members return, and the array members reuse the single-object methods as per-element callbacks.
 */
using System;
using System.ComponentModel;

namespace ABI.Windows.Data.Xml.Dom
{
    /// <summary>
    /// Has no fields: every member is static and forwards to a WinRT helper, using
    /// IXmlLoadSettingsMethods.IID where an interface must be named.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe struct XmlLoadSettings
    {
        /// <summary>
        /// Returns null for a null settings object, so callers of this overload must handle a null
        /// reference. Otherwise the object is marshaled for the IXmlLoadSettingsMethods.IID
        /// interface, with IUnknownVftbl as the vtable type.
        /// </summary>
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlLoadSettings obj) => obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Data.Xml.Dom.XmlLoadSettings>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Data.Xml.Dom.IXmlLoadSettingsMethods.IID, true) : null;
        /// <summary>
        /// Yields an ObjectReferenceValue rather than an IObjectReference and does no null test
        /// itself. FromManaged and CreateMarshalerArray both build on it.
        /// </summary>
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlLoadSettings obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Data.Xml.Dom.IXmlLoadSettingsMethods.IID, true);
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        public static unsafe global::Windows.Data.Xml.Dom.XmlLoadSettings FromAbi(nint thisPtr) => global::Windows.Data.Xml.Dom.XmlLoadSettings.FromAbi(thisPtr);
        /// <summary>
        /// For example, FromManaged(null) returns IntPtr.Zero and never calls CreateMarshaler2. A
        /// non-null object gets a fresh value from CreateMarshaler2, whose pointer is pulled out
        /// with Detach.
        /// </summary>
        public static unsafe nint FromManaged(global::Windows.Data.Xml.Dom.XmlLoadSettings obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlLoadSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.GetAbiArray(box);
        public static unsafe global::Windows.Data.Xml.Dom.XmlLoadSettings[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlLoadSettings[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// The per-element conversion is FromManaged, so any element it receives as null becomes
        /// IntPtr.Zero. The result comes back as a length and data-pointer tuple.
        /// </summary>
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlLoadSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.FromManagedArray(array, (o) => FromManaged(o));
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlLoadSettings>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlLoadSettingsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Builds the projected XmlLoadSettings around inspectable.ObjRef. The inspectable must be
        /// non-null, because its ObjRef is read without a check.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlLoadSettings(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Data.Xml.Dom
{
    /// <summary>
    /// Same shape as the XmlLoadSettings struct above, but keyed by IXmlNamedNodeMapMethods.IID and
    /// converting to and from the projected XmlNamedNodeMap.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe struct XmlNamedNodeMap
    {
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlNamedNodeMap obj) => obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Data.Xml.Dom.IXmlNamedNodeMapMethods.IID, true) : null;
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlNamedNodeMap obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Data.Xml.Dom.IXmlNamedNodeMapMethods.IID, true);
        /// <summary>
        /// Ignores the element type: the pointer comes from
        /// MarshalInterfaceHelper&lt;object&gt;.GetAbi, and a null reference short-circuits to
        /// IntPtr.Zero.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        /// <summary>
        /// Leaves construction from a raw pointer to XmlNamedNodeMap.FromAbi. FromAbiArray and
        /// CopyAbiArray pass this method in for each element.
        /// </summary>
        public static unsafe global::Windows.Data.Xml.Dom.XmlNamedNodeMap FromAbi(nint thisPtr) => global::Windows.Data.Xml.Dom.XmlNamedNodeMap.FromAbi(thisPtr);
        public static unsafe nint FromManaged(global::Windows.Data.Xml.Dom.XmlNamedNodeMap obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// Builds each element's marshaler through CreateMarshaler2 and returns them together as a
        /// MarshalerArray, the type DisposeMarshalerArray takes.
        /// </summary>
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlNamedNodeMap[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.GetAbiArray(box);
        /// <summary>
        /// Returns an array decoded from the box, whereas CopyAbiArray writes into an array the
        /// caller passes in. Both convert elements with FromAbi.
        /// </summary>
        public static unsafe global::Windows.Data.Xml.Dom.XmlNamedNodeMap[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlNamedNodeMap[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlNamedNodeMap[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.FromManagedArray(array, (o) => FromManaged(o));
        /// <summary>
        /// Takes the IObjectReference that CreateMarshaler returns and hands it to
        /// MarshalInspectable&lt;object&gt;.DisposeMarshaler, the same helper used for every
        /// element type here.
        /// </summary>
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNamedNodeMap>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlNamedNodeMapRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// A new projected XmlNamedNodeMap is built over the given inspectable's ObjRef, as in the
        /// other factories.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlNamedNodeMap(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Data.Xml.Dom
{
    /// <summary>
    /// Converts the projected XmlNodeList using IXmlNodeListMethods.IID. Its members mirror those
    /// of the XmlNamedNodeMap struct one for one.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe struct XmlNodeList
    {
        /// <summary>
        /// Here MarshalInspectable is instantiated on XmlNodeList, while CreateMarshaler2 below
        /// uses MarshalInspectable&lt;object&gt;. Both pass the same IID and true argument.
        /// </summary>
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlNodeList obj) => obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Data.Xml.Dom.XmlNodeList>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Data.Xml.Dom.IXmlNodeListMethods.IID, true) : null;
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlNodeList obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Data.Xml.Dom.IXmlNodeListMethods.IID, true);
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        public static unsafe global::Windows.Data.Xml.Dom.XmlNodeList FromAbi(nint thisPtr) => global::Windows.Data.Xml.Dom.XmlNodeList.FromAbi(thisPtr);
        /// <summary>
        /// A null-guarded entry to CreateMarshaler2: a null list gives IntPtr.Zero, and any other
        /// list gives the detached pointer of a newly built value.
        /// </summary>
        public static unsafe nint FromManaged(global::Windows.Data.Xml.Dom.XmlNodeList obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlNodeList[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        /// <summary>
        /// Reads the length and data pointer back out of a boxed array. Unlike FromAbiArray, it
        /// passes no per-element callback.
        /// </summary>
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.GetAbiArray(box);
        public static unsafe global::Windows.Data.Xml.Dom.XmlNodeList[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Writes into the array passed in, converting each native element through FromAbi.
        /// </summary>
        public static unsafe void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlNodeList[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlNodeList[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.FromManagedArray(array, (o) => FromManaged(o));
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlNodeList>.DisposeMarshalerArray(array);
        /// <summary>
        /// Takes a raw pointer, such as one FromManaged returned, and passes it to
        /// MarshalInspectable&lt;object&gt;.DisposeAbi.
        /// </summary>
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlNodeListRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps inspectable.ObjRef in a new projected XmlNodeList. A null inspectable would throw
        /// when ObjRef is read.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlNodeList(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Data.Xml.Dom
{
    /// <summary>
    /// Marshals the projected XmlProcessingInstruction class by
    /// IXmlProcessingInstructionMethods.IID, following the same pattern as the structs above.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe struct XmlProcessingInstruction
    {
        /// <summary>
        /// A null instruction gives null rather than a marshaler, so only non-null objects reach
        /// MarshalInspectable.
        /// </summary>
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlProcessingInstruction obj) => obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Data.Xml.Dom.IXmlProcessingInstructionMethods.IID, true) : null;
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlProcessingInstruction obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Data.Xml.Dom.IXmlProcessingInstructionMethods.IID, true);
        /// <summary>
        /// Accepts the IObjectReference returned by CreateMarshaler, not the ObjectReferenceValue
        /// from CreateMarshaler2. A null reference gives IntPtr.Zero.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        public static unsafe global::Windows.Data.Xml.Dom.XmlProcessingInstruction FromAbi(nint thisPtr) => global::Windows.Data.Xml.Dom.XmlProcessingInstruction.FromAbi(thisPtr);
        public static unsafe nint FromManaged(global::Windows.Data.Xml.Dom.XmlProcessingInstruction obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// The per-element callback is CreateMarshaler2, wrapped in a lambda, so elements bypass
        /// the null check that FromManaged adds.
        /// </summary>
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlProcessingInstruction[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.GetAbiArray(box);
        public static unsafe global::Windows.Data.Xml.Dom.XmlProcessingInstruction[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlProcessingInstruction[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Returns the same (length, data) tuple shape that GetAbiArray reads from a box,
        /// converting elements through FromManaged.
        /// </summary>
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlProcessingInstruction[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.FromManagedArray(array, (o) => FromManaged(o));
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlProcessingInstruction>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        /// <summary>
        /// Hands the box to MarshalInspectable&lt;object&gt;.DisposeAbiArray, the helper shared by
        /// every struct in this file.
        /// </summary>
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlProcessingInstructionRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Builds a new projected XmlProcessingInstruction from the ObjRef of the given
        /// inspectable.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlProcessingInstruction(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Data.Xml.Dom
{
    /// <summary>
    /// Differs from the other four structs in how it creates marshalers: it goes through the
    /// IXmlText interface instead of MarshalInspectable with a class IID.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe struct XmlText
    {
        /// <summary>
        /// Null gives null. A non-null XmlText is marshaled with MarshalInterface&lt;IXmlText&gt;,
        /// and this call supplies no IID, vtable type or flag argument.
        /// </summary>
        public static unsafe global::WinRT.IObjectReference CreateMarshaler(global::Windows.Data.Xml.Dom.XmlText obj) => obj is not null ? global::WinRT.MarshalInterface<global::Windows.Data.Xml.Dom.IXmlText>.CreateMarshaler(obj) : null;
        /// <summary>
        /// Passes IXmlTextMethods.IID but no true argument, unlike the MarshalInspectable calls
        /// above. FromManaged and CreateMarshalerArray both reach this method.
        /// </summary>
        public static unsafe global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Data.Xml.Dom.XmlText obj) => global::WinRT.MarshalInterface<global::Windows.Data.Xml.Dom.IXmlText>.CreateMarshaler2(obj, global::ABI.Windows.Data.Xml.Dom.IXmlTextMethods.IID);
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is not null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        /// <summary>
        /// Pointer-to-object conversion still uses the class's own FromAbi, just as it does for the
        /// other four classes.
        /// </summary>
        public static unsafe global::Windows.Data.Xml.Dom.XmlText FromAbi(nint thisPtr) => global::Windows.Data.Xml.Dom.XmlText.FromAbi(thisPtr);
        public static unsafe nint FromManaged(global::Windows.Data.Xml.Dom.XmlText obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static unsafe global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.MarshalerArray CreateMarshalerArray(global::Windows.Data.Xml.Dom.XmlText[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.GetAbiArray(box);
        public static unsafe global::Windows.Data.Xml.Dom.XmlText[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Data.Xml.Dom.XmlText[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, nint data) FromManagedArray(global::Windows.Data.Xml.Dom.XmlText[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.FromManagedArray(array, (o) => FromManaged(o));
        /// <summary>
        /// Disposal uses MarshalInspectable&lt;object&gt; even though creation went through
        /// MarshalInterface&lt;IXmlText&gt;. DisposeAbi and DisposeAbiArray below do the same.
        /// </summary>
        public static unsafe void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static unsafe void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Data.Xml.Dom.XmlText>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static unsafe void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class XmlTextRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps inspectable.ObjRef in a new projected XmlText, like the other four factory
        /// attributes.
        /// </summary>
        public unsafe override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Data.Xml.Dom.XmlText(inspectable.ObjRef);
    }
}
