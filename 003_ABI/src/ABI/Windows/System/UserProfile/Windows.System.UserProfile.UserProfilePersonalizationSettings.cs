/*
 * Marshals Windows.System.UserProfile.UserProfilePersonalizationSettings between projected managed
 * instances and native interface pointers, singly or in arrays, and creates the projected class
 * from an inspectable passed in by native code. The struct's static methods each hand off to the
 * WinRT marshaling helpers and supply the IID from IUserProfilePersonalizationSettingsMethods.
 * CreateMarshaler returns an IObjectReference, the type GetAbi and DisposeMarshaler accept.
 * FromManaged returns a detached nint, the type DisposeAbi accepts. The array methods apply the
 * single-object conversions to each element.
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
    internal struct UserProfilePersonalizationSettings
    {
        /// <summary>
        /// A null object gives null. Otherwise the typed helper is called with the
        /// UserProfilePersonalizationSettings IID and the true flag, and its result is cast to
        /// IObjectReference.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserProfile.UserProfilePersonalizationSettings obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.System.UserProfile.IUserProfilePersonalizationSettingsMethods.IID, true);
        /// <summary>
        /// Builds an ObjectReferenceValue from the untyped MarshalInspectable&lt;object&gt; helper
        /// with the same IID and flag. The null check happens in FromManaged before this is
        /// reached.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserProfile.UserProfilePersonalizationSettings obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.System.UserProfile.IUserProfilePersonalizationSettingsMethods.IID, true);
        /// <summary>
        /// Returns IntPtr.Zero for a null reference without touching the helper.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        /// <summary>
        /// Defers to the projected class's FromAbi. FromAbiArray and CopyAbiArray pass this method
        /// as their converter for each element.
        /// </summary>
        public static global::Windows.System.UserProfile.UserProfilePersonalizationSettings FromAbi(nint thisPtr) => global::Windows.System.UserProfile.UserProfilePersonalizationSettings.FromAbi(thisPtr);
        /// <summary>
        /// Null yields IntPtr.Zero. A live object is marshaled through CreateMarshaler2 and its
        /// pointer detached, so the caller holds the pointer and the temporary value no longer
        /// does.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserProfile.UserProfilePersonalizationSettings obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element is marshaled by CreateMarshaler2, and the results are gathered in a
        /// MarshalerArray, the type DisposeMarshalerArray takes.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserProfile.UserProfilePersonalizationSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.GetAbiArray(box);
        /// <summary>
        /// FromAbi converts each pointer in the box, giving the same result as unmarshaling that
        /// pointer alone.
        /// </summary>
        public static global::Windows.System.UserProfile.UserProfilePersonalizationSettings[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.System.UserProfile.UserProfilePersonalizationSettings[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Each element passes through FromManaged, so the array {p, null} yields p's detached
        /// pointer and then IntPtr.Zero.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserProfile.UserProfilePersonalizationSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.UserProfilePersonalizationSettings>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
namespace ABI.Windows.System.UserProfile
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class UserProfilePersonalizationSettingsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Constructs the projected UserProfilePersonalizationSettings over the inspectable's
            // ObjRef, so the new wrapper uses the reference that was handed in rather than a new
            // one.
            return new global::Windows.System.UserProfile.UserProfilePersonalizationSettings(inspectable.ObjRef);
        }
    }
}
