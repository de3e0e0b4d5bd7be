/*
 * Marshals the projected PropertySet class as its property-set interface. Outgoing objects are
 * marshaled as that interface using IPropertySetMethods.IID. Incoming pointers become a
 * PropertySet through the class's own FromAbi, and disposal uses the general inspectable-object
 * helpers. The attribute class lets the runtime wrap an existing inspectable object reference in a
 * PropertySet.
 */
using System;
using System.ComponentModel;
using WinRT;

namespace ABI.Windows.Foundation.Collections
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct PropertySet
    {
        /// <summary>
        /// Null handling differs by helper: CreateMarshaler returns null, GetAbi and FromManaged
        /// return IntPtr.Zero, and CreateMarshaler2 hands null straight to the interface marshaler.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Foundation.Collections.PropertySet obj) => obj is not null ? MarshalInterface<global::Windows.Foundation.Collections.IPropertySet>.CreateMarshaler(obj) : null;
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Foundation.Collections.PropertySet obj) => MarshalInterface<global::Windows.Foundation.Collections.IPropertySet>.CreateMarshaler2(obj, IPropertySetMethods.IID);
        public static IntPtr GetAbi(IObjectReference value) => value is not null ? MarshalInterfaceHelper<object>.GetAbi(value) : IntPtr.Zero;
        public static unsafe global::Windows.Foundation.Collections.PropertySet FromAbi(IntPtr thisPtr) => global::Windows.Foundation.Collections.PropertySet.FromAbi(thisPtr);
        public static unsafe IntPtr FromManaged(global::Windows.Foundation.Collections.PropertySet obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// The array variants supply CreateMarshaler2, FromAbi or FromManaged as per-element
        /// callbacks, so each element is converted the same way as a single PropertySet.
        /// </summary>
        public static unsafe MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.MarshalerArray CreateMarshalerArray(global::Windows.Foundation.Collections.PropertySet[] array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.GetAbiArray(box);
        public static global::Windows.Foundation.Collections.PropertySet[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Foundation.Collections.PropertySet[] array, object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.CopyAbiArray(array, box, FromAbi);
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Foundation.Collections.PropertySet[] array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.FromManagedArray(array, (o) => FromManaged(o));
        /// <summary>
        /// Marshaler and pointer disposal use the inspectable-object helpers for object rather than
        /// a PropertySet-specific path.
        /// </summary>
        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.PropertySet>.DisposeMarshalerArray(array);
        public static unsafe void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class PropertySetRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The inspectable's object reference is passed to the PropertySet constructor, so the new
        /// wrapper is built on that reference rather than on a raw pointer.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Foundation.Collections.PropertySet(inspectable.ObjRef);
    }
}
