/*
 * Gives the WinRT interop layer a factory that wraps a native inspectable object as a managed
 * Geocircle.
 */
#pragma warning disable CS0169, CS0649, CS1573, CS0105, CA1416, CS8981, IDE0008
namespace ABI.Windows.Devices.Geolocation
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class GeocircleRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // The wrapper is constructed from the inspectable's ObjRef, so it reuses that native
            // reference.
            return new global::Windows.Devices.Geolocation.Geocircle(inspectable.ObjRef);
        }
    }
}
