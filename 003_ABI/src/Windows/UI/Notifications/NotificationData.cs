/*
 * Wraps a native notification data object that holds string key/value pairs and a sequence number.
 * Two static, context-checked caches hold factories: the default activation factory for the
 * parameterless constructor, and a factory fetched under the data-factory IID for the constructors
 * taking initial values with or without a sequence number. Those constructors receive a raw native
 * pointer, turn it into a reference for the data interface, release the raw pointer in a finally
 * block, and only then register the wrapper. Values and SequenceNumber forward to the native
 * object, while equality and interface queries follow its pointer.
 */
#pragma warning disable 0108
#nullable enable

namespace Windows.UI.Notifications
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.15063.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 262144u)]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.UI.Notifications.NotificationData))]
    [global::ABI.Windows.UI.Notifications.NotificationDataRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.UI.Notifications.INotificationData))]
    internal sealed partial class NotificationData :
        global::System.Runtime.InteropServices.ICustomQueryInterface,
        global::WinRT.IWinRTObject,
        global::System.Runtime.InteropServices.IDynamicInterfaceCastable,
        global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider,
        global::System.IEquatable<NotificationData>
    {
        /// <summary>
        /// Default activation factory, used only by the parameterless constructor.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_UI_Notifications_NotificationData;
        /// <summary>
        /// Factory typed to the data-factory interface, used by the two constructors that take
        /// initialValues. It is cached apart from the default factory because each is requested
        /// under a different IID.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_UI_Notifications_INotificationDataFactory;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Identity pointer: it is taken from _inner when set, and otherwise read through
        /// NativeObject.
        /// </summary>
        private nint ThisPtr => _inner is null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_INotificationData => _inner;
        private static global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_NotificationData
        {
            get
            {
                // One volatile read into a local keeps the checks and the return consistent if
                // another thread replaces the field meanwhile.
                var __objRef_global__Windows_UI_Notifications_NotificationData = ___objRef_global__Windows_UI_Notifications_NotificationData;
                // A cached factory is reused only if it is still in the current COM context;
                // otherwise it is fetched again and overwritten.
                if (__objRef_global__Windows_UI_Notifications_NotificationData is not null &&
                    __objRef_global__Windows_UI_Notifications_NotificationData.IsInCurrentContext)
                {
                    return __objRef_global__Windows_UI_Notifications_NotificationData;
                }

                // Racing threads may each store a factory; whichever writes last stays cached.
                ___objRef_global__Windows_UI_Notifications_NotificationData = global::WinRT.ActivationFactory.Get("Windows.UI.Notifications.NotificationData");
                return ___objRef_global__Windows_UI_Notifications_NotificationData;
            }
        }

        private readonly global::WinRT.IObjectReference _inner = null;
        public NotificationData()
        {
            // Activates an empty instance and queries it for the data interface; the assignment
            // must come before registration, which reads ThisPtr.
            _inner = global::ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_UI_Notifications_NotificationData, global::ABI.Windows.UI.Notifications.INotificationDataMethods.IID);
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner, hasUnwrappableNativeObject: default);
        }
        private static global::WinRT.IObjectReference _objRef_global__Windows_UI_Notifications_INotificationDataFactory
        {
            get
            {
                // Same caching rule as the default factory: one volatile read, reused only within
                // the current context.
                var __objRef_global__Windows_UI_Notifications_INotificationDataFactory = ___objRef_global__Windows_UI_Notifications_INotificationDataFactory;
                if (__objRef_global__Windows_UI_Notifications_INotificationDataFactory is not null &&
                    __objRef_global__Windows_UI_Notifications_INotificationDataFactory.IsInCurrentContext)
                {
                    return __objRef_global__Windows_UI_Notifications_INotificationDataFactory;
                }

                // Requests the factory under the data-factory IID instead of the default
                // activation interface, because CreateNotificationData is called through that
                // interface.
                ___objRef_global__Windows_UI_Notifications_INotificationDataFactory = global::WinRT.ActivationFactory.Get("Windows.UI.Notifications.NotificationData", global::ABI.Windows.UI.Notifications.INotificationDataFactoryMethods.IID);
                return ___objRef_global__Windows_UI_Notifications_INotificationDataFactory;
            }
        }
        public NotificationData(global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, string>> initialValues, uint sequenceNumber)
        {
            // _INotificationDataFactoryMethods builds the native object from initialValues and
            // sequenceNumber and returns a raw pointer, which this constructor releases below.
            nint abiObject = _INotificationDataFactoryMethods.CreateNotificationData(_objRef_global__Windows_UI_Notifications_INotificationDataFactory, initialValues, sequenceNumber);
            try
            {
                // Takes a separate reference typed to the data interface, so the object stays
                // reachable after the raw pointer is released.
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(abiObject, global::ABI.Windows.UI.Notifications.INotificationDataMethods.IID, false);
            }
            finally
            {
                // Runs even if creating the reference throws, so the raw pointer from the factory
                // is released in both cases.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(abiObject);
            }
            // Registration runs only after _inner is set and the raw pointer released, because
            // ThisPtr depends on _inner.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner, hasUnwrappableNativeObject: default);
        }
        public NotificationData(global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, string>> initialValues)
        {
            // Follows the same create, wrap, release and register steps as the constructor above,
            // using the overload that takes only initialValues.
            nint abiObject = _INotificationDataFactoryMethods.CreateNotificationData(_objRef_global__Windows_UI_Notifications_INotificationDataFactory, initialValues);
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(abiObject, global::ABI.Windows.UI.Notifications.INotificationDataMethods.IID, false);
            }
            finally
            {
                global::WinRT.MarshalInspectable<object>.DisposeAbi(abiObject);
            }
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner, hasUnwrappableNativeObject: default);
        }
        public static global::Windows.UI.Notifications.NotificationData FromAbi(nint thisPtr)
        {
            // A zero pointer gives null; any other pointer is passed to the marshaler for the data
            // type.
            if (thisPtr == default) return null;
            return global::WinRT.MarshalInspectable<global::Windows.UI.Notifications.NotificationData>.FromAbi(thisPtr);
        }
        /// <summary>
        /// Adopts an existing reference by querying it for the data interface; no factory is
        /// touched and nothing is registered.
        /// </summary>
        internal NotificationData(global::WinRT.IObjectReference objRef) => _inner = objRef.As(global::ABI.Windows.UI.Notifications.INotificationDataMethods.IID);
        /// <summary>
        /// Equality by native pointer, with null as zero. For example, two wrappers built from the
        /// same native object compare equal even though they are different managed instances.
        /// </summary>
        public static bool operator ==(NotificationData x, NotificationData y) => (x?.ThisPtr ?? default) == (y?.ThisPtr ?? default);
        public static bool operator !=(NotificationData x, NotificationData y) => !(x == y);
        public bool Equals(NotificationData other) => this == other;
        public override bool Equals(object obj) => obj is NotificationData that && this == that;
        /// <summary>
        /// Uses the same pointer as ==, so equal wrappers share a hash code.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            // Compare-and-swap against null, so at most one dictionary is ever stored and all
            // threads return that one.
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
        public uint SequenceNumber
        {
            // Not cached in the wrapper, so every wrapper of the same native object sees the same
            // value.
            get => global::ABI.Windows.UI.Notifications.INotificationDataMethods.get_SequenceNumber(_objRef_global__Windows_UI_Notifications_INotificationData);
            set => global::ABI.Windows.UI.Notifications.INotificationDataMethods.set_SequenceNumber(_objRef_global__Windows_UI_Notifications_INotificationData, value);
        }
        /// <summary>
        /// The dictionary comes from the native object on each read; the property has no setter, so
        /// entries change only through the returned dictionary.
        /// </summary>
        public global::System.Collections.Generic.IDictionary<string, string> Values => global::ABI.Windows.UI.Notifications.INotificationDataMethods.get_Values(_objRef_global__Windows_UI_Notifications_INotificationData);
        private bool IsOverridableInterface(global::System.Guid iid) =>
            false;

        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = default;
            // IInspectable is declined so that the runtime handles it, and IsOverridableInterface
            // never claims an IID here.
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // Success here is any non-negative HRESULT from the native object; ppv then carries
            // the interface pointer.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
