/*
 * Wraps three native Windows notification objects as managed classes: a scheduled tile
 * notification, a scheduled toast notification, and the arguments of the event raised before a
 * scheduled toast is shown. Each class keeps one reference to the native default interface in
 * _inner. Every property and method passes that reference, or for the toast one of three lazily
 * queried extra interfaces, to a static helper in the ABI namespace that makes the native call.
 * The two notification classes create their native object through a cached static activation
 * factory, wrap the returned pointer, release it, then register the wrapper; the event-args class
 * is only built around an existing native reference. Equality and hashing use the native pointer,
 * and per-instance caches are created on first use with a compare-and-swap so concurrent callers
 * share one instance.
 */
using ABI.Windows.UI.Notifications;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Runtime.Versioning;
using WinRT;
#pragma warning disable 0169 // warning CS0169: The field '_flag' is never used
#pragma warning disable 0649 // warning CS0649: Field 'field' is never assigned to
namespace Windows.UI.Notifications
{

    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.ScheduledTileNotification))]
    [global::ABI.Windows.UI.Notifications.ScheduledTileNotificationRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.IScheduledTileNotification))]
    [SupportedOSPlatform("Windows10.0.10240.0")]
    [Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed unsafe partial class ScheduledTileNotification : global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<ScheduledTileNotification>
    {
        /// <summary>
        /// Per-object cache of interface references keyed by managed type. It is not built in the
        /// constructor; the first read creates it through MakeQueryInterfaceCache.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        /// <summary>
        /// Reported as true unconditionally; the native object it refers to is the one held in
        /// _inner.
        /// </summary>
        unsafe bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// NativeObject and _inner are the same reference, so callers going through IWinRTObject
        /// and the properties of this class reach one native interface.
        /// </summary>
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Set exactly once, inside a constructor, and never replaced; every property reaches the
        /// native object through it.
        /// </summary>
        private readonly global::WinRT.IObjectReference _inner = null;
        /// <summary>
        /// Shared by all instances. It is volatile so a factory stored by one thread is seen by
        /// others reading through the property below.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_Windows_UI_Notifications_IScheduledTileNotificationFactory;
        /// <summary>
        /// Reuses the cached factory only while it belongs to the current COM context; otherwise it
        /// fetches one by runtime class name and factory interface IID and overwrites the cache.
        /// Concurrent first calls may each fetch, and the last assignment is the one kept.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_Windows_UI_Notifications_IScheduledTileNotificationFactory => ___objRef_Windows_UI_Notifications_IScheduledTileNotificationFactory is { } factoryRef && factoryRef.IsInCurrentContext ? factoryRef : (___objRef_Windows_UI_Notifications_IScheduledTileNotificationFactory = ActivationFactory.Get("Windows.UI.Notifications.ScheduledTileNotification", global::ABI.Windows.UI.Notifications.IScheduledTileNotificationFactoryMethods.IID));
        /// <summary>
        /// Null until QueryInterfaceCache is first read; volatile so the dictionary installed by
        /// the compare-and-swap is visible to every thread.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        /// <summary>
        /// Same lazy pattern as QueryInterfaceCache, applied to the per-object type data
        /// dictionary.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Raw native interface pointer used by the equality operators and GetHashCode. Both
        /// branches read the pointer of the reference in _inner, because NativeObject returns
        /// _inner.
        /// </summary>
        private nint ThisPtr => _inner is not null ? _inner.ThisPtr : ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr;

        /// <summary>
        /// Builds a new native tile notification from the XML content and delivery time, using the
        /// shared activation factory.
        /// </summary>
        public ScheduledTileNotification(global::Windows.Data.Xml.Dom.XmlDocument content, global::System.DateTimeOffset deliveryTime)
        {
            // The factory hands back a raw pointer; this constructor owns it until the finally
            // block releases it.
            nint thisPtr = _IScheduledTileNotificationFactoryMethods.CreateScheduledTileNotification(_objRef_Windows_UI_Notifications_IScheduledTileNotificationFactory, content, deliveryTime);
            try
            {
                // Wraps the pointer as a reference to the default notification interface; this
                // wrapper is the only native reference the object keeps afterwards.
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(thisPtr, global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.IID, false);
            }
            finally
            {
                // Runs even if wrapping throws, so the pointer returned by the factory is never
                // left unreleased; _inner holds the reference the object keeps.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(thisPtr);
            }
            // Must follow the assignment of _inner, because ThisPtr reads it; this ties the
            // managed wrapper to that native pointer.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            // Last step of construction, applied to the reference held in _inner after
            // registration.
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        // Used by ABI implementation
        public static ScheduledTileNotification FromAbi(global::System.IntPtr thisPtr)
            => thisPtr == default ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.ScheduledTileNotification>.FromAbi(thisPtr);

        // ABI object constructor
        internal ScheduledTileNotification(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.IID);

        /// <summary>
        /// Compares native pointers and treats a null wrapper as pointer zero. Two nulls are equal,
        /// a null and a live wrapper are not, and two distinct wrappers over the same native
        /// interface pointer are equal.
        /// </summary>
        public static bool operator ==(global::Windows.UI.Notifications.ScheduledTileNotification x, global::Windows.UI.Notifications.ScheduledTileNotification y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        /// <summary>
        /// Defined as the exact negation of ==, so the two operators can never both be true.
        /// </summary>
        public static bool operator !=(global::Windows.UI.Notifications.ScheduledTileNotification x, global::Windows.UI.Notifications.ScheduledTileNotification y) => !(x == y);
        /// <summary>
        /// Uses the same pointer rule as ==, so a null argument is unequal to any live instance.
        /// </summary>
        public bool Equals(global::Windows.UI.Notifications.ScheduledTileNotification other) => this == other;
        /// <summary>
        /// Any object that is not this wrapper type, including null, gives false before pointers
        /// are compared.
        /// </summary>
        public override bool Equals(object obj) => obj is global::Windows.UI.Notifications.ScheduledTileNotification that && this == that;
        /// <summary>
        /// Kept consistent with the equality operators: both use ThisPtr, so wrappers that compare
        /// equal also hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        /// <summary>
        /// Creates the query-interface cache in a race-tolerant way for QueryInterfaceCache.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Stores the new dictionary only if the field is still null. Re-reading the field
            // afterwards means every racing caller returns whichever dictionary landed first; the
            // losers' dictionaries are discarded.
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        /// <summary>
        /// Same race-tolerant creation as MakeQueryInterfaceCache, for AdditionalTypeData.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }

        /// <summary>
        /// Alias for _inner used by every property below. The tile class reaches all of its
        /// members, including Tag and ExpirationTime, through this one default interface.
        /// </summary>
        IObjectReference _objRef_Windows_UI_Notifications_IScheduledTileNotification => _inner;

        /// <summary>
        /// Read-only; the content can only be supplied through the constructor.
        /// </summary>
        public Windows.Data.Xml.Dom.XmlDocument Content
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.get_Content(_objRef_Windows_UI_Notifications_IScheduledTileNotification);
        }
        /// <summary>
        /// Read-only for the same reason: the delivery time is fixed when the factory creates the
        /// object.
        /// </summary>
        public global::System.DateTimeOffset DeliveryTime
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.get_DeliveryTime(_objRef_Windows_UI_Notifications_IScheduledTileNotification);
        }
        /// <summary>
        /// Nullable in both directions; the getter can return null and the setter forwards null
        /// unchanged to the native call.
        /// </summary>
        public global::System.DateTimeOffset? ExpirationTime
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.get_ExpirationTime(_objRef_Windows_UI_Notifications_IScheduledTileNotification);
            set => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.set_ExpirationTime(_objRef_Windows_UI_Notifications_IScheduledTileNotification, value);
        }
        /// <summary>
        /// Read-write string forwarded unchanged in both directions; no validation is done on the
        /// managed side.
        /// </summary>
        public string Id
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.get_Id(_objRef_Windows_UI_Notifications_IScheduledTileNotification);
            set => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.set_Id(_objRef_Windows_UI_Notifications_IScheduledTileNotification, value);
        }
        /// <summary>
        /// Tag on tiles comes from the default interface, unlike the toast class where it needs a
        /// second interface.
        /// </summary>
        public string Tag
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.get_Tag(_objRef_Windows_UI_Notifications_IScheduledTileNotification);
            set => global::ABI.Windows.UI.Notifications.IScheduledTileNotificationMethods.set_Tag(_objRef_Windows_UI_Notifications_IScheduledTileNotification, value);
        }

        /// <summary>
        /// Always returns false, so IInspectable is the only interface that GetInterface declines
        /// by rule.
        /// </summary>
        private bool IsOverridableInterface(in Guid iid) =>
            false;

        /// <summary>
        /// Answers interface queries that native code makes against this managed wrapper.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            // An out parameter must be assigned on every path; callers get zero when the
            // IInspectable branch returns NotHandled.
            ppv = default;

            // IInspectable is declined here so the runtime's own handling answers for it instead
            // of the native object.
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }

            // Every other IID goes to the native object. TryAs reports failure through its HRESULT
            // instead of throwing.
            var result = ((IWinRTObject)this).NativeObject.TryAs(iid, out ppv);
            // Non-negative HRESULTs count as success, for example 0 gives Handled with ppv filled;
            // a negative failure code gives NotHandled.
            return result >= 0 ? CustomQueryInterfaceResult.Handled : CustomQueryInterfaceResult.NotHandled;
        }

    }
}
namespace Windows.UI.Notifications
{

    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.ScheduledToastNotification))]
    [global::ABI.Windows.UI.Notifications.ScheduledToastNotificationRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.IScheduledToastNotification))]
    [SupportedOSPlatform("Windows10.0.10240.0")]
    [Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed unsafe partial class ScheduledToastNotification : global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<ScheduledToastNotification>
    {
        /// <summary>
        /// Same lazy cache arrangement as the tile class. The toast also adds three lazily queried
        /// interface references further down.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        unsafe bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Set once by a constructor. It holds only the default toast interface, and the later
        /// interfaces are derived from it on demand.
        /// </summary>
        private readonly global::WinRT.IObjectReference _inner = null;
        private static volatile global::WinRT.IObjectReference ___objRef_Windows_UI_Notifications_IScheduledToastNotificationFactory;
        /// <summary>
        /// Cached separately from the tile factory, with the same context check and the same
        /// last-writer-wins refresh.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_Windows_UI_Notifications_IScheduledToastNotificationFactory => ___objRef_Windows_UI_Notifications_IScheduledToastNotificationFactory is { } factoryRef && factoryRef.IsInCurrentContext ? factoryRef : (___objRef_Windows_UI_Notifications_IScheduledToastNotificationFactory = ActivationFactory.Get("Windows.UI.Notifications.ScheduledToastNotification", global::ABI.Windows.UI.Notifications.IScheduledToastNotificationFactoryMethods.IID));
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Pointer source for the equality operators and GetHashCode, read from the reference in
        /// _inner.
        /// </summary>
        private nint ThisPtr => _inner is not null ? _inner.ThisPtr : ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr;

        /// <summary>
        /// One-shot toast: it passes only content and delivery time. The recurring overload below
        /// adds snooze settings.
        /// </summary>
        public ScheduledToastNotification(global::Windows.Data.Xml.Dom.XmlDocument content, global::System.DateTimeOffset deliveryTime)
        {
            // The raw pointer from the factory is owned here until the finally block releases it.
            nint thisPtr = _IScheduledToastNotificationFactoryMethods.CreateScheduledToastNotification(_objRef_Windows_UI_Notifications_IScheduledToastNotificationFactory, content, deliveryTime);
            try
            {
                // The wrapped reference stored in _inner is the one kept after the raw pointer is
                // released.
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(thisPtr, global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.IID, false);
            }
            finally
            {
                // Releases the factory's pointer even when wrapping throws.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(thisPtr);
            }
            // Comes after _inner is assigned because ThisPtr depends on it.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Recurring toast: it passes the snooze interval and maximum snooze count through without
        /// any managed-side range check, then follows the same wrap, release and register steps.
        /// </summary>
        public ScheduledToastNotification(global::Windows.Data.Xml.Dom.XmlDocument content, global::System.DateTimeOffset deliveryTime, global::System.TimeSpan snoozeInterval, uint maximumSnoozeCount)
        {
            // Uses the factory's recurring creation call instead of the plain one; the content and
            // delivery time are passed exactly as in the other constructor.
            nint thisPtr = _IScheduledToastNotificationFactoryMethods.CreateScheduledToastNotificationRecurring(_objRef_Windows_UI_Notifications_IScheduledToastNotificationFactory, content, deliveryTime, snoozeInterval, maximumSnoozeCount);
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(thisPtr, global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.IID, false);
            }
            finally
            {
                // Same release guarantee as the one-shot constructor.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(thisPtr);
            }
            // Registration and initialisation run in the same order as the other constructor,
            // after _inner is set.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        // Used by ABI implementation
        public static ScheduledToastNotification FromAbi(global::System.IntPtr thisPtr)
            => thisPtr == default ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.ScheduledToastNotification>.FromAbi(thisPtr);

        // ABI object constructor
        internal ScheduledToastNotification(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.IID);

        /// <summary>
        /// Pointer comparison with null treated as zero, as in the tile class. Two toast wrappers
        /// are equal when they wrap the same native interface pointer.
        /// </summary>
        public static bool operator ==(global::Windows.UI.Notifications.ScheduledToastNotification x, global::Windows.UI.Notifications.ScheduledToastNotification y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        public static bool operator !=(global::Windows.UI.Notifications.ScheduledToastNotification x, global::Windows.UI.Notifications.ScheduledToastNotification y) => !(x == y);
        public bool Equals(global::Windows.UI.Notifications.ScheduledToastNotification other) => this == other;
        public override bool Equals(object obj) => obj is global::Windows.UI.Notifications.ScheduledToastNotification that && this == that;
        public override int GetHashCode() => ThisPtr.GetHashCode();
        /// <summary>
        /// Concurrent first readers all receive the dictionary that wins the compare-and-swap.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }

        /// <summary>
        /// Alias for _inner used by members of the default toast interface.
        /// </summary>
        IObjectReference _objRef_Windows_UI_Notifications_IScheduledToastNotification => _inner;

        /// <summary>
        /// Each of these starts null and is filled at most once by its Make method; volatile so a
        /// stored reference is visible to all threads.
        /// </summary>
        private volatile IObjectReference ___objRef_Windows_UI_Notifications_IScheduledToastNotification2;
        private volatile IObjectReference ___objRef_Windows_UI_Notifications_IScheduledToastNotification3;
        private volatile IObjectReference ___objRef_Windows_UI_Notifications_IScheduledToastNotification4;

        /// <summary>
        /// Queries the native object for the second toast interface only when Group, SuppressPopup
        /// or Tag is first used.
        /// </summary>
        private IObjectReference Make___objRef_Windows_UI_Notifications_IScheduledToastNotification2()
        {
            // Stores the result only if no other thread already did. If the query throws, nothing
            // is stored and the next access tries again.
            global::System.Threading.Interlocked.CompareExchange<IObjectReference>(ref ___objRef_Windows_UI_Notifications_IScheduledToastNotification2,
                ((IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.IID), null);
            return ___objRef_Windows_UI_Notifications_IScheduledToastNotification2;
        }
        /// <summary>
        /// Returns the cached reference, or queries once and caches it.
        /// </summary>
        private IObjectReference _objRef_Windows_UI_Notifications_IScheduledToastNotification2 => ___objRef_Windows_UI_Notifications_IScheduledToastNotification2 ?? Make___objRef_Windows_UI_Notifications_IScheduledToastNotification2();
        /// <summary>
        /// Same lazy query for the third interface, which serves NotificationMirroring and
        /// RemoteId.
        /// </summary>
        private IObjectReference Make___objRef_Windows_UI_Notifications_IScheduledToastNotification3()
        {
            global::System.Threading.Interlocked.CompareExchange<IObjectReference>(ref ___objRef_Windows_UI_Notifications_IScheduledToastNotification3,
                ((IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.UI.Notifications.IScheduledToastNotification3Methods.IID), null);
            return ___objRef_Windows_UI_Notifications_IScheduledToastNotification3;
        }
        private IObjectReference _objRef_Windows_UI_Notifications_IScheduledToastNotification3 => ___objRef_Windows_UI_Notifications_IScheduledToastNotification3 ?? Make___objRef_Windows_UI_Notifications_IScheduledToastNotification3();
        /// <summary>
        /// Same lazy query for the fourth interface, which serves only ExpirationTime.
        /// </summary>
        private IObjectReference Make___objRef_Windows_UI_Notifications_IScheduledToastNotification4()
        {
            global::System.Threading.Interlocked.CompareExchange<IObjectReference>(ref ___objRef_Windows_UI_Notifications_IScheduledToastNotification4,
                ((IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.UI.Notifications.IScheduledToastNotification4Methods.IID), null);
            return ___objRef_Windows_UI_Notifications_IScheduledToastNotification4;
        }
        /// <summary>
        /// Returns the cached fourth-interface reference, or queries and caches it.
        /// </summary>
        private IObjectReference _objRef_Windows_UI_Notifications_IScheduledToastNotification4 => ___objRef_Windows_UI_Notifications_IScheduledToastNotification4 ?? Make___objRef_Windows_UI_Notifications_IScheduledToastNotification4();

        public Windows.Data.Xml.Dom.XmlDocument Content
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.get_Content(_objRef_Windows_UI_Notifications_IScheduledToastNotification);
        }
        public global::System.DateTimeOffset DeliveryTime
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.get_DeliveryTime(_objRef_Windows_UI_Notifications_IScheduledToastNotification);
        }
        /// <summary>
        /// Marked for a later OS build than the class itself. Unlike on tiles, expiration here goes
        /// through the fourth interface, so its first use triggers that interface's query.
        /// </summary>
        [SupportedOSPlatform("Windows10.0.17134.0")]
        public global::System.DateTimeOffset? ExpirationTime
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotification4Methods.get_ExpirationTime(_objRef_Windows_UI_Notifications_IScheduledToastNotification4);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotification4Methods.set_ExpirationTime(_objRef_Windows_UI_Notifications_IScheduledToastNotification4, value);
        }
        /// <summary>
        /// Read-write through the second interface; its first access triggers that interface's lazy
        /// query.
        /// </summary>
        public string Group
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.get_Group(_objRef_Windows_UI_Notifications_IScheduledToastNotification2);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.set_Group(_objRef_Windows_UI_Notifications_IScheduledToastNotification2, value);
        }
        /// <summary>
        /// Id comes from the default interface, so it works without the extra queries.
        /// </summary>
        public string Id
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.get_Id(_objRef_Windows_UI_Notifications_IScheduledToastNotification);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.set_Id(_objRef_Windows_UI_Notifications_IScheduledToastNotification, value);
        }
        /// <summary>
        /// Read-only; among the constructors shown, only the recurring one supplies a count.
        /// </summary>
        public uint MaximumSnoozeCount
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.get_MaximumSnoozeCount(_objRef_Windows_UI_Notifications_IScheduledToastNotification);
        }
        /// <summary>
        /// Read-write through the third interface, marked with its own minimum OS build.
        /// </summary>
        [SupportedOSPlatform("Windows10.0.14393.0")]
        public Windows.UI.Notifications.NotificationMirroring NotificationMirroring
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotification3Methods.get_NotificationMirroring(_objRef_Windows_UI_Notifications_IScheduledToastNotification3);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotification3Methods.set_NotificationMirroring(_objRef_Windows_UI_Notifications_IScheduledToastNotification3, value);
        }
        /// <summary>
        /// Also on the third interface, so once it or NotificationMirroring has been used, both
        /// share one cached reference.
        /// </summary>
        [SupportedOSPlatform("Windows10.0.14393.0")]
        public string RemoteId
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotification3Methods.get_RemoteId(_objRef_Windows_UI_Notifications_IScheduledToastNotification3);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotification3Methods.set_RemoteId(_objRef_Windows_UI_Notifications_IScheduledToastNotification3, value);
        }
        /// <summary>
        /// Nullable return read from the default interface; the recurring constructor is the only
        /// one shown that supplies an interval.
        /// </summary>
        public global::System.TimeSpan? SnoozeInterval
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationMethods.get_SnoozeInterval(_objRef_Windows_UI_Notifications_IScheduledToastNotification);
        }
        /// <summary>
        /// Read-write through the second interface, the same cached reference as Group and Tag.
        /// </summary>
        public bool SuppressPopup
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.get_SuppressPopup(_objRef_Windows_UI_Notifications_IScheduledToastNotification2);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.set_SuppressPopup(_objRef_Windows_UI_Notifications_IScheduledToastNotification2, value);
        }
        /// <summary>
        /// Tag sits on the second interface here, while the tile class reads it from its default
        /// interface.
        /// </summary>
        public string Tag
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.get_Tag(_objRef_Windows_UI_Notifications_IScheduledToastNotification2);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotification2Methods.set_Tag(_objRef_Windows_UI_Notifications_IScheduledToastNotification2, value);
        }

        /// <summary>
        /// Always false, leaving IInspectable as the only interface declined by rule.
        /// </summary>
        private bool IsOverridableInterface(in Guid iid) =>
            false;

        /// <summary>
        /// Same query handling as the tile class: IInspectable is declined and every other IID goes
        /// to the native object.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            ppv = default;

            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }

            // TryAs returns an HRESULT rather than throwing, so an unsupported IID yields
            // NotHandled instead of an exception.
            var result = ((IWinRTObject)this).NativeObject.TryAs(iid, out ppv);
            return result >= 0 ? CustomQueryInterfaceResult.Handled : CustomQueryInterfaceResult.NotHandled;
        }

    }
}
namespace Windows.UI.Notifications
{

    /// <summary>
    /// Has no public constructor: instances come only from FromAbi or the internal constructor
    /// around an existing native reference. Unlike the two notification classes, it is not partial
    /// and has no activation factory.
    /// </summary>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs))]
    [global::ABI.Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgsRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.IScheduledToastNotificationShowingEventArgs))]
    [SupportedOSPlatform("Windows10.0.17763.0")]
    [Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 458752u)]
    internal sealed unsafe class ScheduledToastNotificationShowingEventArgs : global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<ScheduledToastNotificationShowingEventArgs>
    {
        /// <summary>
        /// Same lazy cache creation as the notification classes.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        unsafe bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// The only native reference this object holds, taken from an existing reference by the
        /// internal constructor.
        /// </summary>
        private readonly global::WinRT.IObjectReference _inner = null;

        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Supplies the pointer used by the equality operators and GetHashCode.
        /// </summary>
        private nint ThisPtr => _inner is not null ? _inner.ThisPtr : ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr;

        // Used by ABI implementation
        public static ScheduledToastNotificationShowingEventArgs FromAbi(global::System.IntPtr thisPtr)
            => thisPtr == default ? null : global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs>.FromAbi(thisPtr);

        // ABI object constructor
        internal ScheduledToastNotificationShowingEventArgs(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.IScheduledToastNotificationShowingEventArgsMethods.IID);

        /// <summary>
        /// Two event-args wrappers are equal exactly when they wrap the same native pointer; a null
        /// wrapper counts as pointer zero.
        /// </summary>
        public static bool operator ==(global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs x, global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        public static bool operator !=(global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs x, global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs y) => !(x == y);
        public bool Equals(global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs other) => this == other;
        public override bool Equals(object obj) => obj is global::Windows.UI.Notifications.ScheduledToastNotificationShowingEventArgs that && this == that;
        public override int GetHashCode() => ThisPtr.GetHashCode();
        /// <summary>
        /// Racing first readers share whichever dictionary the compare-and-swap installed.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }

        /// <summary>
        /// Alias for _inner used by GetDeferral, Cancel and ScheduledToastNotification.
        /// </summary>
        IObjectReference _objRef_Windows_UI_Notifications_IScheduledToastNotificationShowingEventArgs => _inner;

        /// <summary>
        /// Returns a deferral from the native event args. In the Windows Runtime deferral pattern,
        /// a handler takes one to finish asynchronous work before the event source continues, then
        /// completes it.
        /// </summary>
        public Windows.Foundation.Deferral GetDeferral()
        {
            return global::ABI.Windows.UI.Notifications.IScheduledToastNotificationShowingEventArgsMethods.GetDeferral(_objRef_Windows_UI_Notifications_IScheduledToastNotificationShowingEventArgs);
        }

        /// <summary>
        /// Writes through to the native event args rather than a managed copy, so a value set by a
        /// handler is visible to native code holding the same object.
        /// </summary>
        public bool Cancel
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationShowingEventArgsMethods.get_Cancel(_objRef_Windows_UI_Notifications_IScheduledToastNotificationShowingEventArgs);
            set => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationShowingEventArgsMethods.set_Cancel(_objRef_Windows_UI_Notifications_IScheduledToastNotificationShowingEventArgs, value);
        }
        /// <summary>
        /// Returns the toast about to be shown, typed as the managed ScheduledToastNotification
        /// wrapper, read from the native event args on every access.
        /// </summary>
        public Windows.UI.Notifications.ScheduledToastNotification ScheduledToastNotification
        {
            get => global::ABI.Windows.UI.Notifications.IScheduledToastNotificationShowingEventArgsMethods.get_ScheduledToastNotification(_objRef_Windows_UI_Notifications_IScheduledToastNotificationShowingEventArgs);
        }

        /// <summary>
        /// Always false; only IInspectable is declined by rule.
        /// </summary>
        private bool IsOverridableInterface(in Guid iid) =>
            false;

        /// <summary>
        /// Declines IInspectable and forwards every other IID to the native event args.
        /// </summary>
        CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            ppv = default;

            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }

            var result = ((IWinRTObject)this).NativeObject.TryAs(iid, out ppv);
            // Success means a non-negative HRESULT; a failed query yields NotHandled.
            return result >= 0 ? CustomQueryInterfaceResult.Handled : CustomQueryInterfaceResult.NotHandled;
        }

    }
}
