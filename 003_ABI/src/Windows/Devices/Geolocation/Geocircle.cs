/*
 * Wraps a native Windows Runtime circle shape, defined by a center position and a radius, for
 * managed callers. The three public constructors differ only in which factory create method they
 * call. Each wraps the returned pointer as the `IGeocircle` reference in `_inner`, frees the raw
 * pointer and registers the wrapper. `Center` and `Radius` read through `_inner`, while the
 * shape-wide properties read through an `IGeoshape` reference obtained on first use. Equality and
 * hashing use the native pointer, so wrappers over one native circle compare equal.
 */
#nullable enable
using global::System;
using global::System.Collections.Generic;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::System.Runtime.InteropServices.Marshalling;
using global::Windows.Foundation.Metadata;
using global::WinRT;
using ABI.Windows.Devices.Geolocation;
namespace Windows.Devices.Geolocation
{
    /// <inheritdoc cref="global::Windows.Devices.Geolocation.IGeocircle"/>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(ABI.Windows.Devices.Geolocation.Geocircle))]
    [global::ABI.Windows.Devices.Geolocation.GeocircleRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Devices.Geolocation.IGeocircle))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed class Geocircle : global::Windows.Devices.Geolocation.IGeoshape, global::System.Runtime.InteropServices.ICustomQueryInterface, IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<Geocircle>
    {
        /// <summary>
        /// Starts null and is set once by the `Make` method the first time a shape-wide property is
        /// read.
        /// </summary>
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Devices_Geolocation_IGeoshape;
        /// <summary>
        /// Shared across all circles. The getter refreshes it when it is null or belongs to a
        /// different context.
        /// </summary>
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Devices_Geolocation_IGeocircleFactory = null;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Identity pointer used by `==`, `GetHashCode` and registration. It depends on `_inner`
        /// having been assigned.
        /// </summary>
        private nint ThisPtr => _inner == null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeocircle => _inner;
        /// <summary>
        /// `CompareExchange` publishes only the first `IGeoshape` reference obtained. Threads that
        /// lose the race return the stored reference instead of their own.
        /// </summary>
        private WinRT.IObjectReference Make___objRef_global__Windows_Devices_Geolocation_IGeoshape()
        {
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Devices_Geolocation_IGeoshape, ((IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.IID), null);
            return ___objRef_global__Windows_Devices_Geolocation_IGeoshape;
        }
        private WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeoshape => ___objRef_global__Windows_Devices_Geolocation_IGeoshape ?? Make___objRef_global__Windows_Devices_Geolocation_IGeoshape();
        /// <summary>
        /// Returns the cached factory while it is valid in the calling context. Otherwise it
        /// requests a new one and stores it, with the last writer winning under concurrency.
        /// </summary>
        private static WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeocircleFactory
        {
            get
            {
                var objRef = ___objRef_global__Windows_Devices_Geolocation_IGeocircleFactory;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Devices_Geolocation_IGeocircleFactory = ActivationFactory.Get("Windows.Devices.Geolocation.Geocircle", global::ABI.Windows.Devices.Geolocation.IGeocircleFactoryMethods.IID);
            }
        }
        /// <summary>
        /// The `IGeocircle` reference. All constructors assign it, and `Center` and `Radius` use
        /// it.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;
        /// <summary>
        /// The factory `Create` call returns a raw pointer, which is wrapped into `_inner`. The
        /// `finally` block frees that pointer even if wrapping fails. `RegisterObjectForInterface`
        /// runs only after `_inner` exists, because it needs `ThisPtr`.
        /// </summary>
        public Geocircle(global::Windows.Devices.Geolocation.BasicGeoposition position, double radius)
        {
            nint ptr = global::ABI.Windows.Devices.Geolocation.Geocircle._IGeocircleFactoryMethods.Create(_objRef_global__Windows_Devices_Geolocation_IGeocircleFactory, position, radius);
            try
            {
                _inner = ComWrappersSupport.GetObjectReferenceForInterface(ptr, global::ABI.Windows.Devices.Geolocation.IGeocircleMethods.IID, false);
            }
            finally
            {
                MarshalInspectable<object>.DisposeAbi(ptr);
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Identical sequence to the two-argument constructor, calling the factory method that also
        /// takes an altitude reference system.
        /// </summary>
        public Geocircle(global::Windows.Devices.Geolocation.BasicGeoposition position, double radius, global::Windows.Devices.Geolocation.AltitudeReferenceSystem altitudeReferenceSystem)
        {
            nint ptr = global::ABI.Windows.Devices.Geolocation.Geocircle._IGeocircleFactoryMethods.CreateWithAltitudeReferenceSystem(_objRef_global__Windows_Devices_Geolocation_IGeocircleFactory, position, radius, altitudeReferenceSystem);
            try
            {
                _inner = ComWrappersSupport.GetObjectReferenceForInterface(ptr, global::ABI.Windows.Devices.Geolocation.IGeocircleMethods.IID, false);
            }
            finally
            {
                MarshalInspectable<object>.DisposeAbi(ptr);
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Identical sequence again, calling the factory method that also takes a spatial reference
        /// id.
        /// </summary>
        public Geocircle(global::Windows.Devices.Geolocation.BasicGeoposition position, double radius, global::Windows.Devices.Geolocation.AltitudeReferenceSystem altitudeReferenceSystem, uint spatialReferenceId)
        {
            nint ptr = global::ABI.Windows.Devices.Geolocation.Geocircle._IGeocircleFactoryMethods.CreateWithAltitudeReferenceSystemAndSpatialReferenceId(_objRef_global__Windows_Devices_Geolocation_IGeocircleFactory, position, radius, altitudeReferenceSystem, spatialReferenceId);
            try
            {
                _inner = ComWrappersSupport.GetObjectReferenceForInterface(ptr, global::ABI.Windows.Devices.Geolocation.IGeocircleMethods.IID, false);
            }
            finally
            {
                MarshalInspectable<object>.DisposeAbi(ptr);
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Returns null for a zero pointer. Otherwise it delegates to `MarshalInspectable` to
        /// produce a wrapper.
        /// </summary>
        public static Geocircle FromAbi(nint thisPtr)
        {
            if (thisPtr == global::System.IntPtr.Zero)
            {
                return null;
            }
            return MarshalInspectable<Geocircle>.FromAbi(thisPtr);
        }
        /// <summary>
        /// Wraps an existing reference by querying it for `IGeocircle`. It skips the registration
        /// and `Init` calls the public constructors perform.
        /// </summary>
        internal Geocircle(WinRT.IObjectReference objRef)
        {
            _inner = objRef.As(global::ABI.Windows.Devices.Geolocation.IGeocircleMethods.IID);
        }
        /// <summary>
        /// Null counts as a zero pointer, so two nulls are equal, and two wrappers are equal
        /// exactly when they hold the same native pointer.
        /// </summary>
        public static bool operator ==(Geocircle x, Geocircle y) => (x is null ? global::System.IntPtr.Zero : x.ThisPtr) == (y is null ? global::System.IntPtr.Zero : y.ThisPtr);
        public static bool operator !=(Geocircle x, Geocircle y) => !(x == y);
        public bool Equals(Geocircle other) => this == other;
        public override bool Equals(object obj) => obj is Geocircle that && this == that;
        /// <summary>
        /// Uses the same pointer as `==`, keeping hashing consistent with equality.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool IWinRTObject.HasUnwrappableNativeObject => true;
        WinRT.IObjectReference IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Allocates the cache on first access. Only one dictionary is ever stored, even under
        /// concurrent first calls.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference>(), null);
            return _queryInterfaceCache;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object>(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        /// <summary>
        /// Read through the lazily obtained `IGeoshape` reference, as are `GeoshapeType` and
        /// `SpatialReferenceId`. `Center` and `Radius` use `_inner`.
        /// </summary>
        public global::Windows.Devices.Geolocation.AltitudeReferenceSystem AltitudeReferenceSystem => global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.get_AltitudeReferenceSystem(_objRef_global__Windows_Devices_Geolocation_IGeoshape);
        public global::Windows.Devices.Geolocation.BasicGeoposition Center => global::ABI.Windows.Devices.Geolocation.IGeocircleMethods.get_Center(_objRef_global__Windows_Devices_Geolocation_IGeocircle);
        public global::Windows.Devices.Geolocation.GeoshapeType GeoshapeType => global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.get_GeoshapeType(_objRef_global__Windows_Devices_Geolocation_IGeoshape);
        public double Radius => global::ABI.Windows.Devices.Geolocation.IGeocircleMethods.get_Radius(_objRef_global__Windows_Devices_Geolocation_IGeocircle);
        public uint SpatialReferenceId => global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.get_SpatialReferenceId(_objRef_global__Windows_Devices_Geolocation_IGeoshape);
        private bool IsOverridableInterface(global::System.Guid iid) => false;
        /// <summary>
        /// `IInspectable` is always left as `NotHandled`. Other IIDs are tried on the native object
        /// and reported as `Handled` when the query returns a non-negative result.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = global::System.IntPtr.Zero;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            if (((IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
