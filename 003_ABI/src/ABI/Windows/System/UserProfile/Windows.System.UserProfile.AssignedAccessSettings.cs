/*
 * Marshals Windows.System.UserProfile.AssignedAccessSettings between its projected managed class
 * and native interface pointers, and also builds the projected class from an incoming inspectable.
 * The struct's static methods delegate to the WinRT marshaling helpers and pass the IID from
 * IAssignedAccessSettingsMethods. The single-object methods form two pairs by type.
 * CreateMarshaler returns an IObjectReference that GetAbi and DisposeMarshaler accept. FromManaged
 * and DisposeAbi deal in raw nint values. The array methods apply the single-object conversions to
 * each element.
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
    internal struct AssignedAccessSettings
    {
        /// <summary>
        /// Null yields null. A non-null object is given to the typed MarshalInspectable helper with
        /// the AssignedAccessSettings IID, and the true argument is passed unchanged.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserProfile.AssignedAccessSettings obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.System.UserProfile.AssignedAccessSettings>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.System.UserProfile.IAssignedAccessSettingsMethods.IID, true);
        /// <summary>
        /// Creates an ObjectReferenceValue through the untyped helper with the same IID and flag.
        /// Null is screened by FromManaged before this is called.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserProfile.AssignedAccessSettings obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.System.UserProfile.IAssignedAccessSettingsMethods.IID, true);
        /// <summary>
        /// A null IObjectReference returns IntPtr.Zero without calling the helper.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        /// <summary>
        /// Delegates to the projected class's FromAbi, which makes this the converter used by
        /// FromAbiArray and CopyAbiArray.
        /// </summary>
        public static global::Windows.System.UserProfile.AssignedAccessSettings FromAbi(nint thisPtr) => global::Windows.System.UserProfile.AssignedAccessSettings.FromAbi(thisPtr);
        /// <summary>
        /// Null gives IntPtr.Zero. Otherwise the pointer is detached from the marshaler made by
        /// CreateMarshaler2, so the caller owns it.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserProfile.AssignedAccessSettings obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element is marshaled by CreateMarshaler2, and the result is collected in a
        /// MarshalerArray, which DisposeMarshalerArray accepts.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserProfile.AssignedAccessSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.GetAbiArray(box);
        public static global::Windows.System.UserProfile.AssignedAccessSettings[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Fills the managed array from the box, using FromAbi to convert each element.
        /// </summary>
        public static void CopyAbiArray(global::Windows.System.UserProfile.AssignedAccessSettings[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Uses FromManaged for each element, so the array {s, null} gives s's detached pointer
        /// followed by a zero pointer.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserProfile.AssignedAccessSettings[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.AssignedAccessSettings>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
namespace ABI.Windows.System.UserProfile
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class AssignedAccessSettingsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Builds a new projected AppDataPaths-style wrapper, here an AssignedAccessSettings,
            // around the inspectable's existing ObjRef, so no new reference is created.
            return new global::Windows.System.UserProfile.AssignedAccessSettings(inspectable.ObjRef);
        }
    }
}
