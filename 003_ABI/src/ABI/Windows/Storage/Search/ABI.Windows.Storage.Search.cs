/*
 * Converts between the projected Windows.Storage.Search runtime classes and their native ABI form
 * for the WinRT interop layer. Each class gets a static marshaling struct and an attribute. The
 * struct's methods turn a managed object into an interface pointer and back, handle whole arrays
 * through MarshalInterfaceHelper, and release what they produced. The attribute's CreateInstance
 * wraps an incoming IInspectable's object reference in the matching projected class. SortEntry
 * works differently: it is a value type copied field by field, with its string turned into a
 * native string handle and its bool into a byte. Marshalers built by a CreateMarshaler call are
 * paired with a Dispose method that releases them once the native call is done.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using WinRT;
using WinRT.Interop;

#pragma warning disable CS0169

namespace ABI.Windows.Storage.Search
{
    /// <summary>
    /// Holds no fields; the struct only groups the static conversion methods for QueryOptions under
    /// the ABI namespace.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct QueryOptions
    {
        /// <summary>
        /// Returns null for a null object without calling the helper. Otherwise it asks
        /// MarshalInspectable for a reference to the object as seen through the IQueryOptions
        /// interface ID.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Storage.Search.QueryOptions obj) => obj is null ? null : MarshalInspectable<global::Windows.Storage.Search.QueryOptions>.CreateMarshaler<IUnknownVftbl>(obj, IQueryOptionsMethods.IID, true);

        /// <summary>
        /// Unlike CreateMarshaler, this method has no null check of its own, so a null object
        /// reaches MarshalInspectable as is. The result is an ObjectReferenceValue rather than an
        /// IObjectReference, and FromManaged and CreateMarshalerArray both build on it.
        /// </summary>
        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.QueryOptions obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IQueryOptionsMethods.IID, true);

        /// <summary>
        /// A null reference maps to IntPtr.Zero, the native null. A null result from
        /// CreateMarshaler can therefore be passed straight through here.
        /// </summary>
        public static IntPtr GetAbi(IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Delegates to the projected class's own FromAbi, so how a native pointer becomes a
        /// QueryOptions instance is decided there, not in this struct.
        /// </summary>
        public static unsafe global::Windows.Storage.Search.QueryOptions FromAbi(IntPtr thisPtr) => global::Windows.Storage.Search.QueryOptions.FromAbi(thisPtr);
        /// <summary>
        /// Null becomes IntPtr.Zero. Otherwise the marshaler value is detached, so the raw pointer
        /// goes to the caller instead of staying inside a marshaler, and DisposeAbi is the matching
        /// release call.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.Search.QueryOptions obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Builds one marshaler per element through CreateMarshaler2. The returned MarshalerArray
        /// is the thing to hand to DisposeMarshalerArray once the native call no longer needs the
        /// elements.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.QueryOptions[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        /// <summary>
        /// Reads the length and data pointer out of a box that came from the array marshaling path.
        /// No element is converted here.
        /// </summary>
        public static unsafe (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.GetAbiArray(box);
        /// <summary>
        /// Allocates a new managed array and converts each native element with FromAbi above.
        /// </summary>
        public static unsafe global::Windows.Storage.Search.QueryOptions[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Fills an array the caller already has, using FromAbi per element, instead of allocating
        /// one as FromAbiArray does.
        /// </summary>
        public static unsafe void CopyAbiArray(global::Windows.Storage.Search.QueryOptions[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Each element goes through FromManaged, so a null element becomes IntPtr.Zero in the
        /// native data, and every non-null element is a detached pointer.
        /// </summary>
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Search.QueryOptions[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.FromManagedArray(array,
            (o) => FromManaged(o));

        /// <summary>
        /// The dispose methods use the object-typed helpers instead of ones typed to QueryOptions;
        /// only DisposeMarshalerArray names the element type.
        /// </summary>
        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.Search.QueryOptions>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Lets the interop layer create a QueryOptions wrapper for a native object it already holds as
    /// an IInspectable.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class QueryOptionsRcwFactoryAttribute : WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Passes the IInspectable's existing ObjRef to the QueryOptions constructor, so the new
        /// wrapper is built on that same reference and no other interface is requested here.
        /// </summary>
        public override object CreateInstance(IInspectable inspectable) => new global::Windows.Storage.Search.QueryOptions(inspectable.ObjRef);
    }

    /// <summary>
    /// Same conversions as QueryOptions above, keyed to the IStorageItemQueryResult interface ID.
    /// Apart from the class and interface names, the method bodies match line for line.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageItemQueryResult
    {
        /// <summary>
        /// The interface ID passed here decides which native interface the produced pointer stands
        /// for. A mismatch with the class would give native code a pointer of the wrong interface
        /// type.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Storage.Search.StorageItemQueryResult obj) => obj is null ? null : MarshalInspectable<global::Windows.Storage.Search.StorageItemQueryResult>.CreateMarshaler<IUnknownVftbl>(obj, IStorageItemQueryResultMethods.IID, true);

        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.StorageItemQueryResult obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IStorageItemQueryResultMethods.IID, true);

        public static IntPtr GetAbi(IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.Search.StorageItemQueryResult FromAbi(IntPtr thisPtr) => global::Windows.Storage.Search.StorageItemQueryResult.FromAbi(thisPtr);
        /// <summary>
        /// As with QueryOptions, the null test happens here and not in CreateMarshaler2, so null
        /// never reaches Detach.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.Search.StorageItemQueryResult obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element's marshaler comes from CreateMarshaler2, so these elements carry the
        /// IStorageItemQueryResult interface ID as well.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.StorageItemQueryResult[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.GetAbiArray(box);
        public static unsafe global::Windows.Storage.Search.StorageItemQueryResult[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Storage.Search.StorageItemQueryResult[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Search.StorageItemQueryResult[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.FromManagedArray(array,
            (o) => FromManaged(o));

        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageItemQueryResult>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Factory for StorageItemQueryResult wrappers around native objects that arrive as
    /// IInspectable.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageItemQueryResultRcwFactoryAttribute : WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(IInspectable inspectable) => new global::Windows.Storage.Search.StorageItemQueryResult(inspectable.ObjRef);
    }

    /// <summary>
    /// Conversions for StorageFileQueryResult, keyed to the IStorageFileQueryResult interface ID.
    /// The layout and null handling match the structs above.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageFileQueryResult
    {
        /// <summary>
        /// Null short-circuits to null. Any other object is marshaled through the
        /// IStorageFileQueryResult interface ID.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Storage.Search.StorageFileQueryResult obj) => obj is null ? null : MarshalInspectable<global::Windows.Storage.Search.StorageFileQueryResult>.CreateMarshaler<IUnknownVftbl>(obj, IStorageFileQueryResultMethods.IID, true);

        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.StorageFileQueryResult obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IStorageFileQueryResultMethods.IID, true);

        public static IntPtr GetAbi(IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Conversion from a native pointer is left entirely to StorageFileQueryResult.FromAbi.
        /// </summary>
        public static unsafe global::Windows.Storage.Search.StorageFileQueryResult FromAbi(IntPtr thisPtr) => global::Windows.Storage.Search.StorageFileQueryResult.FromAbi(thisPtr);
        public static unsafe IntPtr FromManaged(global::Windows.Storage.Search.StorageFileQueryResult obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        public static MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.StorageFileQueryResult[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.GetAbiArray(box);
        public static unsafe global::Windows.Storage.Search.StorageFileQueryResult[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Storage.Search.StorageFileQueryResult[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Null elements come out as IntPtr.Zero through FromManaged, and every other element
        /// becomes a detached pointer.
        /// </summary>
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Search.StorageFileQueryResult[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.FromManagedArray(array,
            (o) => FromManaged(o));

        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFileQueryResult>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Wraps the incoming object reference in a StorageFileQueryResult without any further checks.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageFileQueryResultRcwFactoryAttribute : WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(IInspectable inspectable) => new global::Windows.Storage.Search.StorageFileQueryResult(inspectable.ObjRef);
    }

    /// <summary>
    /// Conversions for StorageFolderQueryResult, keyed to the IStorageFolderQueryResult interface
    /// ID. Changes to one of these structs leave the others untouched, since each struct is
    /// separate.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageFolderQueryResult
    {
        /// <summary>
        /// Null short-circuits to null. Any other object is marshaled through the
        /// IStorageFolderQueryResult interface ID.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Storage.Search.StorageFolderQueryResult obj) => obj is null ? null : MarshalInspectable<global::Windows.Storage.Search.StorageFolderQueryResult>.CreateMarshaler<IUnknownVftbl>(obj, IStorageFolderQueryResultMethods.IID, true);

        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.StorageFolderQueryResult obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IStorageFolderQueryResultMethods.IID, true);

        public static IntPtr GetAbi(IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.Search.StorageFolderQueryResult FromAbi(IntPtr thisPtr) => global::Windows.Storage.Search.StorageFolderQueryResult.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise the detached pointer belongs to the caller until
        /// DisposeAbi is called on it.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.Search.StorageFolderQueryResult obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        public static MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.StorageFolderQueryResult[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.GetAbiArray(box);
        public static unsafe global::Windows.Storage.Search.StorageFolderQueryResult[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Storage.Search.StorageFolderQueryResult[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Search.StorageFolderQueryResult[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.FromManagedArray(array,
            (o) => FromManaged(o));

        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageFolderQueryResult>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Wraps the incoming object reference in a StorageFolderQueryResult.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageFolderQueryResultRcwFactoryAttribute : WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(IInspectable inspectable) => new global::Windows.Storage.Search.StorageFolderQueryResult(inspectable.ObjRef);
    }

    /// <summary>
    /// Conversions for StorageLibraryChangeTrackerTriggerDetails, keyed to its own interface ID.
    /// These follow the same pattern as the query result structs.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct StorageLibraryChangeTrackerTriggerDetails
    {
        /// <summary>
        /// Null short-circuits to null. Any other object is marshaled through the
        /// IStorageLibraryChangeTrackerTriggerDetails interface ID.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails obj) => obj is null ? null : MarshalInspectable<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.CreateMarshaler<IUnknownVftbl>(obj, IStorageLibraryChangeTrackerTriggerDetailsMethods.IID, true);

        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails obj) => MarshalInspectable<object>.CreateMarshaler2(obj, IStorageLibraryChangeTrackerTriggerDetailsMethods.IID, true);

        public static IntPtr GetAbi(IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        public static unsafe global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails FromAbi(IntPtr thisPtr) => global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise the pointer is detached from the value that
        /// CreateMarshaler2 returns.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        public static MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.GetAbiArray(box);
        /// <summary>
        /// Allocates a new managed array whose elements come from FromAbi.
        /// </summary>
        public static unsafe global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.FromManagedArray(array,
            (o) => FromManaged(o));

        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Wraps the incoming object reference in a StorageLibraryChangeTrackerTriggerDetails.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageLibraryChangeTrackerTriggerDetailsRcwFactoryAttribute : WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(IInspectable inspectable) => new global::Windows.Storage.Search.StorageLibraryChangeTrackerTriggerDetails(inspectable.ObjRef);
    }

    /// <summary>
    /// Native layout of a sort entry. Sequential layout keeps the fields in declared order, which
    /// CopyAbi and CopyManaged rely on when they write the struct directly into native memory.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct SortEntry
    {
        /// <summary>
        /// Native string handle for the property name. Who owns it depends on how the struct was
        /// built: by CreateMarshaler, where the marshaler owns it, or by FromManaged, where the
        /// struct itself carries it.
        /// </summary>
        public IntPtr PropertyName;
        /// <summary>
        /// The bool is stored as one byte, 1 for ascending and 0 otherwise. FromAbi reads any
        /// nonzero byte as true.
        /// </summary>
        public byte AscendingOrder;

        /// <summary>
        /// Keeps the string marshaler next to the ABI struct that points into it, so the pointer in
        /// __abi stays usable until Dispose runs.
        /// </summary>
        public struct Marshaler
        {
            public MarshalString _PropertyName;
            /// <summary>
            /// Its PropertyName comes from MarshalString.GetAbi on _PropertyName, so it is not
            /// meant to be read after Dispose.
            /// </summary>
            public ABI.Windows.Storage.Search.SortEntry __abi;

            /// <summary>
            /// Releases only the string marshaler, because __abi holds no other resource of its
            /// own.
            /// </summary>
            public void Dispose()
            {
                MarshalString.DisposeMarshaler(_PropertyName);
            }
        }

        /// <summary>
        /// Builds the string marshaler first and then fills the ABI struct from it. For example, an
        /// entry with AscendingOrder true yields a byte of 1 and a PropertyName taken from
        /// _PropertyName.
        /// </summary>
        public static Marshaler CreateMarshaler(global::Windows.Storage.Search.SortEntry arg)
        {
            Marshaler __marshaler = default;
            // Set only after both steps finish, so the finally block can tell a normal return from
            // an exception.
            bool __success = false;
            try
            {
                __marshaler._PropertyName = MarshalString.CreateMarshaler(arg.PropertyName);

                __marshaler.__abi = new ABI.Windows.Storage.Search.SortEntry
                {
                    PropertyName = MarshalString.GetAbi(__marshaler._PropertyName),
                    AscendingOrder = (byte)(arg.AscendingOrder ? 1 : 0)
                };
                __success = true;
                return __marshaler;
            }
            finally
            {
                // On an exception, whatever string marshaler was already created is disposed here,
                // so a failed call leaves no string handle alive. On success, the caller receives
                // the marshaler and releases it with DisposeMarshaler.
                if (!__success)
                {
                    __marshaler.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns a copy of the stored struct, but its PropertyName still belongs to the
        /// marshaler.
        /// </summary>
        public static ABI.Windows.Storage.Search.SortEntry GetAbi(Marshaler m) => m.__abi;

        /// <summary>
        /// Builds a managed SortEntry from a native one, turning any nonzero byte into true. For
        /// example, a byte of 2 gives AscendingOrder true, and 0 gives false.
        /// </summary>
        public static global::Windows.Storage.Search.SortEntry FromAbi(ABI.Windows.Storage.Search.SortEntry arg)
        {
            return new global::Windows.Storage.Search.SortEntry()
            {
                PropertyName = MarshalString.FromAbi(arg.PropertyName),
                AscendingOrder = (arg.AscendingOrder != 0)
            };
        }

        /// <summary>
        /// Unlike CreateMarshaler, this produces no marshaler: the returned struct holds the string
        /// handle itself, and DisposeAbi on that struct is the matching release.
        /// </summary>
        public static ABI.Windows.Storage.Search.SortEntry FromManaged(global::Windows.Storage.Search.SortEntry arg)
        {
            return new ABI.Windows.Storage.Search.SortEntry
            {
                PropertyName = MarshalString.FromManaged(arg.PropertyName),
                AscendingOrder = (byte)(arg.AscendingOrder ? 1 : 0)
            };
        }

        /// <summary>
        /// dest must point to writable memory of at least the size of SortEntry. The copied
        /// PropertyName still belongs to arg's marshaler, so the copy is only good while that
        /// marshaler is undisposed.
        /// </summary>
        public static void CopyAbi(Marshaler arg, IntPtr dest)
        {
            *(ABI.Windows.Storage.Search.SortEntry*)dest.ToPointer() = GetAbi(arg);
        }

        /// <summary>
        /// Writes a struct built by FromManaged, so the string handle stored at dest is released
        /// through DisposeAbi on that struct rather than through any marshaler.
        /// </summary>
        public static void CopyManaged(global::Windows.Storage.Search.SortEntry arg, IntPtr dest)
        {
            *(ABI.Windows.Storage.Search.SortEntry*)dest.ToPointer() = FromManaged(arg);
        }

        /// <summary>
        /// Forwards to the marshaler's own Dispose, which releases the property name string.
        /// </summary>
        public static void DisposeMarshaler(Marshaler m) => m.Dispose();

        /// <summary>
        /// Releases the string handle. The byte field needs no cleanup.
        /// </summary>
        public static void DisposeAbi(ABI.Windows.Storage.Search.SortEntry abi)
        {
            MarshalString.DisposeAbi(abi.PropertyName);
        }
    }

    /// <summary>
    /// Marshals SortEntryVector as a generic IList of SortEntry, rather than through a
    /// class-specific interface like the structs above.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct SortEntryVector
    {
        /// <summary>
        /// Null maps to null. Any other object goes through MarshalInterface for
        /// IList&lt;SortEntry&gt;, so the native side sees the list interface.
        /// </summary>
        public static IObjectReference CreateMarshaler(global::Windows.Storage.Search.SortEntryVector obj) => obj is null ? null : MarshalInterface<global::System.Collections.Generic.IList<global::Windows.Storage.Search.SortEntry>>.CreateMarshaler(obj);

        /// <summary>
        /// Uses the IList&lt;SortEntry&gt; interface ID from IListMethods and, unlike the structs
        /// above, passes no trailing flag. As in those structs, there is no null check here.
        /// </summary>
        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.SortEntryVector obj) => MarshalInterface<global::System.Collections.Generic.IList<global::Windows.Storage.Search.SortEntry>>.CreateMarshaler2(obj, ABI.System.Collections.Generic.IListMethods<global::Windows.Storage.Search.SortEntry>.IID);

        /// <summary>
        /// A null reference gives IntPtr.Zero. Otherwise the pointer comes from the same
        /// object-typed helper the other structs use.
        /// </summary>
        public static IntPtr GetAbi(IObjectReference value) => value is null ? IntPtr.Zero : MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Conversion from a native pointer is left to SortEntryVector.FromAbi.
        /// </summary>
        public static unsafe global::Windows.Storage.Search.SortEntryVector FromAbi(IntPtr thisPtr) => global::Windows.Storage.Search.SortEntryVector.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise the IList-based marshaler value is detached and its
        /// pointer handed to the caller.
        /// </summary>
        public static unsafe IntPtr FromManaged(global::Windows.Storage.Search.SortEntryVector obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element's marshaler goes through the IList path of CreateMarshaler2, not through an
        /// inspectable class interface.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.SortEntryVector[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static unsafe (int length, IntPtr data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.GetAbiArray(box);
        public static unsafe global::Windows.Storage.Search.SortEntryVector[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.FromAbiArray(box, FromAbi);
        public static unsafe void CopyAbiArray(global::Windows.Storage.Search.SortEntryVector[] array, object box) => MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.CopyAbiArray(array, box, FromAbi);
        public static unsafe (int length, IntPtr data) FromManagedArray(global::Windows.Storage.Search.SortEntryVector[] array) => MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.FromManagedArray(array,
            (o) => FromManaged(o));

        /// <summary>
        /// Disposal still goes through MarshalInspectable&lt;object&gt;, even though creation used
        /// MarshalInterface.
        /// </summary>
        public static void DisposeMarshaler(IObjectReference value) => MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Storage.Search.SortEntryVector>.DisposeMarshalerArray(array);
        public static void DisposeAbi(IntPtr abi) => MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Lets the interop layer create a SortEntryVector wrapper from a native object it holds as an
    /// IInspectable.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class SortEntryVectorRcwFactoryAttribute : WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the incoming object reference in a SortEntryVector, as the other factories do for
        /// their own classes.
        /// </summary>
        public override object CreateInstance(IInspectable inspectable) => new global::Windows.Storage.Search.SortEntryVector(inspectable.ObjRef);
    }
}
