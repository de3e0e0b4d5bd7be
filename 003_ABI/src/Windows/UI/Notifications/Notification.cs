/*
 * Wraps a Windows Runtime notification object in a managed class whose properties forward to a
 * native interface reference held in _inner. The public constructor gets the activation factory
 * through a static, context-checked cache, activates a new native instance and then registers this
 * wrapper against its pointer. The internal constructor instead adopts an existing reference
 * without activating or registering. Equality and hashing compare native pointers, and two lazily
 * created dictionaries give the interop runtime per-object storage. Interface queries from native
 * callers are passed to the wrapped object, except for IInspectable.
 */
#pragma warning disable 0108
#nullable enable

namespace Windows.UI.Notifications
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 196608u)]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.Notification))]
    [global::ABI.Windows.UI.Notifications.NotificationRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.INotification))]
    internal sealed class Notification :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        global::System.Runtime.InteropServices.IDynamicInterfaceCastable,
        global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<Notification>
    {
        /// <summary>
        /// Activation factory shared by all instances and read only through the property below;
        /// volatile so a reference stored by one thread is seen by the others.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_UI_Notifications_Notification;
        /// <summary>
        /// Starts null and is created on first use by MakeQueryInterfaceCache, then handed to the
        /// interop runtime through IWinRTObject.QueryInterfaceCache.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Native pointer that defines identity. It is taken from _inner when that is set, and
        /// otherwise read through IWinRTObject.NativeObject.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_INotification => _inner;
        private static global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_Notification
        {
            get
            {
                // Reads the volatile field once into a local, so the null check, the context check
                // and the return all see the same reference.
                var __objRef_global__Windows_UI_Notifications_Notification = ___objRef_global__Windows_UI_Notifications_Notification;
                // A factory obtained in a different COM context is not reused. It is fetched again
                // and overwrites the cache, so the cache holds the factory for the context that
                // asked last.
                if (__objRef_global__Windows_UI_Notifications_Notification is not null &&
                    __objRef_global__Windows_UI_Notifications_Notification.IsInCurrentContext)
                {
                    return __objRef_global__Windows_UI_Notifications_Notification;
                }

                // Concurrent callers may each fetch and store a factory; the later write simply
                // replaces the earlier one.
                ___objRef_global__Windows_UI_Notifications_Notification = global::WinRT.ActivationFactory.Get("Windows.UI.Notifications.Notification");
                return ___objRef_global__Windows_UI_Notifications_Notification;
            }
        }

        private readonly global::WinRT.IObjectReference _inner = null;
        public Notification()
        {
            // Activates a default instance and queries it for the notification interface. _inner
            // must be assigned before the next line because ThisPtr reads it.
            _inner = global::ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_UI_Notifications_Notification, global::ABI.Windows.UI.Notifications.INotificationMethods.IID);
            // Associates this wrapper with the native pointer so the runtime can map that pointer
            // back to this managed object.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner, hasUnwrappableNativeObject: default);
        }
        public static global::Windows.UI.Notifications.Notification FromAbi(nint thisPtr)
        {
            // A zero pointer yields a null wrapper without calling the marshaler.
            if (thisPtr == default) return null;
            return global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.Notification>.FromAbi(thisPtr);
        }
        internal Notification(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.INotificationMethods.IID);
        /// <summary>
        /// Equal means the same native pointer. A null wrapper counts as pointer zero, so null ==
        /// null is true and null never equals a live wrapper.
        /// </summary>
        public static bool operator ==(Notification x, Notification y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        public static bool operator !=(Notification x, Notification y) => !(x == y);
        public bool Equals(Notification other) => this == other;
        public override bool Equals(object obj) => obj is Notification that && this == that;
        /// <summary>
        /// Hashes the same pointer that == compares, so equal wrappers always hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Installs a new dictionary only if the field is still null. If another thread got
            // there first, its dictionary is kept and returned, so every caller shares one cache.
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
        /// The ABI layer converts between DateTimeOffset? and the native representation on every
        /// get and set; nothing is stored in the wrapper.
        /// </summary>
        public global::System.Nullable<global::System.DateTimeOffset> ExpirationTime
        {
            get => global::ABI.Windows.UI.Notifications.INotificationMethods.get_ExpirationTime(_objRef_global__Windows_UI_Notifications_INotification);
            set => global::ABI.Windows.UI.Notifications.INotificationMethods.set_ExpirationTime(_objRef_global__Windows_UI_Notifications_INotification, value);
        }
        /// <summary>
        /// Getter and setter go straight to the native object; the getter returns the visual as a
        /// NotificationVisual wrapper.
        /// </summary>
        public global::Windows.UI.Notifications.NotificationVisual Visual
        {
            get => global::ABI.Windows.UI.Notifications.INotificationMethods.get_Visual(_objRef_global__Windows_UI_Notifications_INotification);
            set => global::ABI.Windows.UI.Notifications.INotificationMethods.set_Visual(_objRef_global__Windows_UI_Notifications_INotification, value);
        }
        /// <summary>
        /// Always false here, so GetInterface never leaves an IID to managed overrides on this
        /// basis.
        /// </summary>
        private bool IsOverridableInterface(global::System.Guid iid) =>
            false;

        /// <summary>
        /// Answers interface queries made on this wrapper by native code. IInspectable is left to
        /// the runtime's default handling, any other IID is tried on the wrapped native object, and
        /// a failed attempt reports NotHandled.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = default;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // TryAs returns an HRESULT, so any non-negative value is success and ppv then holds
            // the interface pointer for the caller.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
