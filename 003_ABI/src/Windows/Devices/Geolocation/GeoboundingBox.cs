/*
 * Wraps a native Windows Runtime bounding-box object so managed code can create one, query it and
 * compare it. Each public constructor fetches the shared activation factory from a static cache
 * and calls one of its create methods to get a raw native pointer. It stores a reference to that
 * pointer in `_inner` and then registers the wrapper under the native pointer. Corner, center and
 * altitude getters read through `_inner`. The shape-wide getters (altitude reference system, shape
 * type, spatial reference id) read through a second reference that is queried lazily on first use.
 * Static `TryCompute` calls go through a separately cached statics factory, and equality and
 * hashing compare native pointers rather than contents.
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
    /// <inheritdoc cref="global::Windows.Devices.Geolocation.IGeoboundingBox"/>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(ABI.Windows.Devices.Geolocation.GeoboundingBox))]
    [global::ABI.Windows.Devices.Geolocation.GeoboundingBoxRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Devices.Geolocation.IGeoboundingBox))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed class GeoboundingBox : global::Windows.Devices.Geolocation.IGeoshape, global::System.Runtime.InteropServices.ICustomQueryInterface, IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<GeoboundingBox>
    {
        /// <summary>
        /// Lazily filled by `Make___objRef_global__Windows_Devices_Geolocation_IGeoshape`. It is
        /// volatile so a reference published by one thread is seen by the others.
        /// </summary>
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Devices_Geolocation_IGeoshape;
        /// <summary>
        /// Static, so every instance shares one cached factory reference. The property getter
        /// replaces it whenever it is null or not valid in the calling context.
        /// </summary>
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory = null;
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics = null;
        /// <summary>
        /// Both dictionaries start null and are created on first access through the `IWinRTObject`
        /// members near the end of the class.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Native identity pointer used by the equality operators, `GetHashCode` and constructor
        /// registration. It reads `_inner`, so it is only meaningful once `_inner` has been set.
        /// </summary>
        private nint ThisPtr => _inner == null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;
        private WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeoboundingBox => _inner;
        /// <summary>
        /// Queries the native object for `IGeoshape`. `CompareExchange` stores the result only if
        /// the field is still null, so when threads race, each one returns the single reference
        /// that won. A losing thread's reference is simply not stored.
        /// </summary>
        private WinRT.IObjectReference Make___objRef_global__Windows_Devices_Geolocation_IGeoshape()
        {
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Devices_Geolocation_IGeoshape, ((IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.IID), null);
            return ___objRef_global__Windows_Devices_Geolocation_IGeoshape;
        }
        /// <summary>
        /// Fast path returns the already published reference, so the query runs only on first use.
        /// </summary>
        private WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeoshape => ___objRef_global__Windows_Devices_Geolocation_IGeoshape ?? Make___objRef_global__Windows_Devices_Geolocation_IGeoshape();
        private static WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory
        {
            // Reuses the cached factory only if it exists and `IsInCurrentContext` is true.
            // Otherwise it fetches a new factory for the runtime class and overwrites the cache.
            // Two threads may both fetch, and the last write wins.
            get
            {
                var objRef = ___objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory = ActivationFactory.Get("Windows.Devices.Geolocation.GeoboundingBox", global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxFactoryMethods.IID);
            }
        }
        /// <summary>
        /// Holds the box's primary interface reference. Every public constructor and the internal
        /// one assign it exactly once, and the box-specific getters read it through the alias
        /// property above.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;
        /// <summary>
        /// The factory's `Create` returns a raw pointer, which is wrapped as an `IGeoboundingBox`
        /// reference in `_inner`. The `finally` block releases the raw pointer even if wrapping
        /// throws, so afterwards the native object is reached only through `_inner`. Registration
        /// must come after `_inner` is assigned because it reads `ThisPtr`, which depends on
        /// `_inner`.
        /// </summary>
        public GeoboundingBox(global::Windows.Devices.Geolocation.BasicGeoposition northwestCorner, global::Windows.Devices.Geolocation.BasicGeoposition southeastCorner)
        {
            nint ptr = global::ABI.Windows.Devices.Geolocation.GeoboundingBox._IGeoboundingBoxFactoryMethods.Create(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory, northwestCorner, southeastCorner);
            try
            {
                _inner = ComWrappersSupport.GetObjectReferenceForInterface(ptr, global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.IID, false);
            }
            finally
            {
                MarshalInspectable<object>.DisposeAbi(ptr);
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Same create, wrap, release, register sequence as the two-corner constructor, but it
        /// calls the factory method that also takes an altitude reference system.
        /// </summary>
        public GeoboundingBox(global::Windows.Devices.Geolocation.BasicGeoposition northwestCorner, global::Windows.Devices.Geolocation.BasicGeoposition southeastCorner, global::Windows.Devices.Geolocation.AltitudeReferenceSystem altitudeReferenceSystem)
        {
            nint ptr = global::ABI.Windows.Devices.Geolocation.GeoboundingBox._IGeoboundingBoxFactoryMethods.CreateWithAltitudeReference(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory, northwestCorner, southeastCorner, altitudeReferenceSystem);
            try
            {
                _inner = ComWrappersSupport.GetObjectReferenceForInterface(ptr, global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.IID, false);
            }
            finally
            {
                MarshalInspectable<object>.DisposeAbi(ptr);
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Same sequence again, passing both the altitude reference system and a spatial reference
        /// id to the factory.
        /// </summary>
        public GeoboundingBox(global::Windows.Devices.Geolocation.BasicGeoposition northwestCorner, global::Windows.Devices.Geolocation.BasicGeoposition southeastCorner, global::Windows.Devices.Geolocation.AltitudeReferenceSystem altitudeReferenceSystem, uint spatialReferenceId)
        {
            nint ptr = global::ABI.Windows.Devices.Geolocation.GeoboundingBox._IGeoboundingBoxFactoryMethods.CreateWithAltitudeReferenceAndSpatialReference(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxFactory, northwestCorner, southeastCorner, altitudeReferenceSystem, spatialReferenceId);
            try
            {
                _inner = ComWrappersSupport.GetObjectReferenceForInterface(ptr, global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.IID, false);
            }
            finally
            {
                MarshalInspectable<object>.DisposeAbi(ptr);
            }
            ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// Provides access to the static members of this type.
        /// </summary>
        public static I As<I>() => ActivationFactory.Get("Windows.Devices.Geolocation.GeoboundingBox").AsInterface<I>();
        /// <summary>
        /// Same caching rule as the instance factory property: the cached statics reference is
        /// reused only while valid in the current context, otherwise it is fetched again and
        /// stored.
        /// </summary>
        private static WinRT.IObjectReference _objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics
        {
            get
            {
                var objRef = ___objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics = ActivationFactory.Get("Windows.Devices.Geolocation.GeoboundingBox", global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxStaticsMethods.IID);
            }
        }
        /// <summary>
        /// Each `TryCompute` overload hands the position sequence, plus any altitude or spatial
        /// reference arguments, to the native statics method and returns what that call produces.
        /// </summary>
        public static global::Windows.Devices.Geolocation.GeoboundingBox TryCompute(global::System.Collections.Generic.IEnumerable<global::Windows.Devices.Geolocation.BasicGeoposition> positions) => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxStaticsMethods.TryCompute(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics, positions);
        public static global::Windows.Devices.Geolocation.GeoboundingBox TryCompute(global::System.Collections.Generic.IEnumerable<global::Windows.Devices.Geolocation.BasicGeoposition> positions, global::Windows.Devices.Geolocation.AltitudeReferenceSystem altitudeRefSystem) => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxStaticsMethods.TryCompute(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics, positions, altitudeRefSystem);
        public static global::Windows.Devices.Geolocation.GeoboundingBox TryCompute(global::System.Collections.Generic.IEnumerable<global::Windows.Devices.Geolocation.BasicGeoposition> positions, global::Windows.Devices.Geolocation.AltitudeReferenceSystem altitudeRefSystem, uint spatialReferenceId) => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxStaticsMethods.TryCompute(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBoxStatics, positions, altitudeRefSystem, spatialReferenceId);
        /// <summary>
        /// A zero pointer maps straight to null without touching the marshaler. Any other pointer
        /// is turned into a wrapper by `MarshalInspectable`.
        /// </summary>
        public static GeoboundingBox FromAbi(nint thisPtr)
        {
            if (thisPtr == global::System.IntPtr.Zero)
            {
                return null;
            }
            return MarshalInspectable<GeoboundingBox>.FromAbi(thisPtr);
        }
        /// <summary>
        /// Wraps an existing reference by querying it for `IGeoboundingBox`. Unlike the public
        /// constructors, it does not call `RegisterObjectForInterface` or `ComWrappersHelper.Init`.
        /// </summary>
        internal GeoboundingBox(WinRT.IObjectReference objRef)
        {
            _inner = objRef.As(global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.IID);
        }
        /// <summary>
        /// Compares native pointers, with null standing in as zero. Two nulls are equal, null never
        /// equals a live wrapper, and two wrappers over the same native object are equal even if
        /// they are different managed instances.
        /// </summary>
        public static bool operator ==(GeoboundingBox x, GeoboundingBox y) => (x is null ? global::System.IntPtr.Zero : x.ThisPtr) == (y is null ? global::System.IntPtr.Zero : y.ThisPtr);
        public static bool operator !=(GeoboundingBox x, GeoboundingBox y) => !(x == y);
        public bool Equals(GeoboundingBox other) => this == other;
        public override bool Equals(object obj) => obj is GeoboundingBox that && this == that;
        /// <summary>
        /// Hashes the same pointer that `==` compares, so equal wrappers always hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// Returns `_inner`, so the `IGeoshape` query in the `Make` method and `GetInterface` both
        /// start from the `IGeoboundingBox` reference.
        /// </summary>
        WinRT.IObjectReference IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Same single-publication pattern as the `IGeoshape` reference: concurrent callers may
        /// each allocate a dictionary, but all of them get the one stored first.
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
        /// Shape-wide properties such as this one go through the lazily queried `IGeoshape`
        /// reference. Box-specific ones like `Center` go directly through `_inner`.
        /// </summary>
        public global::Windows.Devices.Geolocation.AltitudeReferenceSystem AltitudeReferenceSystem => global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.get_AltitudeReferenceSystem(_objRef_global__Windows_Devices_Geolocation_IGeoshape);
        public global::Windows.Devices.Geolocation.BasicGeoposition Center => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.get_Center(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBox);
        public global::Windows.Devices.Geolocation.GeoshapeType GeoshapeType => global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.get_GeoshapeType(_objRef_global__Windows_Devices_Geolocation_IGeoshape);
        public double MaxAltitude => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.get_MaxAltitude(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBox);
        public double MinAltitude => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.get_MinAltitude(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBox);
        public global::Windows.Devices.Geolocation.BasicGeoposition NorthwestCorner => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.get_NorthwestCorner(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBox);
        public global::Windows.Devices.Geolocation.BasicGeoposition SoutheastCorner => global::ABI.Windows.Devices.Geolocation.IGeoboundingBoxMethods.get_SoutheastCorner(_objRef_global__Windows_Devices_Geolocation_IGeoboundingBox);
        public uint SpatialReferenceId => global::ABI.Windows.Devices.Geolocation.IGeoshapeMethods.get_SpatialReferenceId(_objRef_global__Windows_Devices_Geolocation_IGeoshape);
        /// <summary>
        /// Always false, so `GetInterface` never hands an interface back to default handling on
        /// this ground alone.
        /// </summary>
        private bool IsOverridableInterface(global::System.Guid iid) => false;
        /// <summary>
        /// Requests for `IInspectable` are returned as `NotHandled` so the default handling
        /// applies. Any other IID is queried on the native object, and a non-negative result
        /// (success) returns `Handled` with the interface pointer placed in `ppv`.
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
