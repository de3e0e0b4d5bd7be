/*
 * Wraps a native Windows Runtime FileInformationFactory object in a managed class. Each public
 * constructor gets the activation factory from a static cache, asks it to create the native
 * object, wraps the returned pointer in the object reference `_inner`, disposes the raw pointer,
 * and then registers the wrapper. Instance methods pass `_inner` to static ABI helper methods and
 * return their results unchanged. Equality and hashing compare the native interface pointers
 * rather than managed identity. The per-instance query-interface and type-data dictionaries are
 * created lazily, so concurrent first callers all end up with the same dictionary.
 */
using System;
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Runtime.Versioning;
using System.Threading;
using System.Runtime.CompilerServices;
using static System.Runtime.InteropServices.ComWrappers;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Collections.Concurrent;
using WinRT;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.Storage.FileProperties;

#pragma warning disable CS1573
#pragma warning disable CS0169
#pragma warning disable IDE0046 // Convert to conditional expression
namespace Windows.Storage.BulkAccess
{
    /// <summary>
    /// WinRT class Windows.Storage.BulkAccess.FileInformationFactory.
    /// </summary>
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(ABI.Windows.Storage.BulkAccess.FileInformationFactory))]
    [ABI.Windows.Storage.BulkAccess.FileInformationFactoryRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Storage.BulkAccess.IFileInformationFactory))]
    [SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 0x10000u)]
    internal sealed partial class FileInformationFactory :
        ICustomQueryInterface,
        IWinRTObject,
        IDynamicInterfaceCastable,
        IUnmanagedVirtualMethodTableProvider,
        IEquatable<FileInformationFactory>
    {
        /// <summary>
        /// Shared by all instances and read through the static property below, which replaces it
        /// whenever the cached reference is not usable in the caller's current context; volatile so
        /// a replacement written by one thread is seen by others.
        /// </summary>
        private static volatile IObjectReference ___objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory;
        /// <summary>
        /// Null until first read through IWinRTObject.QueryInterfaceCache, which creates it on
        /// demand.
        /// </summary>
        private volatile ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> _queryInterfaceCache;
        private volatile ConcurrentDictionary<RuntimeTypeHandle, object> _additionalTypeData;

        /// <summary>
        /// Reads the raw interface pointer from `_inner` when set, otherwise through the
        /// IWinRTObject.NativeObject view; the constructors, equality operators and GetHashCode all
        /// use this value.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private IObjectReference _objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory => _inner;

        /// <summary>
        /// On the first call the field is null, so the factory is fetched by class name and factory
        /// IID and stored. A later call on the same context gets the stored reference back. A call
        /// after the context has changed fetches and stores a fresh one.
        /// </summary>
        private static IObjectReference _objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory => ___objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory is { } factory && factory.IsInCurrentContext ? factory : ___objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory = ActivationFactory.Get("Windows.Storage.BulkAccess.FileInformationFactory", ABI.Windows.Storage.BulkAccess.IFileInformationFactoryFactoryMethods.IID);

        /// <summary>
        /// The IFileInformationFactory reference that all instance methods forward through;
        /// assigned once in a constructor.
        /// </summary>
        private readonly IObjectReference _inner = null;
        public FileInformationFactory(Windows.Storage.Search.IStorageQueryResultBase queryResult, Windows.Storage.FileProperties.ThumbnailMode mode)
        {
            unsafe
            {
                // Starts at default so the finally block has a defined value to pass even if the
                // factory call throws before assigning it.
                IntPtr __retval = default;
                try
                {
                    __retval = _IFileInformationFactoryFactoryMethods.CreateWithMode(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory, queryResult, mode);
                    // Wraps the returned pointer for the IFileInformationFactory IID; the finally
                    // block then hands the raw pointer to DisposeAbi whether or not this wrapping
                    // succeeded.
                    _inner = ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID, false);
                }
                finally
                {
                    global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
                }
            }
            // Must come after `_inner` is assigned, because ThisPtr reads `_inner` to get the
            // pointer being registered.
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            // Runs last, once the wrapper is registered for its native pointer.
            ComWrappersHelper.Init(_inner, false);
        }

        /// <summary>
        /// Same create, wrap, dispose and register sequence as the two-argument constructor, but
        /// also passes a requested thumbnail size to the factory.
        /// </summary>
        public FileInformationFactory(Windows.Storage.Search.IStorageQueryResultBase queryResult, Windows.Storage.FileProperties.ThumbnailMode mode, uint requestedThumbnailSize)
        {
            unsafe
            {
                IntPtr __retval = default;
                try
                {
                    __retval = _IFileInformationFactoryFactoryMethods.CreateWithModeAndSize(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory, queryResult, mode, requestedThumbnailSize);
                    _inner = ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID, false);
                }
                finally
                {
                    global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
                }
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }

        /// <summary>
        /// Adds thumbnail options to the size-taking form; otherwise follows the same sequence.
        /// </summary>
        public FileInformationFactory(Windows.Storage.Search.IStorageQueryResultBase queryResult, Windows.Storage.FileProperties.ThumbnailMode mode, uint requestedThumbnailSize, Windows.Storage.FileProperties.ThumbnailOptions thumbnailOptions)
        {
            unsafe
            {
                IntPtr __retval = default;
                try
                {
                    __retval = _IFileInformationFactoryFactoryMethods.CreateWithModeAndSizeAndOptions(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory, queryResult, mode, requestedThumbnailSize, thumbnailOptions);
                    _inner = ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID, false);
                }
                finally
                {
                    global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
                }
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }

        /// <summary>
        /// The fullest form, which also passes the delay-load flag to the factory.
        /// </summary>
        public FileInformationFactory(Windows.Storage.Search.IStorageQueryResultBase queryResult, Windows.Storage.FileProperties.ThumbnailMode mode, uint requestedThumbnailSize, Windows.Storage.FileProperties.ThumbnailOptions thumbnailOptions, bool delayLoad)
        {
            unsafe
            {
                IntPtr __retval = default;
                try
                {
                    __retval = _IFileInformationFactoryFactoryMethods.CreateWithModeAndSizeAndOptionsAndFlags(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactoryFactory, queryResult, mode, requestedThumbnailSize, thumbnailOptions, delayLoad);
                    _inner = ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID, false);
                }
                finally
                {
                    global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
                }
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }

        /// <summary>
        /// A zero pointer gives null without calling the marshaller; any other pointer is handed to
        /// MarshalInspectable to produce the managed wrapper.
        /// </summary>
        public static FileInformationFactory FromAbi(nint thisPtr) => thisPtr == default ? null : global::WinRT.MarshalInspectable<FileInformationFactory>.FromAbi(thisPtr);

        /// <summary>
        /// Wraps an existing reference by casting it to the IFileInformationFactory IID. Unlike the
        /// public constructors, this does not call RegisterObjectForInterface or
        /// ComWrappersHelper.Init.
        /// </summary>
        internal FileInformationFactory(IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.IID);

        /// <summary>
        /// A null operand counts as pointer zero, so two nulls are equal. A null and a live wrapper
        /// differ, and two distinct wrappers over the same native pointer compare equal.
        /// </summary>
        public static bool operator ==(FileInformationFactory x, FileInformationFactory y) => (x?.ThisPtr ?? IntPtr.Zero) == (y?.ThisPtr ?? IntPtr.Zero);
        public static bool operator !=(FileInformationFactory x, FileInformationFactory y) => !(x == y);
        public bool Equals(FileInformationFactory other) => this == other;
        public override bool Equals(object obj) => obj is FileInformationFactory other && this == other;
        /// <summary>
        /// Hashes the same pointer that equality compares, so equal wrappers always give equal hash
        /// codes.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool IWinRTObject.HasUnwrappableNativeObject => true;
        IObjectReference IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// CompareExchange installs the new dictionary only if the field is still null. A thread
        /// that loses the race discards its own dictionary and returns the one already stored.
        /// </summary>
        private ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> MakeQueryInterfaceCache()
        {
            _ = Interlocked.CompareExchange(ref this._queryInterfaceCache, new ConcurrentDictionary<RuntimeTypeHandle, IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        /// <summary>
        /// Fast path when the cache already exists; otherwise it is created through the
        /// compare-exchange above.
        /// </summary>
        ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> IWinRTObject.QueryInterfaceCache => (this._queryInterfaceCache ?? MakeQueryInterfaceCache());
        private ConcurrentDictionary<RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            _ = Interlocked.CompareExchange(ref this._additionalTypeData, new ConcurrentDictionary<RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        /// <summary>
        /// Same lazy, race-tolerant creation as the query-interface cache, applied to the type-data
        /// dictionary.
        /// </summary>
        ConcurrentDictionary<RuntimeTypeHandle, object> IWinRTObject.AdditionalTypeData => (this._additionalTypeData ?? MakeAdditionalTypeData());

        /// <summary>
        /// Passes the start index and maximum count through unchanged; any range checking is left
        /// to the native call.
        /// </summary>
        public Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.BulkAccess.IStorageItemInformation>> GetItemsAsync(uint startIndex, uint maxItemsToRetrieve) => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetItemsAsync(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory, startIndex, maxItemsToRetrieve);

        /// <summary>
        /// The overload without bounds passes no index or count to the ABI helper.
        /// </summary>
        public Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.BulkAccess.IStorageItemInformation>> GetItemsAsync() => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetItemsAsync(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory);

        /// <summary>
        /// Returns only files, as FileInformation, using the same start-and-count paging as
        /// GetItemsAsync.
        /// </summary>
        public Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.BulkAccess.FileInformation>> GetFilesAsync(uint startIndex, uint maxItemsToRetrieve) => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetFilesAsync(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory, startIndex, maxItemsToRetrieve);

        public Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.BulkAccess.FileInformation>> GetFilesAsync() => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetFilesAsync(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory);

        /// <summary>
        /// Folder counterpart of GetFilesAsync, returning FolderInformation entries.
        /// </summary>
        public Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.BulkAccess.FolderInformation>> GetFoldersAsync(uint startIndex, uint maxItemsToRetrieve) => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetFoldersAsync(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory, startIndex, maxItemsToRetrieve);

        public Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.BulkAccess.FolderInformation>> GetFoldersAsync() => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetFoldersAsync(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory);

        /// <summary>
        /// Typed as object because the ABI helper returns the vector untyped; callers must cast it
        /// themselves.
        /// </summary>
        public object GetVirtualizedItemsVector() => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetVirtualizedItemsVector(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory);

        public object GetVirtualizedFilesVector() => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetVirtualizedFilesVector(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory);

        public object GetVirtualizedFoldersVector() => ABI.Windows.Storage.BulkAccess.IFileInformationFactoryMethods.GetVirtualizedFoldersVector(_objRef_global__Windows_Storage_BulkAccess_IFileInformationFactory);
        /// <summary>
        /// Always false, so in GetInterface only the IInspectable check can send a request back to
        /// the default handling.
        /// </summary>
        private bool IsOverridableInterface(Guid iid) => false;

        /// <summary>
        /// IInspectable returns NotHandled so the runtime's own handling applies. Any other IID is
        /// tried on the native object, where an HRESULT of zero or more counts as success and
        /// returns the pointer through ppv.
        /// </summary>
        CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
        {
            // Sets the out parameter first so it has a defined value on the IInspectable path,
            // which returns before TryAs runs.
            ppv = default;
            if (this.IsOverridableInterface(iid) || WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }
            return ((IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0 ? 
                CustomQueryInterfaceResult.Handled : 
                CustomQueryInterfaceResult.NotHandled;
        }
    }
}
