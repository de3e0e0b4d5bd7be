/*
 * Lets the runtime build projected Geolocation classes from native objects, and exposes the native
 * vtable pointer for the IGeoshape interface. Each factory attribute's CreateInstance takes an
 * IInspectable and passes its ObjRef to the matching projected class constructor. The classes hold
 * no state.
 */
#pragma warning disable 0169
#pragma warning disable 1591

namespace ABI.Windows.Devices.Geolocation
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed unsafe class GeovisitStateChangedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The new event-args object wraps the inspectable's existing object reference rather than
        /// creating a native object; callers receive it typed as Object.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Devices.Geolocation.GeovisitStateChangedEventArgs(inspectable.ObjRef);
    }
}

namespace ABI.Windows.Devices.Geolocation
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed unsafe class GeovisitTriggerDetailsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Devices.Geolocation.GeovisitTriggerDetails(inspectable.ObjRef);
    }
}

namespace ABI.Windows.Devices.Geolocation
{
    internal static unsafe class IGeoshapeMethods
    {
        /// <summary>
        /// Reads IGeoshape's pointer on every access instead of caching it here.
        /// </summary>
        public static global::System.IntPtr AbiToProjectionVftablePtr => global::ABI.Windows.Devices.Geolocation.IGeoshape.AbiToProjectionVftablePtr;
    }
}

namespace ABI.Windows.Devices.Geolocation
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed unsafe class PositionChangedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Follows the same pattern as the Geovisit factories, producing PositionChangedEventArgs.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Devices.Geolocation.PositionChangedEventArgs(inspectable.ObjRef);
    }
}
