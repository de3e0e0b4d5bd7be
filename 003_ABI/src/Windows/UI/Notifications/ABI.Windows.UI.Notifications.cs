/*
 * Wraps Windows Runtime notification objects (a toast notifier, a user notification, its change
 * event data and a notification listener) as .NET classes that forward every member to static
 * helpers in the matching ABI namespace. Each wrapper's constructor queries the incoming object
 * reference for its primary interface and stores the result in _inner, which every forwarding
 * member passes on. Secondary interfaces and per-instance dictionaries are created on first use
 * with Interlocked.CompareExchange, so concurrent first calls settle on one stored value. Equality
 * and hashing go by the native interface pointer, not by .NET object identity. The listener also
 * caches a static activation factory, which it refreshes when the caller's context changes. A
 * separate exception type sets one fixed HResult in each of its constructors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Runtime.Versioning;
using System.Threading;
using Windows.Foundation;
using Windows.Foundation.Metadata;
using Windows.UI.Notifications;
using Windows.UI.Notifications.Management;
using Windows.UI.Xaml;
using WinRT;
using WinRT.Interop;

namespace Windows.UI.Notifications
{
    /// <summary>
    /// Projects a toast notifier through three native interfaces: the primary one is fixed at
    /// construction, while the second (used by Update) and the third (used by the
    /// ScheduledToastNotificationShowing event) are only queried the first time a member needs
    /// them.
    /// </summary>
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.ToastNotifier))]
    [ABI.Windows.UI.Notifications.ToastNotifierRcwFactory]
    [ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.IToastNotifier))]
    [SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536)]
    internal sealed unsafe class ToastNotifier :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        IDynamicInterfaceCastable,
        IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<ToastNotifier>
    {
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_UI_Notifications_IToastNotifier2;
        /// <summary>
        /// Third interface reference, null until an event handler is first added or removed; filled
        /// the same way as the second.
        /// </summary>
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_UI_Notifications_IToastNotifier3;
        /// <summary>
        /// Gives the raw pointer of the primary interface; equality and GetHashCode both rely on
        /// this single value.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_IToastNotifier => _inner;
        /// <summary>
        /// Per-instance cache exposed through IWinRTObject.QueryInterfaceCache. It stays null until
        /// that property is first read.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        /// <summary>
        /// Per-instance dictionary exposed through IWinRTObject.AdditionalTypeData, created on
        /// first read in the same way as the query cache.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        private global::WinRT.IObjectReference Make___objRef_global__Windows_UI_Notifications_IToastNotifier2()
        {
            // Stores the queried reference only if the field is still null. When two threads race,
            // both call As, but only the first result is kept and the other is dropped.
            Interlocked.CompareExchange(ref ___objRef_global__Windows_UI_Notifications_IToastNotifier2, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.UI.Notifications.IToastNotifier2Methods.IID), null);
            // Returns the field rather than the local result, so every racing caller ends up with
            // the single stored reference.
            return ___objRef_global__Windows_UI_Notifications_IToastNotifier2;
        }
        /// <summary>
        /// Reads the field first and calls the Make method only while it is null, so the query runs
        /// once in the common case.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_IToastNotifier2 => ___objRef_global__Windows_UI_Notifications_IToastNotifier2 ?? Make___objRef_global__Windows_UI_Notifications_IToastNotifier2();
        private global::WinRT.IObjectReference Make___objRef_global__Windows_UI_Notifications_IToastNotifier3()
        {
            Interlocked.CompareExchange(ref ___objRef_global__Windows_UI_Notifications_IToastNotifier3, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.UI.Notifications.IToastNotifier3Methods.IID), null);
            return ___objRef_global__Windows_UI_Notifications_IToastNotifier3;
        }
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_IToastNotifier3 => ___objRef_global__Windows_UI_Notifications_IToastNotifier3 ?? Make___objRef_global__Windows_UI_Notifications_IToastNotifier3();
        /// <summary>
        /// A zero pointer yields null without calling the marshaller; any other pointer is handed
        /// to MarshalInspectable to get the projected object.
        /// </summary>
        public static global::Windows.UI.Notifications.ToastNotifier FromAbi(nint thisPtr) => thisPtr == global::System.IntPtr.Zero ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.ToastNotifier>.FromAbi(thisPtr);
        /// <summary>
        /// Readonly, assigned once in the constructor; NativeObject and every primary-interface
        /// call use it.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;
        internal ToastNotifier(WinRT.IObjectReference objRef) : base()
        {
            // Queries objRef for the IToastNotifier IID, so _inner refers to that interface and
            // not to whatever interface objRef happened to wrap.
            _inner = objRef.As(global::ABI.Windows.UI.Notifications.IToastNotifierMethods.IID);
        }
        /// <summary>
        /// Compares native pointers, treating null as the zero pointer. For example, two nulls give
        /// 0 == 0 and so are true; null against a live wrapper is false; two distinct wrappers over
        /// the same interface pointer are equal.
        /// </summary>
        public static bool operator ==(ToastNotifier x, ToastNotifier y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(ToastNotifier x, ToastNotifier y) => !(x == y);
        /// <summary>
        /// Both Equals overloads defer to the pointer comparison; the object overload returns false
        /// for null and for any other type.
        /// </summary>
        public bool Equals(ToastNotifier other) => this == other;
        public override bool Equals(object obj) => obj is ToastNotifier other && this == other;
        /// <summary>
        /// Hashes the same pointer that equality compares, so equal wrappers always hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        /// <summary>
        /// Tells the interop layer it can unwrap this instance to reach the native object behind
        /// it.
        /// </summary>
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Forwards to the static helper with the primary reference; marshalling the notification
        /// argument happens inside that helper.
        /// </summary>
        public void Show(global::Windows.UI.Notifications.ToastNotification notification)
            => global::ABI.Windows.UI.Notifications.IToastNotifierMethods.Show(_objRef_global__Windows_UI_Notifications_IToastNotifier, notification);
        /// <summary>
        /// Hide uses the same primary reference and forwarding as Show.
        /// </summary>
        public void Hide(global::Windows.UI.Notifications.ToastNotification notification)
            => global::ABI.Windows.UI.Notifications.IToastNotifierMethods.Hide(_objRef_global__Windows_UI_Notifications_IToastNotifier, notification);
        /// <summary>
        /// Scheduling calls also go through the primary interface; RemoveFromSchedule below mirrors
        /// this one.
        /// </summary>
        public void AddToSchedule(global::Windows.UI.Notifications.ScheduledToastNotification scheduledToast)
            => global::ABI.Windows.UI.Notifications.IToastNotifierMethods.AddToSchedule(_objRef_global__Windows_UI_Notifications_IToastNotifier, scheduledToast);
        public void RemoveFromSchedule(global::Windows.UI.Notifications.ScheduledToastNotification scheduledToast)
            => global::ABI.Windows.UI.Notifications.IToastNotifierMethods.RemoveFromSchedule(_objRef_global__Windows_UI_Notifications_IToastNotifier, scheduledToast);
        /// <summary>
        /// Returns the scheduled toasts as a read-only list built by the helper from the native
        /// result.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Windows.UI.Notifications.ScheduledToastNotification> GetScheduledToastNotifications()
            => global::ABI.Windows.UI.Notifications.IToastNotifierMethods.GetScheduledToastNotifications(_objRef_global__Windows_UI_Notifications_IToastNotifier);
        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.15063.0")]
        public global::Windows.UI.Notifications.NotificationUpdateResult Update(global::Windows.UI.Notifications.NotificationData data, string tag, string group)
            => global::ABI.Windows.UI.Notifications.IToastNotifier2Methods.Update(_objRef_global__Windows_UI_Notifications_IToastNotifier2, data, tag, group);
        /// <summary>
        /// The overload without a group passes only data and tag to the matching helper overload.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.15063.0")]
        public global::Windows.UI.Notifications.NotificationUpdateResult Update(global::Windows.UI.Notifications.NotificationData data, string tag)
            => global::ABI.Windows.UI.Notifications.IToastNotifier2Methods.Update(_objRef_global__Windows_UI_Notifications_IToastNotifier2, data, tag);
        /// <summary>
        /// Each add and remove fetches the event source from the third interface, passing this as
        /// the sender, and then subscribes or unsubscribes the handler on it.
        /// </summary>
        [SupportedOSPlatform("Windows10.0.17763.0")]
        public event global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotifier, global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs> ScheduledToastNotificationShowing
        {
            add => global::ABI.Windows.UI.Notifications.IToastNotifier3Methods.Get_ScheduledToastNotificationShowing2(_objRef_global__Windows_UI_Notifications_IToastNotifier3, this).Subscribe(value);
            remove => global::ABI.Windows.UI.Notifications.IToastNotifier3Methods.Get_ScheduledToastNotificationShowing2(_objRef_global__Windows_UI_Notifications_IToastNotifier3, this).Unsubscribe(value);
        }
        /// <summary>
        /// Read from the native object on every access; nothing is cached in this class.
        /// </summary>
        public global::Windows.UI.Notifications.NotificationSetting Setting
            => global::ABI.Windows.UI.Notifications.IToastNotifierMethods.get_Setting(_objRef_global__Windows_UI_Notifications_IToastNotifier);
        // Explicit ICustomQueryInterface impl to support WinRT object returned
        // via contracts base interface. That is, marshaling T as U where
        // T is a type in same WinMD as U and U is from another WinMD.
        private bool IsOverridableInterface(in Guid iid) => false;
        /// <summary>
        /// Answers runtime interface queries by asking the wrapped native object directly.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            // Sets ppv to zero first so the out parameter has a value on every return path.
            ppv = global::System.IntPtr.Zero;
            // IsOverridableInterface returns false for every IID, so only an IInspectable request
            // takes this branch; it returns NotHandled so the runtime answers that query itself.
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            else if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                // TryAs returns an HRESULT, and a non-negative value means success, with ppv
                // holding the native interface pointer.
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            // A failed native query falls through to NotHandled, leaving the runtime to resolve
            // the interface by other means.
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
    
    /// <summary>
    /// Read-only projection of a single user notification; it uses only its primary interface, so
    /// no lazy interface fields are needed.
    /// </summary>
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.UserNotification))]
    [ABI.Windows.UI.Notifications.UserNotificationRcwFactory]
    [ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.IUserNotification))]
    [SupportedOSPlatform("Windows10.0.14393.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 196608)]
    internal sealed unsafe class UserNotification :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        IDynamicInterfaceCastable,
        IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<UserNotification>
    {
        /// <summary>
        /// Native pointer used for equality and hashing, as in the toast notifier.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_IUserNotification => _inner;
        /// <summary>
        /// Query cache created on first read of IWinRTObject.QueryInterfaceCache.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Zero pointer maps to null; any other pointer goes through MarshalInspectable.
        /// </summary>
        public static global::Windows.UI.Notifications.UserNotification FromAbi(nint thisPtr) => thisPtr == global::System.IntPtr.Zero ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.UserNotification>.FromAbi(thisPtr);
        private readonly WinRT.IObjectReference _inner = null;
        internal UserNotification(WinRT.IObjectReference objRef) : base()
        {
            // Narrows objRef to the IUserNotification interface before storing it.
            _inner = objRef.As(global::ABI.Windows.UI.Notifications.IUserNotificationMethods.IID);
        }
        /// <summary>
        /// Pointer-based equality, so two nulls compare equal and null never equals a live wrapper.
        /// </summary>
        public static bool operator ==(UserNotification x, UserNotification y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(UserNotification x, UserNotification y) => !(x == y);
        public bool Equals(UserNotification other) => this == other;
        public override bool Equals(object obj) => obj is UserNotification other && this == other;
        /// <summary>
        /// Hash taken from the same pointer that equality compares.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// NativeObject is the primary reference, which GetInterface queries.
        /// </summary>
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            // Same first-store-wins creation for the additional type data dictionary.
            Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Each property below calls its native getter on every access; conversion to the .NET type
        /// happens in the helper.
        /// </summary>
        public global::Windows.ApplicationModel.AppInfo AppInfo
            => global::ABI.Windows.UI.Notifications.IUserNotificationMethods.get_AppInfo(_objRef_global__Windows_UI_Notifications_IUserNotification);
        /// <summary>
        /// Arrives as a DateTimeOffset after the helper converts the native value.
        /// </summary>
        public global::System.DateTimeOffset CreationTime
            => global::ABI.Windows.UI.Notifications.IUserNotificationMethods.get_CreationTime(_objRef_global__Windows_UI_Notifications_IUserNotification);
        /// <summary>
        /// Unsigned identifier of the notification, read fresh on each access.
        /// </summary>
        public uint Id
            => global::ABI.Windows.UI.Notifications.IUserNotificationMethods.get_Id(_objRef_global__Windows_UI_Notifications_IUserNotification);
        /// <summary>
        /// Returns the notification content object wrapped by the helper.
        /// </summary>
        public global::Windows.UI.Notifications.Notification Notification
            => global::ABI.Windows.UI.Notifications.IUserNotificationMethods.get_Notification(_objRef_global__Windows_UI_Notifications_IUserNotification);
        // Explicit ICustomQueryInterface impl to support WinRT object returned
        // via contracts base interface. That is, marshaling T as U where
        // T is a type in same WinMD as U and U is from another WinMD.
        private bool IsOverridableInterface(in Guid iid) => false;
        /// <summary>
        /// Same lookup as the toast notifier: IInspectable goes back to the runtime, any other IID
        /// is tried on the native object.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            // Zeroed before any branch so NotHandled returns carry a zero pointer.
            ppv = global::System.IntPtr.Zero;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            else if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                // Non-negative HRESULT from TryAs means the interface was found.
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
    
    /// <summary>
    /// Data for a change reported by the listener's NotificationChanged event, which names this
    /// type as its argument.
    /// </summary>
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.UserNotificationChangedEventArgs))]
    [ABI.Windows.UI.Notifications.UserNotificationChangedEventArgsRcwFactory]
    [ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.IUserNotificationChangedEventArgs))]
    [SupportedOSPlatform("Windows10.0.14393.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 196608)]
    internal sealed unsafe class UserNotificationChangedEventArgs :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        IDynamicInterfaceCastable,
        IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<UserNotificationChangedEventArgs>
    {
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_IUserNotificationChangedEventArgs => _inner;
        /// <summary>
        /// Lazily created query cache, as in the other wrappers.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Null for a zero pointer, otherwise a marshalled wrapper.
        /// </summary>
        public static global::Windows.UI.Notifications.UserNotificationChangedEventArgs FromAbi(nint thisPtr) => thisPtr == global::System.IntPtr.Zero ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.UserNotificationChangedEventArgs>.FromAbi(thisPtr);
        private readonly WinRT.IObjectReference _inner = null;
        internal UserNotificationChangedEventArgs(WinRT.IObjectReference objRef) : base()
        {
            // Narrows objRef to the change-args interface.
            _inner = objRef.As(global::ABI.Windows.UI.Notifications.IUserNotificationChangedEventArgsMethods.IID);
        }
        /// <summary>
        /// Pointer-based equality with null treated as zero.
        /// </summary>
        public static bool operator ==(UserNotificationChangedEventArgs x, UserNotificationChangedEventArgs y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(UserNotificationChangedEventArgs x, UserNotificationChangedEventArgs y) => !(x == y);
        public bool Equals(UserNotificationChangedEventArgs other) => this == other;
        public override bool Equals(object obj) => obj is UserNotificationChangedEventArgs other && this == other;
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // First stored dictionary wins; a losing thread's new dictionary is discarded.
            Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            // Same first-store-wins creation for the type data dictionary.
            Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Kind of change, read from the native object each time.
        /// </summary>
        public global::Windows.UI.Notifications.UserNotificationChangedKind ChangeKind
            => global::ABI.Windows.UI.Notifications.IUserNotificationChangedEventArgsMethods.get_ChangeKind(_objRef_global__Windows_UI_Notifications_IUserNotificationChangedEventArgs);
        /// <summary>
        /// Unsigned id of the notification the change refers to, read on each access.
        /// </summary>
        public uint UserNotificationId
            => global::ABI.Windows.UI.Notifications.IUserNotificationChangedEventArgsMethods.get_UserNotificationId(_objRef_global__Windows_UI_Notifications_IUserNotificationChangedEventArgs);
        // Explicit ICustomQueryInterface impl to support WinRT object returned
        // via contracts base interface. That is, marshaling T as U where
        // T is a type in same WinMD as U and U is from another WinMD.
        private bool IsOverridableInterface(in Guid iid) => false;
        /// <summary>
        /// Same interface lookup as the other wrappers.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            ppv = global::System.IntPtr.Zero;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            else if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                // Non-negative HRESULT means success, and ppv holds the pointer.
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }

}

namespace Windows.UI.Notifications.Management
{    
    /// <summary>
    /// Listener projection with a static factory reference for class-level members and the usual
    /// per-instance primary reference.
    /// </summary>
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.Management.UserNotificationListener))]
    [ABI.Windows.UI.Notifications.Management.UserNotificationListenerRcwFactory]
    [ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.Management.IUserNotificationListener))]
    [SupportedOSPlatform("Windows10.0.14393.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 196608)]
    internal sealed unsafe class UserNotificationListener :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        IDynamicInterfaceCastable,
        IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<UserNotificationListener>
    {
        /// <summary>
        /// Shared by all instances, and volatile so a factory stored by one thread is seen by
        /// others on their next read.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_UI_Notifications_Management_IUserNotificationListenerStatics;
        /// <summary>
        /// Native pointer behind equality and hashing.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener => _inner;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Fetches the class's activation factory on every call without caching and returns it cast
        /// to the requested interface type.
        /// </summary>
        public static I As<I>() => global::WinRT.ActivationFactory.Get("Windows.UI.Notifications.Management.UserNotificationListener").AsInterface<I>();
        private static WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_Management_IUserNotificationListenerStatics
        {
            get
            {
                // Copies the field to a local once, so the null test and the context test look at
                // the same reference.
                var factory = ___objRef_global__Windows_UI_Notifications_Management_IUserNotificationListenerStatics;
                // The cached factory is reused only from the context it belongs to; a call from
                // any other context fetches a new one.
                if (factory is not null && factory.IsInCurrentContext)
                {
                    return factory;
                }
                // Plain assignment rather than compare-and-store, so concurrent callers may each
                // fetch a factory; the last write stays in the field and each caller still returns
                // the one it fetched.
                return ___objRef_global__Windows_UI_Notifications_Management_IUserNotificationListenerStatics = global::WinRT.ActivationFactory.Get("Windows.UI.Notifications.Management.UserNotificationListener", global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerStaticsMethods.IID);
            }
        }
        /// <summary>
        /// Static accessor: each read goes through the factory property above, which may refetch if
        /// the context changed.
        /// </summary>
        public static global::Windows.UI.Notifications.Management.UserNotificationListener Current
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerStaticsMethods.get_Current(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListenerStatics);
        /// <summary>
        /// Zero pointer gives null; otherwise MarshalInspectable builds the wrapper.
        /// </summary>
        public static global::Windows.UI.Notifications.Management.UserNotificationListener FromAbi(nint thisPtr) => thisPtr == global::System.IntPtr.Zero ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.Management.UserNotificationListener>.FromAbi(thisPtr);
        private readonly WinRT.IObjectReference _inner = null;
        internal UserNotificationListener(WinRT.IObjectReference objRef) : base()
        {
            // Narrows objRef to the listener's instance interface.
            _inner = objRef.As(global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.IID);
        }
        /// <summary>
        /// Pointer-based equality, so separate wrappers over one native listener compare equal.
        /// </summary>
        public static bool operator ==(UserNotificationListener x, UserNotificationListener y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(UserNotificationListener x, UserNotificationListener y) => !(x == y);
        public bool Equals(UserNotificationListener other) => this == other;
        public override bool Equals(object obj) => obj is UserNotificationListener other && this == other;
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Only the first stored dictionary is kept.
            Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            // Same first-store-wins creation for the type data dictionary.
            Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Returns a native asynchronous operation whose result is the access status; the wrapper
        /// itself does not wait on it.
        /// </summary>
        public global::Windows.Foundation.IAsyncOperation<global::Windows.UI.Notifications.Management.UserNotificationListenerAccessStatus> RequestAccessAsync()
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.RequestAccessAsync(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener);
        /// <summary>
        /// Synchronous read of the current access status.
        /// </summary>
        public global::Windows.UI.Notifications.Management.UserNotificationListenerAccessStatus GetAccessStatus()
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.GetAccessStatus(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener);
        /// <summary>
        /// The kinds argument selects which notifications the asynchronous result list contains.
        /// </summary>
        public global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.UI.Notifications.UserNotification>> GetNotificationsAsync(global::Windows.UI.Notifications.NotificationKinds kinds)
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.GetNotificationsAsync(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener, kinds);
        /// <summary>
        /// Looks up one notification by its unsigned id through the helper.
        /// </summary>
        public global::Windows.UI.Notifications.UserNotification GetNotification(uint notificationId)
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.GetNotification(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener, notificationId);
        /// <summary>
        /// Clearing and removing are forwarded as-is, with no local state to update.
        /// </summary>
        public void ClearNotifications()
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.ClearNotifications(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener);
        public void RemoveNotification(uint notificationId)
            => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.RemoveNotification(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener, notificationId);
        /// <summary>
        /// Each add and remove fetches the event source with this as the sender, then subscribes or
        /// unsubscribes on it.
        /// </summary>
        public event global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.Management.UserNotificationListener, global::Windows.UI.Notifications.UserNotificationChangedEventArgs> NotificationChanged
        {
            add => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.Get_NotificationChanged2(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener, this).Subscribe(value);
            remove => global::ABI.Windows.UI.Notifications.Management.IUserNotificationListenerMethods.Get_NotificationChanged2(_objRef_global__Windows_UI_Notifications_Management_IUserNotificationListener, this).Unsubscribe(value);
        }
        // Explicit ICustomQueryInterface impl to support WinRT object returned
        // via contracts base interface. That is, marshaling T as U where
        // T is a type in same WinMD as U and U is from another WinMD.
        private bool IsOverridableInterface(in Guid iid) => false;
        /// <summary>
        /// IInspectable is left to the runtime; any other IID is tried on the native object.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            ppv = global::System.IntPtr.Zero;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            else if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                // Success is any non-negative HRESULT from TryAs.
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }

}

namespace Windows.UI.Xaml
{
    /// <summary>
    /// Exception for layout cycles; every constructor sets the same HResult, so code that checks
    /// HResult sees one value whichever constructor ran.
    /// </summary>
    internal class LayoutCycleException : System.Exception
    {
        /// <summary>
        /// Uses a fixed default message when no message is given.
        /// </summary>
        public LayoutCycleException()
            : base("A cycle occurred while laying out the GUI.")
        {
            // The hex literal does not fit in int, so unchecked lets the cast keep its bit pattern
            // as a negative int instead of failing at compile time.
            base.HResult = unchecked((int)0x802B0014);
        }

        #region WinUI Supplementary Methods

        /// <summary>
        /// Keeps the caller's message but still sets the same HResult as the default constructor.
        /// </summary>
        public LayoutCycleException(string message)
            : base(message)
        {
            base.HResult = unchecked((int)0x802B0014);
        }

        /// <summary>
        /// Also keeps the inner exception, which base Exception exposes as InnerException.
        /// </summary>
        public LayoutCycleException(string message, System.Exception innerException)
            : base(message, innerException)
        {
            base.HResult = unchecked((int)0x802B0014);
        }

        #endregion
    }
}
