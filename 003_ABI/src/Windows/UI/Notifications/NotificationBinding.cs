/*
 * Wraps a native notification binding that has no public constructor and no activation factory, so
 * instances come only from FromAbi or from the internal constructor adopting an existing
 * reference. Text elements, hints, language and template are all read and written by forwarding to
 * the binding interface held in _inner. Identity, hashing and interface queries follow the native
 * pointer, in the same way as in Notification.
 */
#pragma warning disable 0108
#nullable enable

namespace Windows.UI.Notifications
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 196608u)]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.NotificationBinding))]
    [global::ABI.Windows.UI.Notifications.NotificationBindingRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.INotificationBinding))]
    internal sealed class NotificationBinding :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        global::System.Runtime.InteropServices.IDynamicInterfaceCastable,
        global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<NotificationBinding>
    {
        /// <summary>
        /// Null until first requested; MakeQueryInterfaceCache creates it once and the interop
        /// runtime reads it through IWinRTObject.QueryInterfaceCache.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Identity pointer for ==, Equals and GetHashCode. It is taken from _inner when set, and
        /// otherwise read through NativeObject.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_INotificationBinding => _inner;
        public static global::Windows.UI.Notifications.NotificationBinding FromAbi(nint thisPtr)
        {
            // A zero pointer maps to null rather than to a wrapper around nothing.
            if (thisPtr == default) return null;
            return global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.NotificationBinding>.FromAbi(thisPtr);
        }

        private readonly global::WinRT.IObjectReference _inner = null;
        /// <summary>
        /// The only constructor: it queries the given reference for the binding interface and
        /// stores the result.
        /// </summary>
        internal NotificationBinding(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.INotificationBindingMethods.IID);
        /// <summary>
        /// Compares native pointers, with null treated as pointer zero. Two distinct wrappers over
        /// one native binding are therefore equal, and null == null is true.
        /// </summary>
        public static bool operator ==(NotificationBinding x, NotificationBinding y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        public static bool operator !=(NotificationBinding x, NotificationBinding y) => !(x == y);
        public bool Equals(NotificationBinding other) => this == other;
        public override bool Equals(object obj) => obj is NotificationBinding that && this == that;
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Only the first thread to find the field null stores its dictionary. Any losing
            // thread discards its own and returns the stored one.
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new (), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new (), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Each call goes to native code again and returns the list produced by the ABI layer, so a
        /// caller reading it repeatedly may want to keep the result.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Windows.UI.Notifications.AdaptiveNotificationText> GetTextElements() => global::ABI.Windows.UI.Notifications.INotificationBindingMethods.GetTextElements(_objRef_global__Windows_UI_Notifications_INotificationBinding);
        /// <summary>
        /// Fetched from the native object on every read. The property has no setter, so any change
        /// must go through the returned dictionary.
        /// </summary>
        public global::System.Collections.Generic.IDictionary<string, string> Hints => global::ABI.Windows.UI.Notifications.INotificationBindingMethods.get_Hints(_objRef_global__Windows_UI_Notifications_INotificationBinding);
        public string Language
        {
            // Language and Template hold no managed copy; every get and set crosses to the native
            // binding.
            get => global::ABI.Windows.UI.Notifications.INotificationBindingMethods.get_Language(_objRef_global__Windows_UI_Notifications_INotificationBinding);
            set => global::ABI.Windows.UI.Notifications.INotificationBindingMethods.set_Language(_objRef_global__Windows_UI_Notifications_INotificationBinding, value);
        }

        public string Template
        {
            get => global::ABI.Windows.UI.Notifications.INotificationBindingMethods.get_Template(_objRef_global__Windows_UI_Notifications_INotificationBinding);
            set => global::ABI.Windows.UI.Notifications.INotificationBindingMethods.set_Template(_objRef_global__Windows_UI_Notifications_INotificationBinding, value);
        }

        private bool IsOverridableInterface(global::System.Guid iid) =>
            false;

        /// <summary>
        /// Forwards interface queries to the native binding. IInspectable is left to the runtime,
        /// and any other IID the binding does not support returns NotHandled.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = default;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // A non-negative HRESULT from TryAs means the binding supports the IID and ppv holds
            // its pointer.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
