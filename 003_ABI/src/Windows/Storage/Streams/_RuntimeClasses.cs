/*
 * Wraps two Windows Runtime objects, an asynchronous load operation that yields a uint and a data
 * reader, as managed classes that hold no state of their own and forward each member to the native
 * object. Each instance keeps one native reference in _inner, taken either from an existing object
 * reference or, for the reader's public constructor, from the class's activation factory. Further
 * interface views and the per-instance caches are created on first use and published with
 * Interlocked.CompareExchange, so threads that race converge on one stored value. Static factory
 * and statics references are shared by all readers and fetched again when the cached one is not
 * usable in the current context. Equality and hashing compare native pointers, and COM queries
 * other than IInspectable are answered by the native object.
 */
namespace Windows.Storage.Streams
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Storage.Streams.DataReaderLoadOperation))]
    [global::ABI.Windows.Storage.Streams.DataReaderLoadOperationRcwFactory()]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Foundation.IAsyncOperation<uint>))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 0x10000)]
    internal sealed class DataReaderLoadOperation : global::Windows.Foundation.IAsyncOperation<uint>,
        global::Windows.Foundation.IAsyncInfo,
        global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<DataReaderLoadOperation>
    {
        /// <summary>
        /// Lazily filled view of the native object as IAsyncOperation&lt;uint&gt;. It is volatile
        /// so the null check in the accessor below sees a reference that another thread has
        /// published.
        /// </summary>
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_Foundation_IAsyncOperation_uint_;
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_Foundation_IAsyncInfo;
        /// <summary>
        /// Both caches start null and are created on first access through the IWinRTObject members
        /// further down.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;

        /// <summary>
        /// Pointer used by ==, != and GetHashCode. Both branches come back to _inner, because
        /// NativeObject returns _inner in this class.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

        private global::WinRT.IObjectReference Make___objRef_global__Windows_Foundation_IAsyncOperation_uint_()
        {
            // Runs only while the cache is still empty, so the IAsyncOperation<uint> instantiation
            // is initialized before the first query for that interface.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_UInt32.EnsureInitialized();
            // The query runs on every racing thread, but CompareExchange stores a result only
            // while the field is still null. A thread that loses the race drops its own reference
            // and returns the winner's, so every caller ends up with the same instance.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Foundation_IAsyncOperation_uint_, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Foundation.IAsyncOperationMethods<uint>.IID), null);
            return ___objRef_global__Windows_Foundation_IAsyncOperation_uint_;
        }
        /// <summary>
        /// Fast path: after the first fill, each GetResults or Completed call reads the cached
        /// field and makes no new query.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Foundation_IAsyncOperation_uint_ => ___objRef_global__Windows_Foundation_IAsyncOperation_uint_ ?? Make___objRef_global__Windows_Foundation_IAsyncOperation_uint_();
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Foundation_IAsyncInfo()
        {
            // Same publish-once pattern as above, here for the IAsyncInfo view used by Cancel,
            // Close and the status properties.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Foundation_IAsyncInfo, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Foundation.IAsyncInfoMethods.IID), null);
            return ___objRef_global__Windows_Foundation_IAsyncInfo;
        }
        private global::WinRT.IObjectReference _objRef_global__Windows_Foundation_IAsyncInfo => ___objRef_global__Windows_Foundation_IAsyncInfo ?? Make___objRef_global__Windows_Foundation_IAsyncInfo();

        /// <summary>
        /// A zero pointer maps straight to null without calling the marshaler. Any other pointer is
        /// resolved through MarshalInspectable.
        /// </summary>
        public static new global::Windows.Storage.Streams.DataReaderLoadOperation FromAbi(nint thisPtr) => thisPtr == global::System.IntPtr.Zero ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.Streams.DataReaderLoadOperation>.FromAbi(thisPtr);


        /// <summary>
        /// The one native reference from which every other view is derived. It is readonly and
        /// assigned only in a constructor, so it stays fixed for the life of the wrapper.
        /// </summary>
        private readonly global::WinRT.IObjectReference _inner = null;
        internal DataReaderLoadOperation(global::WinRT.IObjectReference objRef)
        {
            // Narrows the incoming reference to the IAsyncOperation<uint> IID, so ThisPtr and
            // equality use that interface's pointer rather than the pointer of whatever interface
            // objRef held.
            _inner = objRef.As(global::ABI.Windows.Foundation.IAsyncOperationMethods<uint>.IID);
        }
        /// <summary>
        /// Identity is the native pointer, not the managed reference. Two wrappers over the same
        /// pointer compare equal, and null counts as pointer zero: null == null is true, and a
        /// wrapper with a nonzero pointer never equals null.
        /// </summary>
        public static bool operator ==(DataReaderLoadOperation x, DataReaderLoadOperation y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(DataReaderLoadOperation x, DataReaderLoadOperation y) => !(x == y);
        public bool Equals(DataReaderLoadOperation other) => this == other;
        public override bool Equals(object obj) => obj is DataReaderLoadOperation other && this == other;
        /// <summary>
        /// Consistent with ==, because both read ThisPtr, so equal wrappers hash alike in
        /// dictionaries and sets.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // If another thread has already installed a dictionary, the one created here is
            // discarded and the installed one is returned.
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }

        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }

        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();

        /// <summary>
        /// Goes through the IAsyncOperation&lt;uint&gt; view. The first call here or on Completed
        /// triggers that view's query.
        /// </summary>
        public uint GetResults() => global::ABI.Windows.Foundation.IAsyncOperationMethods<uint>.GetResults(_objRef_global__Windows_Foundation_IAsyncOperation_uint_);

        /// <summary>
        /// Cancel, Close, ErrorCode, Id and Status all use the separate IAsyncInfo view, whose
        /// query happens on the first of these calls.
        /// </summary>
        public void Cancel() => global::ABI.Windows.Foundation.IAsyncInfoMethods.Cancel(_objRef_global__Windows_Foundation_IAsyncInfo);

        public void Close() => global::ABI.Windows.Foundation.IAsyncInfoMethods.Close(_objRef_global__Windows_Foundation_IAsyncInfo);

        /// <summary>
        /// The getter and the setter both go to the native object, and the wrapper keeps no copy of
        /// the handler.
        /// </summary>
        public global::Windows.Foundation.AsyncOperationCompletedHandler<uint> Completed { get => global::ABI.Windows.Foundation.IAsyncOperationMethods<uint>.get_Completed(_objRef_global__Windows_Foundation_IAsyncOperation_uint_); set => global::ABI.Windows.Foundation.IAsyncOperationMethods<uint>.set_Completed(_objRef_global__Windows_Foundation_IAsyncOperation_uint_, value); }
        public global::System.Exception ErrorCode => global::ABI.Windows.Foundation.IAsyncInfoMethods.get_ErrorCode(_objRef_global__Windows_Foundation_IAsyncInfo);
        public uint Id => global::ABI.Windows.Foundation.IAsyncInfoMethods.get_Id(_objRef_global__Windows_Foundation_IAsyncInfo);
        public global::Windows.Foundation.AsyncStatus Status => global::ABI.Windows.Foundation.IAsyncInfoMethods.get_Status(_objRef_global__Windows_Foundation_IAsyncInfo);

        /// <summary>
        /// Returns false for every IID, so in GetInterface only IInspectable is turned away before
        /// delegation.
        /// </summary>
        bool IsOverridableInterface(global::System.Guid iid) => false;

        /// <summary>
        /// Clears ppv first, so each NotHandled return leaves it zero. Under ICustomQueryInterface,
        /// NotHandled lets the runtime's default lookup proceed, which is how IInspectable requests
        /// are left to the runtime.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = global::System.IntPtr.Zero;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // TryAs yields an HRESULT, and any value of zero or above counts as success. In that
            // case ppv holds the interface pointer obtained from the native object.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
namespace Windows.Storage.Streams
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Storage.Streams.DataReader))]
    [global::ABI.Windows.Storage.Streams.DataReaderRcwFactory()]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Storage.Streams.IDataReader))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 0x10000)]
    internal sealed partial class DataReader : global::Windows.Storage.Streams.IDataReader,
        global::System.IDisposable,
        global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<DataReader>
    {
        /// <summary>
        /// Per-instance view used only by Dispose. It is filled lazily with the same
        /// CompareExchange pattern as the views in the class above.
        /// </summary>
        private volatile global::WinRT.IObjectReference ___objRef_global__System_IDisposable;
        /// <summary>
        /// Static fields, so one factory reference and one statics reference are shared by all
        /// DataReader instances. The accessors below replace them when the context differs.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Storage_Streams_IDataReaderFactory;
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Storage_Streams_IDataReaderStatics;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;

        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        /// <summary>
        /// IDataReader members use _inner directly with no lazy query, because both constructors
        /// narrow _inner to the IDataReader IID.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Storage_Streams_IDataReader => _inner;
        private global::WinRT.IObjectReference Make___objRef_global__System_IDisposable()
        {
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_IDisposable, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.System.IDisposableMethods.IID), null);
            return ___objRef_global__System_IDisposable;
        }
        private global::WinRT.IObjectReference _objRef_global__System_IDisposable => ___objRef_global__System_IDisposable ?? Make___objRef_global__System_IDisposable();
        /// <summary>
        /// Returns the cached factory only when it is non-null and usable in the current context;
        /// otherwise it fetches a new one and overwrites the static field. This write is a plain
        /// store, not a CompareExchange, so concurrent callers may each fetch one, and the last
        /// store is the one kept.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_global__Windows_Storage_Streams_IDataReaderFactory
        {
            get
            {
                var factory = ___objRef_global__Windows_Storage_Streams_IDataReaderFactory;
                if (factory != null && factory.IsInCurrentContext)
                {
                    return factory;
                }
                return ___objRef_global__Windows_Storage_Streams_IDataReaderFactory = global::WinRT.ActivationFactory.Get("Windows.Storage.Streams.DataReader", global::ABI.Windows.Storage.Streams.IDataReaderFactoryMethods.IID);
            }
        }

        private readonly global::WinRT.IObjectReference _inner = null;
        /// <summary>
        /// The order matters: create the native reader through the factory, wrap the raw pointer,
        /// release the raw pointer, then register the wrapper using ThisPtr, which reads the
        /// now-assigned _inner.
        /// </summary>
        public DataReader(global::Windows.Storage.Streams.IInputStream inputStream)
        {
            // CreateDataReader hands back a raw native pointer that this constructor must dispose
            // of in the finally block below.
            nint thisPtr = _IDataReaderFactoryMethods.CreateDataReader(_objRef_global__Windows_Storage_Streams_IDataReaderFactory, inputStream);
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(thisPtr, global::ABI.Windows.Storage.Streams.IDataReaderMethods.IID, false);
            }
            finally
            {
                // DisposeAbi runs in finally, so the raw pointer from the factory call is handed
                // back even when wrapping it throws.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(thisPtr);
            }

            // Must come after _inner is assigned. Calling it earlier would make ThisPtr
            // dereference a null NativeObject.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Looks up the activation factory on every call and casts it to I, with no caching, unlike
        /// the two static reference properties.
        /// </summary>
        public static I As<I>() => global::WinRT.ActivationFactory.Get("Windows.Storage.Streams.DataReader").AsInterface<I>();
        private static global::WinRT.IObjectReference _objRef_global__Windows_Storage_Streams_IDataReaderStatics
        {
            get
            {
                // Same context check as the factory accessor: a cached reference is reused only
                // while IsInCurrentContext holds.
                var statics = ___objRef_global__Windows_Storage_Streams_IDataReaderStatics;
                if (statics != null && statics.IsInCurrentContext)
                {
                    return statics;
                }
                return ___objRef_global__Windows_Storage_Streams_IDataReaderStatics = global::WinRT.ActivationFactory.Get("Windows.Storage.Streams.DataReader", global::ABI.Windows.Storage.Streams.IDataReaderStaticsMethods.IID);
            }
        }

        /// <summary>
        /// Goes through the statics reference, so the first call, or a call from a new context,
        /// fetches the activation factory.
        /// </summary>
        public static global::Windows.Storage.Streams.DataReader FromBuffer(global::Windows.Storage.Streams.IBuffer buffer) => global::ABI.Windows.Storage.Streams.IDataReaderStaticsMethods.FromBuffer(_objRef_global__Windows_Storage_Streams_IDataReaderStatics, buffer);

        /// <summary>
        /// A zero pointer gives null. Any other pointer is resolved by MarshalInspectable.
        /// </summary>
        public static new global::Windows.Storage.Streams.DataReader FromAbi(nint thisPtr) => thisPtr == global::System.IntPtr.Zero ? null : global::WinRT.MarshalInspectable<global::Windows.Storage.Streams.DataReader>.FromAbi(thisPtr);

        /// <summary>
        /// Wraps an existing reference narrowed to IDataReader. Unlike the public constructor, it
        /// does no factory call and does not register the wrapper.
        /// </summary>
        internal DataReader(global::WinRT.IObjectReference objRef)
        {
            _inner = objRef.As(global::ABI.Windows.Storage.Streams.IDataReaderMethods.IID);
        }

        /// <summary>
        /// The same pointer-identity equality as the load operation wrapper, with null treated as
        /// pointer zero.
        /// </summary>
        public static bool operator ==(DataReader x, DataReader y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(DataReader x, DataReader y) => !(x == y);
        public bool Equals(DataReader other) => this == other;
        public override bool Equals(object obj) => obj is DataReader other && this == other;
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Same publish-once pattern as MakeQueryInterfaceCache in the class above.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }

        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }

        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Each read forwards through _inner, and the wrapper does no buffering. Byte order and
        /// encoding are native properties set further down, so they take effect on the native side.
        /// </summary>
        public byte ReadByte() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadByte(_objRef_global__Windows_Storage_Streams_IDataReader);

        /// <summary>
        /// The caller's array is passed through unchanged, so its length is the caller's choice.
        /// </summary>
        public void ReadBytes(byte[] value) => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadBytes(_objRef_global__Windows_Storage_Streams_IDataReader, value);

        public global::Windows.Storage.Streams.IBuffer ReadBuffer(uint length) => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadBuffer(_objRef_global__Windows_Storage_Streams_IDataReader, length);

        public bool ReadBoolean() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadBoolean(_objRef_global__Windows_Storage_Streams_IDataReader);

        public global::System.Guid ReadGuid() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadGuid(_objRef_global__Windows_Storage_Streams_IDataReader);

        public short ReadInt16() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadInt16(_objRef_global__Windows_Storage_Streams_IDataReader);

        public int ReadInt32() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadInt32(_objRef_global__Windows_Storage_Streams_IDataReader);

        public long ReadInt64() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadInt64(_objRef_global__Windows_Storage_Streams_IDataReader);

        public ushort ReadUInt16() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadUInt16(_objRef_global__Windows_Storage_Streams_IDataReader);
        public uint ReadUInt32() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadUInt32(_objRef_global__Windows_Storage_Streams_IDataReader);
        public ulong ReadUInt64() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadUInt64(_objRef_global__Windows_Storage_Streams_IDataReader);
        public float ReadSingle() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadSingle(_objRef_global__Windows_Storage_Streams_IDataReader);
        public double ReadDouble() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadDouble(_objRef_global__Windows_Storage_Streams_IDataReader);
        /// <summary>
        /// codeUnitCount is passed to the native reader as given, with no conversion or check.
        /// </summary>
        public string ReadString(uint codeUnitCount) => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadString(_objRef_global__Windows_Storage_Streams_IDataReader, codeUnitCount);
        public global::System.DateTimeOffset ReadDateTime() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadDateTime(_objRef_global__Windows_Storage_Streams_IDataReader);
        public global::System.TimeSpan ReadTimeSpan() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.ReadTimeSpan(_objRef_global__Windows_Storage_Streams_IDataReader);

        /// <summary>
        /// The operation comes back as the DataReaderLoadOperation wrapper above. Its GetResults
        /// yields the uint result, and its Cancel and Status use that wrapper's IAsyncInfo view.
        /// </summary>
        public global::Windows.Storage.Streams.DataReaderLoadOperation LoadAsync(uint count) => global::ABI.Windows.Storage.Streams.IDataReaderMethods.LoadAsync(_objRef_global__Windows_Storage_Streams_IDataReader, count);

        /// <summary>
        /// DetachBuffer and DetachStream go to the native reader through _inner, like the reads.
        /// </summary>
        public global::Windows.Storage.Streams.IBuffer DetachBuffer() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.DetachBuffer(_objRef_global__Windows_Storage_Streams_IDataReader);

        public global::Windows.Storage.Streams.IInputStream DetachStream() => global::ABI.Windows.Storage.Streams.IDataReaderMethods.DetachStream(_objRef_global__Windows_Storage_Streams_IDataReader);

        /// <summary>
        /// Uses the lazily queried IDisposable view, which is separate from _inner. The first
        /// Dispose call pays for that query.
        /// </summary>
        public void Dispose() => global::ABI.System.IDisposableMethods.Dispose(_objRef_global__System_IDisposable);

        /// <summary>
        /// Each property getter and setter goes to the native object, and the wrapper keeps no copy
        /// of ByteOrder, InputStreamOptions or UnicodeEncoding.
        /// </summary>
        public global::Windows.Storage.Streams.ByteOrder ByteOrder { get => global::ABI.Windows.Storage.Streams.IDataReaderMethods.get_ByteOrder(_objRef_global__Windows_Storage_Streams_IDataReader); set => global::ABI.Windows.Storage.Streams.IDataReaderMethods.set_ByteOrder(_objRef_global__Windows_Storage_Streams_IDataReader, value); }
        public global::Windows.Storage.Streams.InputStreamOptions InputStreamOptions { get => global::ABI.Windows.Storage.Streams.IDataReaderMethods.get_InputStreamOptions(_objRef_global__Windows_Storage_Streams_IDataReader); set => global::ABI.Windows.Storage.Streams.IDataReaderMethods.set_InputStreamOptions(_objRef_global__Windows_Storage_Streams_IDataReader, value); }
        public uint UnconsumedBufferLength { get => global::ABI.Windows.Storage.Streams.IDataReaderMethods.get_UnconsumedBufferLength(_objRef_global__Windows_Storage_Streams_IDataReader); }
        public global::Windows.Storage.Streams.UnicodeEncoding UnicodeEncoding { get => global::ABI.Windows.Storage.Streams.IDataReaderMethods.get_UnicodeEncoding(_objRef_global__Windows_Storage_Streams_IDataReader); set => global::ABI.Windows.Storage.Streams.IDataReaderMethods.set_UnicodeEncoding(_objRef_global__Windows_Storage_Streams_IDataReader, value); }
        /// <summary>
        /// Always false, so GetInterface below delegates every IID except IInspectable.
        /// </summary>
        bool IsOverridableInterface(global::System.Guid iid) => false;

        /// <summary>
        /// Same flow as the load operation wrapper: clear ppv, leave IInspectable to the runtime,
        /// and otherwise return Handled only when TryAs reports success.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = global::System.IntPtr.Zero;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
