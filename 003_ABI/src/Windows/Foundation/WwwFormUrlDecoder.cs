/*
 * Wraps a native Windows Runtime WwwFormUrlDecoder object built from a query string and exposes it
 * as a read-only list of decoder entries. The public constructor gets a new native object from a
 * statically cached factory and keeps its main interface reference in _inner, which
 * GetFirstValueByName uses directly. Count and the indexer use a list interface reference, and
 * enumeration uses an enumerable one. Each is queried from the native object on first use and
 * stored with Interlocked.CompareExchange, so racing threads share one. Equality follows the
 * native pointer, and native queries for interfaces other than IInspectable are forwarded to the
 * wrapped object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using WinRT;
using WinRT.Interop;
using Windows.Foundation.Metadata;
using ABI.Windows.Foundation;

namespace Windows.Foundation
{
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(global::ABI.Windows.Foundation.WwwFormUrlDecoder))]
    [global::ABI.Windows.Foundation.WwwFormUrlDecoderRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(IWwwFormUrlDecoderRuntimeClass))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed partial class WwwFormUrlDecoder : global::System.Collections.Generic.IReadOnlyList<global::Windows.Foundation.IWwwFormUrlDecoderEntry>, ICustomQueryInterface, IWinRTObject, IDynamicInterfaceCastable, IUnmanagedVirtualMethodTableProvider, IEquatable<WwwFormUrlDecoder>
    {
        private nint ThisPtr => _inner == null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

        private readonly global::WinRT.IObjectReference _inner = null;

        /// <summary>
        /// Each of these two references, separate from _inner, starts null and is set once by its
        /// Make method below.
        /// </summary>
        private volatile global::WinRT.IObjectReference ___objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_;
        private volatile global::WinRT.IObjectReference ___objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_;
        private volatile ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> _queryInterfaceCache;
        private volatile ConcurrentDictionary<RuntimeTypeHandle, object> _additionalTypeData;
        private IObjectReference _objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClass => _inner;
        private IObjectReference Make___objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_()
        {
            // Runs before the interface query on each run of this Make method, which happens only
            // while the field is still null.
            GenericTypeInstantiations.Windows_Foundation_Collections_IVectorView_1_Windows_Foundation_IWwwFormUrlDecoderEntry.EnsureInitialized();
            // Only the first CompareExchange stores its reference. A thread that loses the race
            // drops its own, and the next line returns the stored one.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::Windows.Foundation.IWwwFormUrlDecoderEntry>.IID), null);
            return ___objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_;
        }
        private IObjectReference _objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_ => ___objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_ ?? Make___objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_();
        private IObjectReference Make___objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_()
        {
            GenericTypeInstantiations.Windows_Foundation_Collections_IIterable_1_Windows_Foundation_IWwwFormUrlDecoderEntry.EnsureInitialized();
            // Same pattern as the list reference, but for the enumerable interface that
            // GetEnumerator uses.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(global::ABI.System.Collections.Generic.IEnumerableMethods<global::Windows.Foundation.IWwwFormUrlDecoderEntry>.IID), null);
            return ___objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_;
        }
        private IObjectReference _objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_ => ___objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_ ?? Make___objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_();
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClassFactory;
        private static IObjectReference _objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClassFactory
        {
            get
            {
                var objRef = ___objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClassFactory;
                // Reuses the cached factory while it is non-null and valid in the current context,
                // and otherwise fetches and stores a new one. The store is unlocked, so among
                // racing threads the last assignment is kept.
                return objRef is not null && objRef.IsInCurrentContext ? objRef : ___objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClassFactory = ActivationFactory.Get("Windows.Foundation.WwwFormUrlDecoder", global::ABI.Windows.Foundation.IWwwFormUrlDecoderRuntimeClassFactoryMethods.IID);
            }
        }
        public WwwFormUrlDecoder(string query)
        {
            // The query string goes to the native factory unchanged; no parsing happens on the
            // managed side.
            nint ThisPtr = _IWwwFormUrlDecoderRuntimeClassFactoryMethods.CreateWwwFormUrlDecoder(_objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClassFactory, query);
            // The finally hands the raw pointer from the factory to DisposeAbi whether or not
            // wrapping it throws.
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(ThisPtr, global::ABI.Windows.Foundation.IWwwFormUrlDecoderRuntimeClassMethods.IID, false);
            }
            finally
            {
                global::WinRT.MarshalInspectable<object>.DisposeAbi(ThisPtr);
            }
            // Registration reads ThisPtr, which depends on _inner, so it has to follow that
            // assignment.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, this.ThisPtr);
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        public static WwwFormUrlDecoder FromAbi(nint thisPtr)
        {
            // A zero pointer yields null instead of a wrapper.
            if (thisPtr == default) return default;
            return MarshalInspectable<WwwFormUrlDecoder>.FromAbi(thisPtr);
        }
        internal WwwFormUrlDecoder(global::WinRT.IObjectReference objRef) 
        {
            // This path only queries the given reference for the runtime-class interface. It
            // neither registers the instance nor calls ComWrappersHelper.Init.
            _inner = objRef.As(global::ABI.Windows.Foundation.IWwwFormUrlDecoderRuntimeClassMethods.IID);
        }
        /// <summary>
        /// A null operand counts as IntPtr.Zero, so two nulls compare equal. Two distinct wrappers
        /// over the same native pointer also compare equal.
        /// </summary>
        public static bool operator ==(WwwFormUrlDecoder x, WwwFormUrlDecoder y) => (x?.ThisPtr ?? IntPtr.Zero) == (y?.ThisPtr ?? IntPtr.Zero);
        public static bool operator !=(WwwFormUrlDecoder x, WwwFormUrlDecoder y) => !(x == y);
        public bool Equals(WwwFormUrlDecoder other) => this == other;
        public override bool Equals(object obj) => obj is WwwFormUrlDecoder other && this == other;
        /// <summary>
        /// Uses the same pointer as ==, so equal wrappers share a hash code.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool IWinRTObject.HasUnwrappableNativeObject => true;
        IObjectReference IWinRTObject.NativeObject => _inner;
        private ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> MakeQueryInterfaceCache()
        {
            // A new dictionary is installed only if the field is still null; a racing thread's
            // dictionary is discarded and all callers read back the stored one.
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private ConcurrentDictionary<RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            // The same first-wins pattern is used for the additional type data dictionary.
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }
        ConcurrentDictionary<RuntimeTypeHandle, object> IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Calls through _inner, not the list references, so it does not trigger their lazy
        /// creation.
        /// </summary>
        public string GetFirstValueByName(string name) => IWwwFormUrlDecoderRuntimeClassMethods.GetFirstValueByName(_objRef_global__Windows_Foundation_IWwwFormUrlDecoderRuntimeClass, name);
        /// <summary>
        /// The first access to Count or the indexer creates the list reference, and later accesses
        /// reuse it.
        /// </summary>
        public int Count => global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::Windows.Foundation.IWwwFormUrlDecoderEntry>.get_Count(_objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_);
        /// <summary>
        /// The explicit IReadOnlyList indexer forwards to the public one, so both routes reach the
        /// same native call.
        /// </summary>
        global::Windows.Foundation.IWwwFormUrlDecoderEntry global::System.Collections.Generic.IReadOnlyList<global::Windows.Foundation.IWwwFormUrlDecoderEntry>.this[int index] => this[index];
        /// <summary>
        /// IndexerName gives this indexer the metadata name ReadOnlyListItem instead of the default
        /// Item; C# callers still write this[index].
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("ReadOnlyListItem")]
        public IWwwFormUrlDecoderEntry this[int index] => global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::Windows.Foundation.IWwwFormUrlDecoderEntry>.Indexer_Get(_objRef_global__System_Collections_Generic_IReadOnlyList_IWwwFormUrlDecoderEntry_, index);
        /// <summary>
        /// Enumeration uses the enumerable reference rather than the list one, so iterating and
        /// indexing each create their own reference on first use.
        /// </summary>
        public global::System.Collections.Generic.IEnumerator<global::Windows.Foundation.IWwwFormUrlDecoderEntry> GetEnumerator() => global::ABI.System.Collections.Generic.IEnumerableMethods<global::Windows.Foundation.IWwwFormUrlDecoderEntry>.GetEnumerator(_objRef_global__System_Collections_Generic_IEnumerable_IWwwFormUrlDecoderEntry_);
        /// <summary>
        /// The non-generic form returns the generic enumerator, so both share the same native path.
        /// </summary>
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        private bool IsOverridableInterface(in Guid iid)
        {
            // Always false here, so the IInspectable test in GetInterface alone decides the early
            // return.
            return false;
        }

        CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            ppv = default;
            // NotHandled for IInspectable leaves that interface to the runtime's default handling.
            if (IsOverridableInterface(in iid) || IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }
		    // Every other interface is queried on the wrapped object. A non-negative HRESULT from
		    // TryAs counts as success, and ppv then holds the result.
		    return ((IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0 ? CustomQueryInterfaceResult.Handled : CustomQueryInterfaceResult.NotHandled;
        }
    }
}
