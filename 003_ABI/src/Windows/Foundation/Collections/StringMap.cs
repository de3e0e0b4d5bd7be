/*
 * Wraps a native Windows Runtime map of string keys to string values as a .NET dictionary that
 * also raises map-change events. All dictionary, collection and enumeration members forward to
 * static ABI helpers, each given a cached object reference for the map, the iterable of key-value
 * pairs, or the observable-map interface. Each of those references is queried lazily from the
 * inner reference on first use and kept for the life of the wrapper. A new native map comes from
 * the public constructor through a context-checked activation factory, while FromAbi and the
 * internal constructor wrap an existing one. Two wrappers compare equal only when they point at
 * the same native object.
 */
using System;
using WinRT;
using WinRT.Interop;
using Windows.Foundation;
using System.Runtime.Versioning;
using Windows.Foundation.Collections;
namespace Windows.Foundation.Collections
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.FoundationContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Foundation.Collections.StringMap))]
    [global::ABI.Windows.Foundation.Collections.StringMapRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::System.Collections.Generic.IDictionary<string, string>))]
    [SupportedOSPlatform("Windows10.0.10240.0")]
    [Windows.Foundation.Metadata.ContractVersion(typeof(FoundationContract), 65536u)]
    internal sealed class StringMap : global::System.Collections.Generic.IDictionary<string, string>, global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, string>>, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, string>>, global::System.Collections.IEnumerable, global::Windows.Foundation.Collections.IObservableMap<string, string>, global::System.Runtime.InteropServices.ICustomQueryInterface, WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<StringMap>
    {
        /// <summary>
        /// Add and remove each obtain the observable-map event source bound to this wrapper and
        /// subscribe or unsubscribe the handler on it; no handlers are stored in this class.
        /// </summary>
        public event global::Windows.Foundation.Collections.MapChangedEventHandler<string, string> MapChanged
        {
            add
            {
                ABI.Windows.Foundation.Collections.IObservableMapMethods<global::System.String, global::System.String>
                    .Get_MapChanged2(_objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_, this)
                    .Subscribe(value);
            }
            remove
            {
                ABI.Windows.Foundation.Collections.IObservableMapMethods<global::System.String, global::System.String>
                    .Get_MapChanged2(_objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_, this)
                    .Unsubscribe(value);
            }
        }
        /// <summary>
        /// Keys and Values are obtained through the map reference on each access, with no caching
        /// in this class.
        /// </summary>
        public global::System.Collections.Generic.ICollection<string> Keys
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .get_Keys(_objRef_global__System_Collections_Generic_IDictionary_string__string_);
        }
        public global::System.Collections.Generic.ICollection<string> Values
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .get_Values(_objRef_global__System_Collections_Generic_IDictionary_string__string_);
        }
        public int Count
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .get_Count(_objRef_global__System_Collections_Generic_IDictionary_string__string_);
        }
        public bool IsReadOnly
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .get_IsReadOnly(_objRef_global__System_Collections_Generic_IDictionary_string__string_);
        }
        /// <summary>
        /// The key is forwarded as given in both accessors, so missing or null keys are dealt with
        /// by the helper.
        /// </summary>
        public string this[string key]
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Indexer_Get(_objRef_global__System_Collections_Generic_IDictionary_string__string_, null, key);
            set => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Indexer_Set(_objRef_global__System_Collections_Generic_IDictionary_string__string_, key, value);
        }
        public void Add(string key, string value)
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Add(_objRef_global__System_Collections_Generic_IDictionary_string__string_, key, value);
        }
        public bool ContainsKey(string key)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .ContainsKey(_objRef_global__System_Collections_Generic_IDictionary_string__string_, key);
        }
        public bool Remove(string key)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Remove(_objRef_global__System_Collections_Generic_IDictionary_string__string_, key);
        }
        /// <summary>
        /// The helper's return value and out value pass straight through to the caller.
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .TryGetValue(_objRef_global__System_Collections_Generic_IDictionary_string__string_, null, key, out value);
        }
        /// <summary>
        /// The KeyValuePair overloads of Add, Contains and Remove pass the pair intact to the
        /// helper instead of splitting it.
        /// </summary>
        public void Add(global::System.Collections.Generic.KeyValuePair<string, string> item)
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Add(_objRef_global__System_Collections_Generic_IDictionary_string__string_, item);
        }
        public void Clear()
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Clear(_objRef_global__System_Collections_Generic_IDictionary_string__string_);
        }
        public bool Contains(global::System.Collections.Generic.KeyValuePair<string, string> item)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Contains(_objRef_global__System_Collections_Generic_IDictionary_string__string_, null, item);
        }
        /// <summary>
        /// Uses both the map reference and the iterable reference, so it may be the call that
        /// creates both.
        /// </summary>
        public void CopyTo(global::System.Collections.Generic.KeyValuePair<string, string>[] array, int arrayIndex)
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .CopyTo(_objRef_global__System_Collections_Generic_IDictionary_string__string_, _objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__, array, arrayIndex);
        }
        /// <summary>
        /// Explicit so the public Remove remains the key-based overload; this one is reachable only
        /// through an ICollection of pairs.
        /// </summary>
        bool global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, string>>.Remove(global::System.Collections.Generic.KeyValuePair<string, string> item)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>
                .Remove(_objRef_global__System_Collections_Generic_IDictionary_string__string_, item);
        }
        /// <summary>
        /// Enumeration goes through the iterable of key-value pairs rather than the map interface.
        /// </summary>
        public global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.KeyValuePair<string, string>> GetEnumerator()
        {
            return ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<global::System.String, global::System.String>>
                .GetEnumerator(_objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__);
        }
        /// <summary>
        /// Returns the same enumerator as the generic overload.
        /// </summary>
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// Cached map interface reference; volatile so a reference stored by one thread is visible
        /// to readers on others.
        /// </summary>
        private volatile  WinRT.IObjectReference ___objRef_global__System_Collections_Generic_IDictionary_string__string_;
        /// <summary>
        /// Calls EnsureInitialized for the string-to-string map instantiation, queries the inner
        /// object for the map IID, and stores the result only while the field is null. When threads
        /// race, each queries, yet each returns the field, so all share the first stored reference.
        /// </summary>
        private WinRT.IObjectReference Make___objRef_global__System_Collections_Generic_IDictionary_string__string_()
        {
            WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IMap_2_String__String.EnsureInitialized();
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_Collections_Generic_IDictionary_string__string_, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>.IID), null);
            return ___objRef_global__System_Collections_Generic_IDictionary_string__string_;
        }
        /// <summary>
        /// Takes the fast path when the field is already set and falls back to the Make method
        /// otherwise.
        /// </summary>
        private WinRT.IObjectReference _objRef_global__System_Collections_Generic_IDictionary_string__string_ => ___objRef_global__System_Collections_Generic_IDictionary_string__string_ ?? Make___objRef_global__System_Collections_Generic_IDictionary_string__string_();
        /// <summary>
        /// Same publish-once pattern for the iterable of string pairs, needed by GetEnumerator and
        /// CopyTo.
        /// </summary>
        private volatile  WinRT.IObjectReference ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__;
        private WinRT.IObjectReference Make___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__()
        {
            WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IIterable_1_Windows_Foundation_Collections_IKeyValuePair_2_String__String_.EnsureInitialized();
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<global::System.String, global::System.String>>.IID), null);
            return ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__;
        }
        private WinRT.IObjectReference _objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__ => ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__ ?? Make___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__string__();
        /// <summary>
        /// Same pattern for the observable-map interface, first created when an event handler is
        /// added or removed.
        /// </summary>
        private volatile  WinRT.IObjectReference ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_;
        private WinRT.IObjectReference Make___objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_()
        {
            WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IObservableMap_2_String__String.EnsureInitialized();
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(ABI.Windows.Foundation.Collections.IObservableMapMethods<global::System.String, global::System.String>.IID), null);
            return ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_;
        }
        private WinRT.IObjectReference _objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_ => ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_ ?? Make___objRef_global__Windows_Foundation_Collections_IObservableMap_string__string_();
        /// <summary>
        /// Static, so one activation factory reference serves every StringMap created in this
        /// process.
        /// </summary>
        private static volatile  WinRT.IObjectReference ___objRef_global__Windows_Foundation_Collections_StringMap;
        private static WinRT.IObjectReference _objRef_global__Windows_Foundation_Collections_StringMap
        {
            // The cached factory is reused only if it is set and IsInCurrentContext holds;
            // otherwise it is fetched by class name and written back with a plain assignment, so
            // under contention the last fetched factory stays cached.
            get
            {
                var objRef = ___objRef_global__Windows_Foundation_Collections_StringMap;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Foundation_Collections_StringMap = WinRT.ActivationFactory.Get("Windows.Foundation.Collections.StringMap");
            }
        }
        /// <summary>
        /// Sole native reference for this wrapper, assigned only in the constructors; every
        /// interface reference above is queried from it.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;
        public StringMap()
        {
            // Activates a new native map and asks for the map interface. It must precede
            // registration, because ThisPtr is read from _inner.
            _inner = ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_Foundation_Collections_StringMap, ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>.IID);
            WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            // Called only after the wrapper is registered under its native pointer.
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Returns null for a zero pointer and otherwise lets MarshalInspectable produce the
        /// wrapper.
        /// </summary>
        public static StringMap FromAbi(IntPtr thisPtr) => thisPtr == default ? null : WinRT.MarshalInspectable<StringMap>.FromAbi(thisPtr);
        /// <summary>
        /// Wraps an existing reference by querying it for the map interface, without activation or
        /// registration.
        /// </summary>
        internal StringMap(WinRT.IObjectReference objRef)
        {
            _inner = objRef.As(ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.String>.IID);
        }
        /// <summary>
        /// Compares native pointers, with null counting as zero: two nulls are equal, and two
        /// wrappers of distinct native maps with identical entries are not.
        /// </summary>
        public static bool operator ==(StringMap x, StringMap y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(StringMap x, StringMap y) => !(x == y);
        public bool Equals(StringMap other) => this == other;
        public override bool Equals(object obj) => obj is StringMap that && this == that;
        /// <summary>
        /// Hash of the same pointer equality uses, so equal wrappers hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// The inner reference serves as the native object for all lazy interface queries.
        /// </summary>
        WinRT.IObjectReference WinRT.IWinRTObject.NativeObject => _inner;

        /// <summary>
        /// Per-instance dictionary keyed by managed type handle, null until first requested.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> _queryInterfaceCache;
        /// <summary>
        /// Publishes a new dictionary only when the field is still null and returns whatever is
        /// stored, so racing threads agree on a single instance.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();

        /// <summary>
        /// Another lazily created per-instance dictionary, following the same publish-once pattern.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();

        /// <summary>
        /// Pointer taken from the inner reference, used for registration, equality and hashing.
        /// </summary>
        private nint ThisPtr => _inner == null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

        /// <summary>
        /// Always false, so in GetInterface only IInspectable is turned away before the native
        /// query.
        /// </summary>
        private bool IsOverridableInterface(Guid iid) => false;

        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
        {
            ppv = default;

            // IInspectable is returned as not handled so the runtime answers that query itself.
            if (this.IsOverridableInterface(iid) || IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }

            // Every other IID is tried on the inner native object; a non-negative HRESULT from
            // TryAs counts as success and its pointer in ppv is reported as Handled.
            if (((IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }

            // Falls through here when the native object lacks the requested interface.
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
