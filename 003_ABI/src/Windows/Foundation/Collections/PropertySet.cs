/*
 * Wraps a native Windows Runtime property set, a map from string keys to object values, as a .NET
 * dictionary that can also raise map-change events. Every dictionary, collection and enumeration
 * member forwards to a static helper in the ABI namespaces, passing an object reference for one
 * native interface: the map, the iterable of key-value pairs, or the observable map. Those
 * references are derived lazily from the single inner reference and cached per instance. The
 * public constructor activates a new native instance through a cached activation factory, while
 * FromAbi and the internal constructor wrap an existing one. Equality and hashing follow the
 * native pointer, not the contents.
 */
using System;
using WinRT;
using WinRT.Interop;
using Windows.Foundation;
using System.Runtime.Versioning;
namespace Windows.Foundation.Collections
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.FoundationContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Foundation.Collections.PropertySet))]
    [global::ABI.Windows.Foundation.Collections.PropertySetRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Foundation.Collections.IPropertySet))]
    [SupportedOSPlatform("Windows10.0.10240.0")]
    [Windows.Foundation.Metadata.ContractVersion(typeof(FoundationContract), 65536u)]
    internal sealed class PropertySet : global::Windows.Foundation.Collections.IPropertySet, global::Windows.Foundation.Collections.IObservableMap<string, object>, global::System.Collections.Generic.IDictionary<string, object>, global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>, global::System.Collections.IEnumerable, global::System.Runtime.InteropServices.ICustomQueryInterface, WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<PropertySet>
    {
        /// <summary>
        /// Each add or remove fetches the event source of the observable-map interface, bound to
        /// this wrapper, and subscribes or unsubscribes the handler there; this class keeps no
        /// handler list of its own.
        /// </summary>
        public event global::Windows.Foundation.Collections.MapChangedEventHandler<string, object> MapChanged
        {
            add
            {
                ABI.Windows.Foundation.Collections.IObservableMapMethods<global::System.String, global::System.Object>
                    .Get_MapChanged2(_objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_, this)
                    .Subscribe(value);
            }
            remove
            {
                ABI.Windows.Foundation.Collections.IObservableMapMethods<global::System.String, global::System.Object>
                    .Get_MapChanged2(_objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_, this)
                    .Unsubscribe(value);
            }
        }
        /// <summary>
        /// Keys and Values are fetched through the map interface reference on every access, not
        /// cached here.
        /// </summary>
        public global::System.Collections.Generic.ICollection<string> Keys
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .get_Keys(_objRef_global__System_Collections_Generic_IDictionary_string__object_);
        }
        public global::System.Collections.Generic.ICollection<object> Values
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .get_Values(_objRef_global__System_Collections_Generic_IDictionary_string__object_);
        }
        public int Count
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .get_Count(_objRef_global__System_Collections_Generic_IDictionary_string__object_);
        }
        public bool IsReadOnly
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .get_IsReadOnly(_objRef_global__System_Collections_Generic_IDictionary_string__object_);
        }
        /// <summary>
        /// Both accessors pass the key through unchanged, so a null or missing key is handled
        /// entirely by the helper method.
        /// </summary>
        public object this[string key]
        {
            get => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Indexer_Get(_objRef_global__System_Collections_Generic_IDictionary_string__object_, null, key);
            set => ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Indexer_Set(_objRef_global__System_Collections_Generic_IDictionary_string__object_, key, value);
        }
        public void Add(string key, object value)
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Add(_objRef_global__System_Collections_Generic_IDictionary_string__object_, key, value);
        }
        public bool ContainsKey(string key)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .ContainsKey(_objRef_global__System_Collections_Generic_IDictionary_string__object_, key);
        }
        public bool Remove(string key)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Remove(_objRef_global__System_Collections_Generic_IDictionary_string__object_, key);
        }
        /// <summary>
        /// Returns the helper's result and writes its out value straight into the caller's
        /// variable.
        /// </summary>
        public bool TryGetValue(string key, out object value)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .TryGetValue(_objRef_global__System_Collections_Generic_IDictionary_string__object_, null, key, out value);
        }
        /// <summary>
        /// The pair overloads of Add, Contains and Remove hand the whole KeyValuePair to the
        /// matching helper rather than splitting it into key and value here.
        /// </summary>
        public void Add(global::System.Collections.Generic.KeyValuePair<string, object> item)
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Add(_objRef_global__System_Collections_Generic_IDictionary_string__object_, item);
        }
        public void Clear()
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Clear(_objRef_global__System_Collections_Generic_IDictionary_string__object_);
        }
        public bool Contains(global::System.Collections.Generic.KeyValuePair<string, object> item)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Contains(_objRef_global__System_Collections_Generic_IDictionary_string__object_, null, item);
        }
        /// <summary>
        /// Needs both the map reference and the iterable reference, so a first call may create both
        /// cached references.
        /// </summary>
        public void CopyTo(global::System.Collections.Generic.KeyValuePair<string, object>[] array, int arrayIndex)
        {
            ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .CopyTo(_objRef_global__System_Collections_Generic_IDictionary_string__object_, _objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__, array, arrayIndex);
        }
        /// <summary>
        /// Explicit implementation so that the public Remove stays the key-based overload; this one
        /// is reached only through an ICollection of pairs.
        /// </summary>
        bool global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.Remove(global::System.Collections.Generic.KeyValuePair<string, object> item)
        {
            return ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>
                .Remove(_objRef_global__System_Collections_Generic_IDictionary_string__object_, item);
        }
        /// <summary>
        /// Enumerates through the iterable interface of key-value pairs, not through the map
        /// interface.
        /// </summary>
        public global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.KeyValuePair<string, object>> GetEnumerator()
        {
            return ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<global::System.String, global::System.Object>>
                .GetEnumerator(_objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__);
        }
        /// <summary>
        /// The non-generic enumerator is the same object the generic overload returns.
        /// </summary>
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// Cache for the observable-map interface reference; volatile so a reference published by
        /// one thread is seen by others, and null until the first event add or remove.
        /// </summary>
        private volatile  WinRT.IObjectReference ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_;
        /// <summary>
        /// Runs EnsureInitialized for the observable-map instantiation, queries the inner object
        /// for the interface by IID, and stores the result only if the field is still null. If two
        /// threads race, both query, but both return the field, so every caller ends up with the
        /// reference stored first.
        /// </summary>
        private WinRT.IObjectReference Make___objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_()
        {
            WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IObservableMap_2_String__object.EnsureInitialized();
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(ABI.Windows.Foundation.Collections.IObservableMapMethods<global::System.String, global::System.Object>.IID), null);
            return ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_;
        }
        /// <summary>
        /// Reads the cached field and calls the Make method only while it is still null.
        /// </summary>
        private WinRT.IObjectReference _objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_ => ___objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_ ?? Make___objRef_global__Windows_Foundation_Collections_IObservableMap_string__object_();
        /// <summary>
        /// Same lazy, publish-once pattern for the map interface, which every dictionary member
        /// uses.
        /// </summary>
        private volatile  WinRT.IObjectReference ___objRef_global__System_Collections_Generic_IDictionary_string__object_;
        private WinRT.IObjectReference Make___objRef_global__System_Collections_Generic_IDictionary_string__object_()
        {
            WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IMap_2_String__object.EnsureInitialized();
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_Collections_Generic_IDictionary_string__object_, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(ABI.System.Collections.Generic.IDictionaryMethods<global::System.String, global::System.Object>.IID), null);
            return ___objRef_global__System_Collections_Generic_IDictionary_string__object_;
        }
        private WinRT.IObjectReference _objRef_global__System_Collections_Generic_IDictionary_string__object_ => ___objRef_global__System_Collections_Generic_IDictionary_string__object_ ?? Make___objRef_global__System_Collections_Generic_IDictionary_string__object_();
        /// <summary>
        /// Same lazy pattern for the iterable of key-value pairs, used by enumeration and CopyTo.
        /// </summary>
        private volatile  WinRT.IObjectReference ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__;
        private WinRT.IObjectReference Make___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__()
        {
            WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IIterable_1_Windows_Foundation_Collections_IKeyValuePair_2_String__object_.EnsureInitialized();
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.Generic.KeyValuePair<global::System.String, global::System.Object>>.IID), null);
            return ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__;
        }
        private WinRT.IObjectReference _objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__ => ___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__ ?? Make___objRef_global__System_Collections_Generic_IEnumerable_global__System_Collections_Generic_KeyValuePair_string__object__();
        /// <summary>
        /// Shared by all instances; holds the activation factory for the runtime class.
        /// </summary>
        private static volatile  WinRT.IObjectReference ___objRef_global__Windows_Foundation_Collections_PropertySet;
        private static WinRT.IObjectReference _objRef_global__Windows_Foundation_Collections_PropertySet
        {
            // Reuses the cached factory only when it exists and belongs to the calling context;
            // otherwise it fetches the factory by class name and overwrites the field. The
            // assignment is a plain write, so concurrent callers may each fetch a factory and the
            // last write stays cached.
            get
            {
                var objRef = ___objRef_global__Windows_Foundation_Collections_PropertySet;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Foundation_Collections_PropertySet = WinRT.ActivationFactory.Get("Windows.Foundation.Collections.PropertySet");
            }
        }
        /// <summary>
        /// The one native reference that every other interface reference is derived from; assigned
        /// only in the constructors.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;
        public PropertySet()
        {
            // Activates a new native instance through the factory, asking for the property-set
            // interface. This must come first, because ThisPtr reads _inner and the next call
            // registers this wrapper under that pointer.
            _inner = ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_Foundation_Collections_PropertySet, ABI.Windows.Foundation.Collections.IPropertySetMethods.IID);
            WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            // Runs last, once the wrapper is registered under its native pointer.
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// A zero pointer maps to null without calling the marshaler; any other pointer is
        /// converted by MarshalInspectable.
        /// </summary>
        public static PropertySet FromAbi(IntPtr thisPtr) => thisPtr == default ? null : WinRT.MarshalInspectable<PropertySet>.FromAbi(thisPtr);
        /// <summary>
        /// Wraps an existing reference by querying it for the property-set interface; unlike the
        /// public constructor it neither activates a new object nor registers this wrapper.
        /// </summary>
        internal PropertySet(WinRT.IObjectReference objRef)
        {
            _inner = objRef.As(ABI.Windows.Foundation.Collections.IPropertySetMethods.IID);
        }
        /// <summary>
        /// Identity equality: two wrappers are equal when their native pointers match, and a null
        /// operand counts as pointer zero, so null == null is true. Contents are never compared, so
        /// two separate property sets holding the same entries are unequal.
        /// </summary>
        public static bool operator ==(PropertySet x, PropertySet y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(PropertySet x, PropertySet y) => !(x == y);
        public bool Equals(PropertySet other) => this == other;
        public override bool Equals(object obj) => obj is PropertySet that && this == that;
        /// <summary>
        /// Hashes the same native pointer that equality compares, keeping Equals and GetHashCode
        /// consistent.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// Exposes _inner as the native object; every lazy interface query in this class starts
        /// from it.
        /// </summary>
        WinRT.IObjectReference WinRT.IWinRTObject.NativeObject => _inner;

        /// <summary>
        /// Per-instance dictionary keyed by managed type handle, created on first use.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> _queryInterfaceCache;
        /// <summary>
        /// CompareExchange publishes a new dictionary only if none exists yet; a losing thread's
        /// dictionary is dropped and the stored one returned, so all callers share a single cache.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();

        /// <summary>
        /// Second per-instance dictionary, built with the same publish-once pattern.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();

        /// <summary>
        /// Native pointer of the inner reference, used for registration, equality and hashing.
        /// </summary>
        private nint ThisPtr => _inner == null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private WinRT.IObjectReference _objRef_global__Windows_Foundation_Collections_IPropertySet => _inner;

        /// <summary>
        /// Always false, so in GetInterface only the IInspectable check can send a query back as
        /// not handled before the native lookup.
        /// </summary>
        private bool IsOverridableInterface(Guid iid) => false;

        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
        {
            ppv = default;

            // IInspectable is reported as not handled, leaving that interface to the runtime's own
            // handling.
            if (this.IsOverridableInterface(iid) || IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }

            // Any other IID is forwarded to the inner native object; a non-negative HRESULT from
            // TryAs means success, so the pointer it wrote to ppv is returned as Handled.
            if (((IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }

            // Reached when the native object does not support the IID.
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
