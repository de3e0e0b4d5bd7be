/*
 * Marshals the projected StringMap class through the generic string-to-string dictionary
 * interface. Outgoing values are marshaled as IDictionary<string, string> using the IID from the
 * ABI dictionary helpers. Incoming pointers go through StringMap.FromAbi, and disposal uses the
 * inspectable-object helpers. The attribute class builds a StringMap around an inspectable's
 * object reference when the runtime needs a wrapper.
 */
using System;
using System.ComponentModel;
using WinRT;

namespace ABI.Windows.Foundation.Collections
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StringMap
    {
        /// <summary>
        /// A null map gives a null reference here and IntPtr.Zero from GetAbi and FromManaged.
        /// CreateMarshaler2 forwards null unchanged, together with the dictionary IID for string
        /// keys and values.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Foundation.Collections.StringMap obj) => obj is not null ? MarshalInterface<global::System.Collections.Generic.IDictionary<string, string>>.CreateMarshaler(obj) : null;
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Foundation.Collections.StringMap obj) => MarshalInterface<global::System.Collections.Generic.IDictionary<string, string>>.CreateMarshaler2(obj, global::ABI.System.Collections.Generic.IDictionaryMethods<string, string>.IID);
        public static IntPtr GetAbi(IObjectReference value) => value is not null ? MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        public static unsafe global::Windows.Foundation.Collections.StringMap FromAbi(IntPtr thisPtr) => global::Windows.Foundation.Collections.StringMap.FromAbi(thisPtr);
        public static unsafe IntPtr FromManaged(global::Windows.Foundation.Collections.StringMap obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// Each array helper hands this struct's single-item conversions to MarshalInterfaceHelper
        /// as callbacks, so every element is converted as one StringMap would be.
        /// </summary>
        public static unsafe MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.MarshalerArray CreateMarshalerArray(global::Windows.Foundation.Collections.StringMap[] array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.GetAbiArray(box);
        public static global::Windows.Foundation.Collections.StringMap[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Foundation.Collections.StringMap[] array, object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.CopyAbiArray(array, box, FromAbi);
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Foundation.Collections.StringMap[] array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.FromManagedArray(array, (o) => FromManaged(o));
        /// <summary>
        /// Reference and pointer disposal go through MarshalInspectable&lt;object&gt;, not through
        /// a StringMap-specific helper.
        /// </summary>
        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.StringMap>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StringMapRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Creates the StringMap from the inspectable's existing object reference rather than from
        /// a raw native pointer.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Foundation.Collections.StringMap(inspectable.ObjRef);
    }
}
