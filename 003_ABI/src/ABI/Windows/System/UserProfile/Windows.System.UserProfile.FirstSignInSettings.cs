/*
 * Moves Windows.System.UserProfile.FirstSignInSettings objects across the managed and native
 * boundary as interface pointers, both singly and in arrays, and wraps a received inspectable as
 * the projected class. The struct's static members delegate to the MarshalInspectable and
 * MarshalInterfaceHelper helpers with the IID from IFirstSignInSettingsMethods. For single values,
 * CreateMarshaler returns the IObjectReference that GetAbi and DisposeMarshaler take. FromManaged
 * and DisposeAbi handle detached raw pointers. The array members apply these conversions one
 * element at a time.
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
    internal struct FirstSignInSettings
    {
        /// <summary>
        /// A null object returns null. Any other object goes to the typed helper with the
        /// FirstSignInSettings IID, and the true argument is passed as given.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserProfile.FirstSignInSettings obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.System.UserProfile.FirstSignInSettings>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.System.UserProfile.IFirstSignInSettingsMethods.IID, true);
        /// <summary>
        /// Returns an ObjectReferenceValue from the untyped helper with the same IID and flag as
        /// CreateMarshaler. FromManaged filters out null before calling it.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserProfile.FirstSignInSettings obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.System.UserProfile.IFirstSignInSettingsMethods.IID, true);
        /// <summary>
        /// Returns IntPtr.Zero for a null reference and calls the helper only for a live one.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        /// <summary>
        /// Hands the pointer to the projected class's own FromAbi. FromAbiArray and CopyAbiArray
        /// reuse this method for each element.
        /// </summary>
        public static global::Windows.System.UserProfile.FirstSignInSettings FromAbi(nint thisPtr) => global::Windows.System.UserProfile.FirstSignInSettings.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise the pointer is detached from the value
        /// CreateMarshaler2 returns, so that value no longer holds it and the caller does.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserProfile.FirstSignInSettings obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element is marshaled through CreateMarshaler2, and the result is a MarshalerArray
        /// of the kind DisposeMarshalerArray accepts.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserProfile.FirstSignInSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.GetAbiArray(box);
        public static global::Windows.System.UserProfile.FirstSignInSettings[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Copies from the box into the given managed array, using FromAbi to convert each element.
        /// </summary>
        public static void CopyAbiArray(global::Windows.System.UserProfile.FirstSignInSettings[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Sends each element through FromManaged, so {f, null} becomes f's detached pointer
        /// followed by IntPtr.Zero.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserProfile.FirstSignInSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.FirstSignInSettings>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
namespace ABI.Windows.System.UserProfile
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class FirstSignInSettingsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Wraps the inspectable's existing ObjRef in a new projected FirstSignInSettings, so
            // the wrapper shares the reference that came in.
            return new global::Windows.System.UserProfile.FirstSignInSettings(inspectable.ObjRef);
        }
    }
}
