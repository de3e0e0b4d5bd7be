/*
 * Wraps a native Windows Runtime stream reference, which can later be opened for reading. Static
 * factories create one from a file, a URI or an existing random-access stream. The statics work
 * through the class's activation factory, which is cached and reused only while it is valid in the
 * calling context. Each instance narrows its native reference to the stream-reference interface in
 * the constructor and calls OpenReadAsync through it. Equality, hashing and interface queries all
 * key off that one narrowed reference, and the per-instance dictionaries are created lazily on
 * first use.
 */
#pragma warning disable CS0169
#nullable enable

namespace Windows.Storage.Streams
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Storage.Streams.RandomAccessStreamReference))]
    [global::ABI.Windows.Storage.Streams.RandomAccessStreamReferenceRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Storage.Streams.IRandomAccessStreamReference))]
    [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersionAttribute(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed class RandomAccessStreamReference :
        global::Windows.Storage.Streams.IRandomAccessStreamReference,
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        global::System.Runtime.InteropServices.IDynamicInterfaceCastable,
        global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<RandomAccessStreamReference>
    {
        /// <summary>
        /// Shared by all instances and threads. It holds the factory's statics interface and is
        /// replaced whenever the cached one does not belong to the current context.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics;
        /// <summary>
        /// Looks up the activation factory by class name on every call and casts it to I. It
        /// neither reads nor updates the cached statics reference.
        /// </summary>
        public static I As<I>() => global::WinRT.ActivationFactory.Get("Windows.Storage.Streams.RandomAccessStreamReference").AsInterface<I>();
        private static global::WinRT.IObjectReference _objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics
        {
            get
            {
                global::WinRT.IObjectReference _objRef_local__objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics;
                // Reads the volatile field once into a local, so the null check, the context check
                // and the return all see the same reference even if another thread replaces the
                // field in between.
                _objRef_local__objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics = ___objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics;
                if (_objRef_local__objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics is not null && _objRef_local__objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics.IsInCurrentContext)
                {
                    return _objRef_local__objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics;
                }
                // Fetches a fresh factory for the statics interface and overwrites the cache
                // without a compare-and-swap. Concurrent callers may each fetch one, and later
                // callers see whichever was written last.
                return ___objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics = global::WinRT.ActivationFactory.Get("Windows.Storage.Streams.RandomAccessStreamReference", global::ABI.Windows.Storage.Streams.IRandomAccessStreamReferenceStaticsMethods.IID);
            }
        }
        /// <summary>
        /// Each factory method calls through the statics reference, so the first call, or the first
        /// from a new context, pays for the factory lookup.
        /// </summary>
        public static global::Windows.Storage.Streams.RandomAccessStreamReference CreateFromFile(global::Windows.Storage.IStorageFile file) => global::ABI.Windows.Storage.Streams.IRandomAccessStreamReferenceStaticsMethods.CreateFromFile(_objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics, file);
        public static global::Windows.Storage.Streams.RandomAccessStreamReference CreateFromUri(global::System.Uri uri) => global::ABI.Windows.Storage.Streams.IRandomAccessStreamReferenceStaticsMethods.CreateFromUri(_objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics, uri);
        public static global::Windows.Storage.Streams.RandomAccessStreamReference CreateFromStream(global::Windows.Storage.Streams.IRandomAccessStream stream) => global::ABI.Windows.Storage.Streams.IRandomAccessStreamReferenceStaticsMethods.CreateFromStream(_objRef_global__Windows_Storage_Streams_IRandomAccessStreamReferenceStatics, stream);
        /// <summary>
        /// A zero pointer returns null; any other pointer goes to the marshaler to get or build the
        /// managed wrapper.
        /// </summary>
        public static global::Windows.Storage.Streams.RandomAccessStreamReference FromAbi(global::System.IntPtr thisPtr)
        {
            if (thisPtr == global::System.IntPtr.Zero) return null; else return global::WinRT.MarshalInspectable<global::Windows.Storage.Streams.RandomAccessStreamReference>.FromAbi(thisPtr);
        }
        private readonly global::WinRT.IObjectReference _inner = null;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        private global::WinRT.IObjectReference _objRef_global__Windows_Storage_Streams_IRandomAccessStreamReference => _inner;
        /// <summary>
        /// Keeps only the stream-reference interface queried from objRef. That reference becomes
        /// both the identity for equality and the target of OpenReadAsync.
        /// </summary>
        internal RandomAccessStreamReference(global::WinRT.IObjectReference objRef)
        {
            _inner = objRef.As(global::ABI.Windows.Storage.Streams.IRandomAccessStreamReferenceMethods.IID);
        }
        /// <summary>
        /// Compares native pointers, not managed wrappers, and treats a null operand as pointer
        /// zero, so two nulls are equal.
        /// </summary>
        public static bool operator ==(global::Windows.Storage.Streams.RandomAccessStreamReference x, global::Windows.Storage.Streams.RandomAccessStreamReference y) => (x is not null ? x.ThisPtr : global::System.IntPtr.Zero) == (y is not null ? y.ThisPtr : global::System.IntPtr.Zero);
        public static bool operator !=(global::Windows.Storage.Streams.RandomAccessStreamReference x, global::Windows.Storage.Streams.RandomAccessStreamReference y) => !(x == y);
        public bool Equals(global::Windows.Storage.Streams.RandomAccessStreamReference other) => this == other;
        public override bool Equals(object obj) => obj is global::Windows.Storage.Streams.RandomAccessStreamReference other && this == other;
        /// <summary>
        /// Uses the same pointer as ==, so equal wrappers hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Lazy creation by compare-and-swap: the first dictionary stored wins and every caller
        /// returns it.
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
        /// Forwards to the native open. The operation completes later with a stream that also
        /// reports its content type.
        /// </summary>
        public global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.Streams.IRandomAccessStreamWithContentType> OpenReadAsync() => global::ABI.Windows.Storage.Streams.IRandomAccessStreamReferenceMethods.OpenReadAsync(_objRef_global__Windows_Storage_Streams_IRandomAccessStreamReference);
        /// <summary>
        /// Always false, so no interface is withheld from forwarding except IInspectable.
        /// </summary>
        private bool IsOverridableInterface(in global::System.Guid iid)
        {
            return false;
        }
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = global::System.IntPtr.Zero;
            // IInspectable is left to the runtime's default handling and is never forwarded to the
            // native object.
            if (IsOverridableInterface(in iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // A non-negative result code means the native object supplied the interface in ppv.
            // Any other code leaves the request to default handling.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
