/*
 * Wraps a native object reference in a sealed class that forwards every list operation to static
 * ABI helper methods. The constructor queries the given reference for the most-recently-used-list
 * IID and keeps the result as _inner, which also serves as NativeObject. Most calls go through two
 * further references, for the access-list and second MRU interfaces. These are created lazily from
 * NativeObject with As and published once through Interlocked.CompareExchange. Equality and
 * hashing compare native interface pointers, and COM interface queries from outside are passed on
 * to the native object.
 */
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591
#pragma warning disable CS0108
#nullable enable
namespace Windows.Storage.AccessCache
{

    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList))]
    [global::ABI.Windows.Storage.AccessCache.StorageItemMostRecentlyUsedListRcwFactory]
    // Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedList))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed class StorageItemMostRecentlyUsedList : global::Windows.Storage.AccessCache.IStorageItemAccessList, global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>
    {
        /// <summary>
        /// Both fields stay null until the matching property first needs them; the Make methods
        /// below are the only writers.
        /// </summary>
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList;
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2;
        /// <summary>
        /// Reads _inner's pointer, falling back to NativeObject's pointer when _inner is null. The
        /// equality operators and GetHashCode rely on it.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        /// <summary>
        /// Used only by the ItemRemoved event accessors. The null-forgiving operator assumes the
        /// constructor has set _inner.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList => _inner!;
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList()
        {
            // CompareExchange stores the new reference only if the field is still null. If another
            // thread got there first, the reference just made by As is dropped, and the returned
            // field value is the one already stored, so all callers share one reference.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.IID), null);
            return ___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList!;
        }
        /// <summary>
        /// Fast path reads the volatile field once. Only on null does it take the slower Make path
        /// with its native As call.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList => ___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList is not null ? ___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList : Make___objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList();
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2()
        {
            // Same publish-once pattern, for the second MRU interface IID used by the visibility
            // overloads of Add and AddOrReplace.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedList2Methods.IID), null);
            return ___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2!;
        }
        private global::WinRT.IObjectReference _objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2 => ___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2 is not null ? ___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2 : Make___objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2();
        /// <summary>
        /// A zero pointer maps straight to null without calling the marshaler; any other pointer
        /// goes to MarshalInspectable.FromAbi.
        /// </summary>
        public static global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList FromAbi(nint thisPtr) { if (thisPtr == default) return null!; else return global::WinRT.MarshalInspectable<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList>.FromAbi(thisPtr); }
        private readonly global::WinRT.IObjectReference _inner = null!;
        /// <summary>
        /// The given objRef is not kept itself; only the reference returned by As for the MRU IID
        /// is stored.
        /// </summary>
        internal StorageItemMostRecentlyUsedList(global::WinRT.IObjectReference objRef) { _inner = objRef.As(global::ABI.Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedListMethods.IID); }
        /// <summary>
        /// A null operand counts as IntPtr.Zero, so two nulls compare equal. For example, null
        /// against an instance whose ThisPtr is p compares Zero with p and gives false.
        /// </summary>
        public static bool operator ==(StorageItemMostRecentlyUsedList x, StorageItemMostRecentlyUsedList y) => (x is null ? global::System.IntPtr.Zero : x.ThisPtr) == (y is null ? global::System.IntPtr.Zero : y.ThisPtr);
        public static bool operator !=(StorageItemMostRecentlyUsedList x, StorageItemMostRecentlyUsedList y) => !(x == y);
        public bool Equals(global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList other) => this == other;
        /// <summary>
        /// The as cast yields null for other types or null input, so those return false before the
        /// pointer comparison runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            var that = obj as global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList;
            return that is not null && this == that;
        }
        /// <summary>
        /// Hashes the same pointer that == compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// Returns _inner itself, so the lazily made interface references above are all derived
        /// from the constructor's queried reference.
        /// </summary>
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Same CompareExchange pattern as the interface references: a dictionary created by a
            // losing thread is discarded, and the published one is returned.
            global::System.Threading.Interlocked.CompareExchange(ref this._queryInterfaceCache, new(), null);
            return this._queryInterfaceCache;
        }
        /// <summary>
        /// Null-coalescing fast path; MakeQueryInterfaceCache runs only while the field is still
        /// null.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref this._additionalTypeData, new(), null);
            return this._additionalTypeData;
        }
        /// <summary>
        /// Lazily created map from runtime type handle to arbitrary data, published the same way as
        /// the query-interface cache.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Each add or remove calls Get_ItemRemoved2 with _inner and this, then subscribes or
        /// unsubscribes the handler on what it returns. No event state is held in this class.
        /// </summary>
        public event global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.AccessCache.StorageItemMostRecentlyUsedList, global::Windows.Storage.AccessCache.ItemRemovedEventArgs> ItemRemoved { add => global::ABI.Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedListMethods.Get_ItemRemoved2(_objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList, this).Subscribe(value); remove => global::ABI.Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedListMethods.Get_ItemRemoved2(_objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList, this).Unsubscribe(value); }
        /// <summary>
        /// The token string returned by each Add overload comes from the native call; the methods
        /// without a visibility argument all go through the access-list reference.
        /// </summary>
        public string Add(global::Windows.Storage.IStorageItem file) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.Add(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, file);
        public string Add(global::Windows.Storage.IStorageItem file, string metadata) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.Add(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, file, metadata);
        public void AddOrReplace(string token, global::Windows.Storage.IStorageItem file) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.AddOrReplace(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token, file);
        public void AddOrReplace(string token, global::Windows.Storage.IStorageItem file, string metadata) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.AddOrReplace(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token, file, metadata);
        /// <summary>
        /// The overloads with no options argument call a separate ABI helper rather than passing a
        /// default options value.
        /// </summary>
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem> GetItemAsync(string token) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.GetItemAsync(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token);
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile> GetFileAsync(string token) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.GetFileAsync(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token);
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder> GetFolderAsync(string token) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.GetFolderAsync(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token);
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem> GetItemAsync(string token, global::Windows.Storage.AccessCache.AccessCacheOptions options) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.GetItemAsync(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token, options);
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile> GetFileAsync(string token, global::Windows.Storage.AccessCache.AccessCacheOptions options) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.GetFileAsync(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token, options);
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder> GetFolderAsync(string token, global::Windows.Storage.AccessCache.AccessCacheOptions options) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.GetFolderAsync(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token, options);
        public void Remove(string token) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.Remove(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token);
        public bool ContainsItem(string token) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.ContainsItem(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, token);
        public void Clear() => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.Clear(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList);
        public bool CheckAccess(global::Windows.Storage.IStorageItem file) => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.CheckAccess(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList, file);
        /// <summary>
        /// Only the two overloads taking a RecentStorageItemVisibility use the second MRU interface
        /// reference, so that reference is created only if one of them is called.
        /// </summary>
        public string Add(global::Windows.Storage.IStorageItem file, string metadata, global::Windows.Storage.AccessCache.RecentStorageItemVisibility visibility) => global::ABI.Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedList2Methods.Add(_objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2, file, metadata, visibility);
        public void AddOrReplace(string token, global::Windows.Storage.IStorageItem file, string metadata, global::Windows.Storage.AccessCache.RecentStorageItemVisibility visibility) => global::ABI.Windows.Storage.AccessCache.IStorageItemMostRecentlyUsedList2Methods.AddOrReplace(_objRef_global__Windows_Storage_AccessCache_IStorageItemMostRecentlyUsedList2, token, file, metadata, visibility);
        /// <summary>
        /// Entries and MaximumItemsAllowed are read from native code on each access, not cached
        /// here.
        /// </summary>
        public global::Windows.Storage.AccessCache.AccessListEntryView Entries => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.get_Entries(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList);
        public uint MaximumItemsAllowed => global::ABI.Windows.Storage.AccessCache.IStorageItemAccessListMethods.get_MaximumItemsAllowed(_objRef_global__Windows_Storage_AccessCache_IStorageItemAccessList);
        /// <summary>
        /// Returns false for every IID, so in GetInterface only the IInspectable check can decline
        /// a query early.
        /// </summary>
        private bool IsOverridableInterface(global::System.Guid iid)
        {
            return false;
        }
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            // Set before any branch so that both NotHandled returns leave ppv as a zero pointer.
            ppv = default;

            // Don't let external code define the authored projected runtime class types.
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }

            // TryAs returns an HRESULT, and any non-negative value counts as success, with ppv
            // then holding the interface pointer from the native object.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }

            // A failed native query is reported as NotHandled, leaving the decision to the
            // runtime's default query handling.
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
