/*
 * Supplies the marshaling glue for the access-cache types. It holds an event-source cache for the
 * most-recently-used list's item-removed event, plus marshaler structs and wrapper factories for
 * the removal event args and both list classes. Get_ItemRemoved2 lazily creates one shared weak
 * table, then one event source per managed list object. That source is wired to the add and remove
 * function pointers in the native vtable. Each marshaler struct converts managed to native through
 * CreateMarshaler, CreateMarshaler2 or FromManaged, and native to managed through FromAbi, with
 * array helpers applying those per element. StorageItemAccessList marshals through its interface
 * type, while the other structs marshal as inspectables.
 */
using ABI.Windows.Foundation;
using ABI.Windows.Storage.AccessCache;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using WinRT;

#pragma warning disable 169 // warning CS0169: The field '...' is never used
#pragma warning disable 419 // warning CS0419: Ambiguous reference in cref attribute
#pragma warning disable 649 // warning CS0169: Field '...' is never assigned to
#pragma warning disable 8305 // Type is for evaluation purposes only and is subject to change or removal in future updates.

#nullable enable
namespace ABI.Windows.Storage.AccessCache
{
    internal static partial class IStorageItemMostRecentlyUsedListMethods
    {
        /// <summary>
        /// Starts null and is set once by MakeItemRemovedTable; volatile so a reader sees the
        /// published table. Keys are held weakly, so an entry and its event source go away once the
        /// list object is collected.
        /// </summary>
        private static volatile global::System.Runtime.CompilerServices.ConditionalWeakTable<object, ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList, global::Windows.Storage.AccessCache.ItemRemovedEventArgs>>>? _ItemRemoved_;
        /// <summary>
        /// CompareExchange stores the new table only while the field is still null. Two racing
        /// threads may each allocate one, but only the first is kept.
        /// </summary>
        private static global::System.Runtime.CompilerServices.ConditionalWeakTable<object, ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList, global::Windows.Storage.AccessCache.ItemRemovedEventArgs>>> MakeItemRemovedTable()
        {
            _ = global::System.Threading.Interlocked.CompareExchange(ref _ItemRemoved_, new(), null);
            // Re-reads the field instead of returning the local allocation, so a thread that lost
            // the race returns the table that won.
            return _ItemRemoved_;
        }
        /// <summary>
        /// The fast path returns the published table; MakeItemRemovedTable runs only while the
        /// field is still null.
        /// </summary>
        private static global::System.Runtime.CompilerServices.ConditionalWeakTable<object, ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList, global::Windows.Storage.AccessCache.ItemRemovedEventArgs>>> _ItemRemoved => _ItemRemoved_ ?? MakeItemRemovedTable();
        /// <summary>
        /// Returns the event source for _thisObj, creating it on the first request. Later calls
        /// with the same object get the same instance, so handlers added and removed through it
        /// share one registration state. _obj is read only when that first instance is built.
        /// </summary>
        internal static ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList, global::Windows.Storage.AccessCache.ItemRemovedEventArgs>> Get_ItemRemoved2(global::WinRT.IObjectReference _obj, object _thisObj)
        {
            // If two threads race on a new key, the table keeps a single value and both callers
            // receive that stored value.
            return _ItemRemoved.GetValue(_thisObj, (key) =>
            {
                unsafe
                {
                    // The native pointer is read once here. The two function pointers below are
                    // taken from its vtable at creation time and kept by the event source.
                    var thisPtr = _obj.ThisPtr;
                    // Slots 0 to 5 of a Windows Runtime vtable hold the IUnknown and IInspectable
                    // methods. Slot 6 is the add method: it takes a handler pointer and writes a
                    // registration token. Slot 7 is the remove method: it takes that token. Both
                    // return an int status.
                    return new global::WinRT._EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Storage_AccessCache_StorageItemMostRecentlyUsedList__global__Windows_Storage_AccessCache_ItemRemovedEventArgs_(_obj, ((delegate* unmanaged[Stdcall]<IntPtr, IntPtr, global::WinRT.EventRegistrationToken*, int>)(*(void***)thisPtr)[6]), ((delegate* unmanaged[Stdcall]<IntPtr, global::WinRT.EventRegistrationToken, int>)(*(void***)thisPtr)[7]), 0);
                }
            });
        }
    }

    /// <summary>
    /// Marshaling for the args object delivered to item-removed handlers, keyed on the
    /// IItemRemovedEventArgs interface ID.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct ItemRemovedEventArgs
    {
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.AccessCache.ItemRemovedEventArgs obj)
        {
            // Null in gives null out; DisposeMarshaler releases a non-null result.
            return obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IItemRemovedEventArgsMethods.IID, true) : null;
        }

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.AccessCache.ItemRemovedEventArgs obj)
        {
            // Value-type form of the marshaler; FromManaged and CreateMarshalerArray build on it.
            return global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IItemRemovedEventArgsMethods.IID, true);
        }

        /// <summary>
        /// A null marshaler becomes a zero pointer for native code.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Delegates to the projected class; FromAbiArray and CopyAbiArray reuse it as the
        /// per-element converter.
        /// </summary>
        public static global::Windows.Storage.AccessCache.ItemRemovedEventArgs FromAbi(IntPtr thisPtr) => global::Windows.Storage.AccessCache.ItemRemovedEventArgs.FromAbi(thisPtr);

        /// <summary>
        /// Null maps to IntPtr.Zero; otherwise the pointer is detached so it outlives the marshaler
        /// value, and DisposeAbi releases it.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Storage.AccessCache.ItemRemovedEventArgs obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.AccessCache.ItemRemovedEventArgs[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.GetAbiArray(box);
        /// <summary>
        /// Allocates a managed array and converts every native element through FromAbi.
        /// </summary>
        public static global::Windows.Storage.AccessCache.ItemRemovedEventArgs[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.AccessCache.ItemRemovedEventArgs[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Per-element FromManaged, so null entries become zero pointers.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.AccessCache.ItemRemovedEventArgs[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Releases an object reference created by CreateMarshaler.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.ItemRemovedEventArgs>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a pointer handed out by FromManaged.
        /// </summary>
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class ItemRemovedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Builds the projected args object directly on the runtime-supplied inspectable's object
        /// reference.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Storage.AccessCache.ItemRemovedEventArgs(inspectable.ObjRef);
        }
    }
}
namespace ABI.Windows.Storage.AccessCache
{
    /// <summary>
    /// The marshalers here go through MarshalInterface for IStorageItemAccessList rather than
    /// MarshalInspectable, but disposal uses the same inspectable helpers as the other structs.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct StorageItemAccessList
    {
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.AccessCache.StorageItemAccessList obj)
        {
            // Null in gives null out. No interface ID is passed, so MarshalInterface derives it
            // from the IStorageItemAccessList type argument.
            return obj is not null ? global::WinRT.MarshalInterface<global::Windows.Storage.AccessCache.IStorageItemAccessList>.CreateMarshaler(obj) : null;
        }

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.AccessCache.StorageItemAccessList obj)
        {
            // Value-type form; here the interface ID is passed explicitly to the interface
            // marshaler.
            return global::WinRT.MarshalInterface<global::Windows.Storage.AccessCache.IStorageItemAccessList>.CreateMarshaler2(obj, IStorageItemAccessListMethods.IID);
        }

        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.Storage.AccessCache.StorageItemAccessList FromAbi(IntPtr thisPtr) => global::Windows.Storage.AccessCache.StorageItemAccessList.FromAbi(thisPtr);

        /// <summary>
        /// Null maps to IntPtr.Zero; the detached pointer belongs to the caller until DisposeAbi.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Storage.AccessCache.StorageItemAccessList obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// Elements go through CreateMarshaler2, so they are marshaled as IStorageItemAccessList
        /// references as well.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.AccessCache.StorageItemAccessList[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.GetAbiArray(box);
        public static global::Windows.Storage.AccessCache.StorageItemAccessList[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.AccessCache.StorageItemAccessList[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.CopyAbiArray(array, box, FromAbi);
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.AccessCache.StorageItemAccessList[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Cleanup goes through the inspectable helper even though the reference was created
        /// through MarshalInterface.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemAccessList>.DisposeMarshalerArray(array);

        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageItemAccessListRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the inspectable's object reference in a new projected StorageItemAccessList.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Storage.AccessCache.StorageItemAccessList(inspectable.ObjRef);
        }
    }
}
namespace ABI.Windows.Storage.AccessCache
{
    /// <summary>
    /// Inspectable-based marshaling for the most-recently-used list, keyed on the same interface ID
    /// whose vtable Get_ItemRemoved2 reads.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct StorageItemMostRecentlyUsedList
    {
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList obj)
        {
            // Null in gives null out; DisposeMarshaler releases a non-null result.
            return obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IStorageItemMostRecentlyUsedListMethods.IID, true) : null;
        }

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList obj)
        {
            // Value-type form of the marshaler; FromManaged and CreateMarshalerArray build on it.
            return global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageItemMostRecentlyUsedListMethods.IID, true);
        }

        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList FromAbi(IntPtr thisPtr) => global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList.FromAbi(thisPtr);

        /// <summary>
        /// Null maps to IntPtr.Zero; otherwise the pointer is detached, to be released with
        /// DisposeAbi.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.GetAbiArray(box);
        public static global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Per-element FromManaged, so null entries become zero pointers.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.DisposeMarshalerArray(array);

        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageItemMostRecentlyUsedListRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Builds the projected list on the runtime-supplied inspectable's object reference.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList(inspectable.ObjRef);
        }
    }
}
