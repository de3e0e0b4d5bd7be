/*
 * Marshals the AccessListEntryView runtime class, passed across the boundary as an
 * IReadOnlyList<AccessListEntry> interface, both singly and in arrays. CreateMarshaler and
 * CreateMarshaler2 produce a managed reference to the native object, and the second one asks for
 * the IReadOnlyList interface ID. FromManaged detaches such a reference into a raw pointer for
 * native code. FromAbi goes the other way through the projected class. The array methods delegate
 * to MarshalInterfaceHelper and pass in the single-item methods for each element.
 */
using System;
using WinRT;

namespace ABI.Windows.Storage.AccessCache
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct AccessListEntryView
    {
        /// <summary>
        /// A null view gives a null reference without calling the helper.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.AccessCache.AccessListEntryView obj) => obj is null ? null : MarshalInterface<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.AccessCache.AccessListEntry>>.CreateMarshaler(obj);
        /// <summary>
        /// No null check here. FromManaged checks before it calls this.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.AccessCache.AccessListEntryView obj) => MarshalInterface<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.AccessCache.AccessListEntry>>.CreateMarshaler2(obj, ABI.System.Collections.Generic.IReadOnlyListMethods<global::Windows.Storage.AccessCache.AccessListEntry>.IID);

        /// <summary>
        /// A null reference maps to IntPtr.Zero, the native null.
        /// </summary>
        public static IntPtr GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.Storage.AccessCache.AccessListEntryView FromAbi(IntPtr thisPtr) => global::Windows.Storage.AccessCache.AccessListEntryView.FromAbi(thisPtr);

        /// <summary>
        /// Detach gives the native reference to the returned pointer so that no managed object
        /// releases it, which leaves the receiver to release it, for example with DisposeAbi.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Storage.AccessCache.AccessListEntryView obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Each element is marshaled with CreateMarshaler2, and the result must be freed with
        /// DisposeMarshalerArray.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.AccessCache.AccessListEntryView[] array) => MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.GetAbiArray(box);
        public static global::Windows.Storage.AccessCache.AccessListEntryView[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.AccessCache.AccessListEntryView[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Each element goes through FromManaged, so null elements become IntPtr.Zero in the native
        /// array.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.AccessCache.AccessListEntryView[] array) => MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.AccessCache.AccessListEntryView>.DisposeMarshalerArray((object)array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
