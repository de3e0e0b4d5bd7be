/*
 * Converts Windows.System.UserProfile.DiagnosticsSettings instances to and from native interface
 * pointers, and wraps an incoming inspectable as the projected class. All of the struct's static
 * methods forward to the WinRT marshaling helpers and pass the IID from
 * IDiagnosticsSettingsMethods. For single objects, CreateMarshaler produces an IObjectReference
 * that GetAbi reads and DisposeMarshaler takes, while FromManaged and DisposeAbi work on raw nint
 * values. Each array method applies the matching single-object conversion to every element.
 */
using ABI.System;
using ABI.System.Collections.Generic;
using ABI.Windows.Storage;
using ABI.Windows.UI;
using System;
using System.ComponentModel;
using WinRT;
#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value 'null'
namespace ABI.Windows.System.UserProfile
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal struct DiagnosticsSettings
    {
        /// <summary>
        /// Returns null when the object is null. Otherwise the typed helper builds the reference
        /// from the DiagnosticsSettings IID, passing the true flag unchanged.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserProfile.DiagnosticsSettings obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.System.UserProfile.DiagnosticsSettings>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.System.UserProfile.IDiagnosticsSettingsMethods.IID, true);
        /// <summary>
        /// Builds an ObjectReferenceValue through MarshalInspectable&lt;object&gt; with the same
        /// IID and flag. Both FromManaged and the array path that uses it check for null first.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserProfile.DiagnosticsSettings obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.System.UserProfile.IDiagnosticsSettingsMethods.IID, true);
        /// <summary>
        /// Null gives IntPtr.Zero, which is also what a null object passed through CreateMarshaler
        /// ends up as.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        /// <summary>
        /// Forwards to the projected class's FromAbi. The array readers below use this method for
        /// each element.
        /// </summary>
        public static global::Windows.System.UserProfile.DiagnosticsSettings FromAbi(nint thisPtr) => global::Windows.System.UserProfile.DiagnosticsSettings.FromAbi(thisPtr);
        /// <summary>
        /// Null maps to IntPtr.Zero. Otherwise the raw pointer is detached from a fresh
        /// ObjectReferenceValue and handed to the caller.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserProfile.DiagnosticsSettings obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Wraps each element with CreateMarshaler2, giving a MarshalerArray that
        /// DisposeMarshalerArray accepts.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserProfile.DiagnosticsSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.GetAbiArray(box);
        /// <summary>
        /// Passes FromAbi as the element converter, so each pointer in the box becomes a
        /// DiagnosticsSettings the way a single pointer would.
        /// </summary>
        public static global::Windows.System.UserProfile.DiagnosticsSettings[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.System.UserProfile.DiagnosticsSettings[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Calls FromManaged for each element, so the array {d, null} yields d's detached pointer
        /// and then IntPtr.Zero.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserProfile.DiagnosticsSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.DiagnosticsSettings>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
namespace ABI.Windows.System.UserProfile
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class DiagnosticsSettingsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Creates the projected DiagnosticsSettings from the inspectable's ObjRef, so the
            // wrapper reuses the reference that arrived rather than making a new one.
            return new global::Windows.System.UserProfile.DiagnosticsSettings(inspectable.ObjRef);
        }
    }
}
