/*
 * Translates Windows.System.UserProfile.GlobalizationPreferencesForUser objects to and from native
 * interface pointers, for single values and arrays, and turns an incoming inspectable into the
 * projected class. Every static member of the struct forwards to the WinRT marshaling helpers,
 * keyed by the IID from IGlobalizationPreferencesForUserMethods. There are two single-object
 * routes. CreateMarshaler yields an IObjectReference that GetAbi and DisposeMarshaler take.
 * FromManaged yields a detached nint of the kind DisposeAbi takes. The array members reuse these
 * conversions for each element.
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
    internal struct GlobalizationPreferencesForUser
    {
        /// <summary>
        /// Null returns null. Any other object is passed with the GlobalizationPreferencesForUser
        /// IID and the true flag to the typed MarshalInspectable helper, and the result is cast to
        /// IObjectReference.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserProfile.GlobalizationPreferencesForUser obj) => obj is null ? null : (global::WinRT.IObjectReference)global::WinRT.MarshalInspectable<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.System.UserProfile.IGlobalizationPreferencesForUserMethods.IID, true);
        /// <summary>
        /// Produces an ObjectReferenceValue through MarshalInspectable&lt;object&gt; with the same
        /// IID and flag. FromManaged checks for null before calling it.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserProfile.GlobalizationPreferencesForUser obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.System.UserProfile.IGlobalizationPreferencesForUserMethods.IID, true);
        /// <summary>
        /// A null reference yields IntPtr.Zero, so the helper is only reached with a live
        /// reference.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);
        /// <summary>
        /// Forwards to the projected class's FromAbi, and it is this method that both array readers
        /// call for each element.
        /// </summary>
        public static global::Windows.System.UserProfile.GlobalizationPreferencesForUser FromAbi(nint thisPtr) => global::Windows.System.UserProfile.GlobalizationPreferencesForUser.FromAbi(thisPtr);
        /// <summary>
        /// Null maps to IntPtr.Zero. Otherwise the pointer is detached from the
        /// ObjectReferenceValue made by CreateMarshaler2, and the caller takes it over.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserProfile.GlobalizationPreferencesForUser obj) => obj is null ? IntPtr.Zero : CreateMarshaler2(obj).Detach();
        /// <summary>
        /// Each element is wrapped by CreateMarshaler2 rather than CreateMarshaler, filling a
        /// MarshalerArray that DisposeMarshalerArray accepts.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserProfile.GlobalizationPreferencesForUser[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.GetAbiArray(box);
        /// <summary>
        /// Uses FromAbi for each element, so each pointer in the box becomes a projected object
        /// exactly as a lone pointer would.
        /// </summary>
        public static global::Windows.System.UserProfile.GlobalizationPreferencesForUser[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Writes converted elements from the box into the caller's existing array, using FromAbi
        /// for each one.
        /// </summary>
        public static void CopyAbiArray(global::Windows.System.UserProfile.GlobalizationPreferencesForUser[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Runs each element through FromManaged, so {g, null} gives g's detached pointer followed
        /// by IntPtr.Zero.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserProfile.GlobalizationPreferencesForUser[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserProfile.GlobalizationPreferencesForUser>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }
}
namespace ABI.Windows.System.UserProfile
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class GlobalizationPreferencesForUserRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            // Builds the projected GlobalizationPreferencesForUser on the inspectable's ObjRef,
            // reusing the reference it received.
            return new global::Windows.System.UserProfile.GlobalizationPreferencesForUser(inspectable.ObjRef);
        }
    }
}
