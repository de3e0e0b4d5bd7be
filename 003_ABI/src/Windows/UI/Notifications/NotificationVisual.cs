/*
 * Wraps a native notification visual that, like NotificationBinding, has no public constructor and
 * is reached only through FromAbi or the internal constructor. It exposes the list of bindings, a
 * lookup of one binding by template name, and a language string, each forwarded to the visual
 * interface held in _inner. Bindings come back as NotificationBinding wrappers, so a caller goes
 * from a Notification's Visual to its bindings and from there to their text elements and hints.
 * Identity and interface queries work on the native pointer.
 */
#pragma warning disable 0108
#nullable enable

namespace Windows.UI.Notifications
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 196608u)]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.NotificationVisual))]
    [global::ABI.Windows.UI.Notifications.NotificationVisualRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.INotificationVisual))]
    internal sealed class NotificationVisual :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        global::System.Runtime.InteropServices.IDynamicInterfaceCastable,
        global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<NotificationVisual>
    {
        /// <summary>
        /// Created lazily by MakeQueryInterfaceCache; null until the interop runtime first asks for
        /// it.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Pointer used for equality and hashing. It comes from _inner when set, and otherwise from
        /// NativeObject.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_INotificationVisual => _inner;
        public static global::Windows.UI.Notifications.NotificationVisual FromAbi(nint thisPtr)
        {
            // A zero pointer returns null instead of a wrapper.
            if (thisPtr == default) return null;
            return global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.NotificationVisual>.FromAbi(thisPtr);
        }

        private readonly global::WinRT.IObjectReference _inner = null;
        /// <summary>
        /// Queries the supplied reference for the visual interface; this is the only way an
        /// instance is built here.
        /// </summary>
        internal NotificationVisual(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.INotificationVisualMethods.IID);
        /// <summary>
        /// Compares native pointers, with null treated as zero, so null equals only null and two
        /// wrappers of one native visual are equal.
        /// </summary>
        public static bool operator ==(NotificationVisual x, NotificationVisual y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        public static bool operator !=(NotificationVisual x, NotificationVisual y) => !(x == y);
        public bool Equals(NotificationVisual other) => this == other;
        public override bool Equals(object obj) => obj is NotificationVisual that && this == that;
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Stores a new dictionary only while the field is null, so concurrent first callers
            // end up sharing one instance.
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
        /// The native object performs the lookup by templateName; this wrapper adds no checks and
        /// returns what the ABI layer converts.
        /// </summary>
        public global::Windows.UI.Notifications.NotificationBinding GetBinding(string templateName) => global::ABI.Windows.UI.Notifications.INotificationVisualMethods.GetBinding(_objRef_global__Windows_UI_Notifications_INotificationVisual, templateName);
        /// <summary>
        /// Fetched from the native object on each read. The property has no setter, so changes to
        /// the bindings go through the returned list.
        /// </summary>
        public global::System.Collections.Generic.IList<global::Windows.UI.Notifications.NotificationBinding> Bindings => global::ABI.Windows.UI.Notifications.INotificationVisualMethods.get_Bindings(_objRef_global__Windows_UI_Notifications_INotificationVisual);
        public string Language
        {
            // Reads and writes go to the native visual each time; no value is kept in the wrapper.
            get => global::ABI.Windows.UI.Notifications.INotificationVisualMethods.get_Language(_objRef_global__Windows_UI_Notifications_INotificationVisual);
            set => global::ABI.Windows.UI.Notifications.INotificationVisualMethods.set_Language(_objRef_global__Windows_UI_Notifications_INotificationVisual, value);
        }

        private bool IsOverridableInterface(global::System.Guid iid) =>
            false;

        /// <summary>
        /// Forwards interface queries to the native visual. IInspectable is left to the runtime,
        /// and unsupported IIDs return NotHandled.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = default;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // A non-negative HRESULT from TryAs counts as success; ppv then holds the requested
            // interface pointer.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
