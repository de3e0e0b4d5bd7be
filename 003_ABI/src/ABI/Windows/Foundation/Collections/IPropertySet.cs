/*
 * Implements the projected property-set interface for native objects that are reached through
 * dynamic interface casting. Each dictionary, collection, enumeration and map-changed member is an
 * explicit implementation. It casts the object through IWinRTObject to the generic dictionary or
 * observable-map interface and forwards the call there. No member does its own marshaling, so each
 * call behaves as the implementation resolved for that second cast behaves. The static constructor
 * separately prepares a native vtable for exposing objects under this interface's IID.
 */
using System;
using System.Runtime.InteropServices;

namespace ABI.Windows.Foundation.Collections
{
    [global::System.Runtime.InteropServices.GuidAttribute("8A43ED9F-F4E6-4421-ACF9-1DAB2986820C")]
    [DynamicInterfaceCastableImplementation]
    internal interface IPropertySet : global::Windows.Foundation.Collections.IPropertySet, global::Windows.Foundation.Collections.IObservableMap<string, object>, global::System.Collections.Generic.IDictionary<string, object>, global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>, global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Native vtable pointer for this interface, filled once by the static constructor; being
        /// readonly, nothing else in the program can replace it.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;
        /// <summary>
        /// The memory is sized for IInspectable.Vftbl alone and receives a copy of the standard
        /// IInspectable table, so it holds only the IUnknown and IInspectable entries.
        /// </summary>
        static unsafe IPropertySet()
        {
            AbiToProjectionVftablePtr = global::WinRT.ComWrappersSupport.AllocateVtableMemory(typeof(IPropertySet), sizeof(global::WinRT.IInspectable.Vftbl));
            *(global::WinRT.IInspectable.Vftbl*)AbiToProjectionVftablePtr = global::WinRT.IInspectable.Vftbl.AbiToProjectionVftable;
        }
        /// <summary>
        /// Casting to IWinRTObject first and then to the dictionary interface sends the call
        /// through the object's dynamic interface casting. The dictionary implementation chosen for
        /// the underlying native object then answers, and the Keys and Values collections are
        /// whatever that implementation returns.
        /// </summary>
        global::System.Collections.Generic.ICollection<string> global::System.Collections.Generic.IDictionary<string, object>.Keys => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Keys;
        global::System.Collections.Generic.ICollection<object> global::System.Collections.Generic.IDictionary<string, object>.Values => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Values;
        int global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.Count => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Count;
        bool global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.IsReadOnly => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).IsReadOnly;
        /// <summary>
        /// Both indexer directions pass the key unchanged, so missing-key and null-key behaviour
        /// comes from the resolved dictionary.
        /// </summary>
        object global::System.Collections.Generic.IDictionary<string, object>.this[string key] { get => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this)[key]; set => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this)[key] = value; }
        void global::System.Collections.Generic.IDictionary<string, object>.Add(string key,object value) => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Add(key, value);
        bool global::System.Collections.Generic.IDictionary<string, object>.ContainsKey(string key) => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).ContainsKey(key);
        bool global::System.Collections.Generic.IDictionary<string, object>.Remove(string key) => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Remove(key);
        bool global::System.Collections.Generic.IDictionary<string, object>.TryGetValue(string key, out object value) => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).TryGetValue(key, out value);
        /// <summary>
        /// The pair-based Add casts to the collection-of-pairs interface instead of IDictionary;
        /// both reach the same object because the dictionary interface inherits that collection.
        /// </summary>
        void global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.Add(global::System.Collections.Generic.KeyValuePair<string, object> item) => ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>)(global::WinRT.IWinRTObject)this).Add(item);
        void global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.Clear() => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Clear();
        bool global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.Contains(global::System.Collections.Generic.KeyValuePair<string, object> item) => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).Contains(item);
        /// <summary>
        /// The array and start index are passed straight through, so bounds and capacity checks
        /// belong to the resolved implementation.
        /// </summary>
        void global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.CopyTo(global::System.Collections.Generic.KeyValuePair<string, object>[] array, int arrayIndex) => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).CopyTo(array, arrayIndex);
        bool global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>.Remove(global::System.Collections.Generic.KeyValuePair<string, object> item) => ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, object>>)(global::WinRT.IWinRTObject)this).Remove(item);
        global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.KeyValuePair<string, object>> global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>.GetEnumerator() => ((global::System.Collections.Generic.IDictionary<string, object>)(global::WinRT.IWinRTObject)this).GetEnumerator();
        /// <summary>
        /// The non-generic enumerator comes from a call to the generic GetEnumerator on this
        /// object, returning the pair enumerator typed as non-generic.
        /// </summary>
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => ((global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>)this).GetEnumerator();
        /// <summary>
        /// Adding and removing both forward the same delegate instance to the resolved observable
        /// map, so removal works only with the delegate instance that was added.
        /// </summary>
        event global::Windows.Foundation.Collections.MapChangedEventHandler<string, object> global::Windows.Foundation.Collections.IObservableMap<string, object>.MapChanged { add { ((global::Windows.Foundation.Collections.IObservableMap<string, object>)(global::WinRT.IWinRTObject)this).MapChanged += value; } remove { ((global::Windows.Foundation.Collections.IObservableMap<string, object>)(global::WinRT.IWinRTObject)this).MapChanged -= value; } }
    }
}
