/*
 * Converts a handful of projected Windows Runtime storage classes between their managed objects
 * and native interface pointers, and builds the managed wrapper when a native object reaches
 * managed code. Each marshaling struct offers helper pairs for three forms: single object
 * references, raw pointers and arrays. Creation goes through the WinRT MarshalInspectable and
 * MarshalInterfaceHelper library types, keyed by each class's interface IID, and each create
 * method has a matching dispose method. The RCW factory attributes take an IInspectable and wrap
 * its object reference in a new projected instance. No state is kept between calls, since every
 * member is static or stateless.
 */
#nullable enable
#pragma warning disable CS0169
#pragma warning disable CS0649
#pragma warning disable IDE0008
#pragma warning disable IDE1006
namespace ABI.Windows.Storage.Search
{
    /// <summary>
    /// Static helpers for the projected trigger-details class. Each value that a Create or From
    /// method produces must go back through the Dispose method of the same form, or the native
    /// reference it holds is never released.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct StorageLibraryContentChangedTriggerDetails
    {
        /// <summary>
        /// Returns null for a null argument rather than a marshaler. Otherwise it wraps the object
        /// as an IUnknown-based reference for the trigger-details interface IID, and
        /// DisposeMarshaler must be called on the result.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails obj) => (obj is not null) ? global::WinRT.MarshalInspectable<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IStorageLibraryContentChangedTriggerDetailsMethods.IID, true) : null;
        /// <summary>
        /// Unlike CreateMarshaler, this method does no null check of its own and passes the
        /// argument straight to the library. It returns a value-type reference and is the form that
        /// FromManaged and CreateMarshalerArray build on.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IStorageLibraryContentChangedTriggerDetailsMethods.IID, true);
        /// <summary>
        /// A null reference gives IntPtr.Zero, so callers can pass a missing object to native code
        /// as a null pointer without testing for it first.
        /// </summary>
        public static global::System.IntPtr GetAbi(global::WinRT.IObjectReference value) => (value is not null) ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : global::System.IntPtr.Zero;
        /// <summary>
        /// Delegates to the projected class's own FromAbi, which is also the per-element converter
        /// that FromAbiArray and CopyAbiArray use.
        /// </summary>
        public static global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails FromAbi(global::System.IntPtr thisPtr) => global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails.FromAbi(thisPtr);
        /// <summary>
        /// Detaching takes the pointer out of the temporary ObjectReferenceValue, so its reference
        /// is not released here. The returned pointer must later be passed to DisposeAbi. A null
        /// object gives IntPtr.Zero with no allocation.
        /// </summary>
        public static global::System.IntPtr FromManaged(global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails obj) => (obj is not null) ? CreateMarshaler2(obj).Detach() : global::System.IntPtr.Zero;
        /// <summary>
        /// Builds one CreateMarshaler2 value per element. The whole MarshalerArray is released with
        /// DisposeMarshalerArray, not element by element.
        /// </summary>
        public unsafe static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        /// <summary>
        /// Reads the length and native data pointer out of a boxed ABI array, for example one that
        /// FromManagedArray produced.
        /// </summary>
        public static (int length, global::System.IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.GetAbiArray(box);
        /// <summary>
        /// Converts each native pointer in the boxed array with FromAbi, giving one managed object
        /// per element.
        /// </summary>
        public static global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Fills an existing managed array from the boxed ABI array, again converting each element
        /// with FromAbi.
        /// </summary>
        public static void CopyAbiArray(global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Each element goes through FromManaged, so null entries become IntPtr.Zero and non-null
        /// ones carry a detached reference. That is why the result needs DisposeAbiArray.
        /// </summary>
        public unsafe static (int length, global::System.IntPtr data) FromManagedArray(global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.FromManagedArray(array, (o) => FromManaged(o));
        /// <summary>
        /// Counterpart to CreateMarshaler. It uses the object-typed helper because release does not
        /// depend on the element type.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails>.DisposeMarshalerArray(array);
        /// <summary>
        /// Counterpart to FromManaged. It releases the reference that Detach handed over.
        /// </summary>
        public static void DisposeAbi(global::System.IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        /// <summary>
        /// Counterpart to FromManagedArray and releases every element pointer in the boxed array.
        /// </summary>
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Used when a native trigger-details object has to surface as a managed instance. The instance
    /// wraps the incoming object reference directly instead of creating a new native object.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class StorageLibraryContentChangedTriggerDetailsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Passes the caller's ObjRef straight to the projected constructor, so the new wrapper
        /// shares that reference.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.Search.StorageLibraryContentChangedTriggerDetails(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Storage.Search
{
    /// <summary>
    /// Same marshaling set as above for the language-tagged value class, keyed by the
    /// IValueAndLanguageMethods IID. The same create and dispose pairing rules apply.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct ValueAndLanguage
    {
        /// <summary>
        /// Null gives null; otherwise the IUnknown-based marshaler for the value-and-language
        /// interface.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.Search.ValueAndLanguage obj) => (obj is not null) ? global::WinRT.MarshalInspectable<global::Windows.Storage.Search.ValueAndLanguage>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IValueAndLanguageMethods.IID, true) : null;
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Search.ValueAndLanguage obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IValueAndLanguageMethods.IID, true);
        public static global::System.IntPtr GetAbi(global::WinRT.IObjectReference value) => (value is not null) ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : global::System.IntPtr.Zero;
        public static global::Windows.Storage.Search.ValueAndLanguage FromAbi(global::System.IntPtr thisPtr) => global::Windows.Storage.Search.ValueAndLanguage.FromAbi(thisPtr);
        /// <summary>
        /// A null object gives IntPtr.Zero. Any other object gives a detached pointer, which must
        /// be released with DisposeAbi.
        /// </summary>
        public static global::System.IntPtr FromManaged(global::Windows.Storage.Search.ValueAndLanguage obj) => (obj is not null) ? CreateMarshaler2(obj).Detach() : global::System.IntPtr.Zero;
        public unsafe static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Search.ValueAndLanguage[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, global::System.IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.GetAbiArray(box);
        public static global::Windows.Storage.Search.ValueAndLanguage[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.Search.ValueAndLanguage[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Elements pass through FromManaged, so the resulting array must be released with
        /// DisposeAbiArray.
        /// </summary>
        public unsafe static (int length, global::System.IntPtr data) FromManagedArray(global::Windows.Storage.Search.ValueAndLanguage[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Search.ValueAndLanguage>.DisposeMarshalerArray(array);
        public static void DisposeAbi(global::System.IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Wraps a native value-and-language object's reference in a new projected instance when it
    /// arrives in managed code.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class ValueAndLanguageRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.Search.ValueAndLanguage(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Storage.Provider
{
    /// <summary>
    /// Marshaling set for the cached-file updater UI class, keyed by
    /// ICachedFileUpdaterUIMethods.IID. Null handling is the same as in the two structs above.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct CachedFileUpdaterUI
    {
        /// <summary>
        /// Returns null for null input; any other object gets an IUnknown-based marshaler that
        /// DisposeMarshaler must release.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Storage.Provider.CachedFileUpdaterUI obj) => (obj is not null) ? global::WinRT.MarshalInspectable<global::Windows.Storage.Provider.CachedFileUpdaterUI>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, ICachedFileUpdaterUIMethods.IID, true) : null;
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Storage.Provider.CachedFileUpdaterUI obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, ICachedFileUpdaterUIMethods.IID, true);
        public static global::System.IntPtr GetAbi(global::WinRT.IObjectReference value) => (value is not null) ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : global::System.IntPtr.Zero;
        public static global::Windows.Storage.Provider.CachedFileUpdaterUI FromAbi(global::System.IntPtr thisPtr) => global::Windows.Storage.Provider.CachedFileUpdaterUI.FromAbi(thisPtr);
        /// <summary>
        /// The detached pointer passes ownership of one reference to the caller, who releases it
        /// through DisposeAbi.
        /// </summary>
        public static global::System.IntPtr FromManaged(global::Windows.Storage.Provider.CachedFileUpdaterUI obj) => (obj is not null) ? CreateMarshaler2(obj).Detach() : global::System.IntPtr.Zero;
        public unsafe static global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.MarshalerArray CreateMarshalerArray(global::Windows.Storage.Provider.CachedFileUpdaterUI[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, global::System.IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.GetAbiArray(box);
        public static global::Windows.Storage.Provider.CachedFileUpdaterUI[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Storage.Provider.CachedFileUpdaterUI[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Converts each element through FromManaged; release the result with DisposeAbiArray.
        /// </summary>
        public unsafe static (int length, global::System.IntPtr data) FromManagedArray(global::Windows.Storage.Provider.CachedFileUpdaterUI[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Storage.Provider.CachedFileUpdaterUI>.DisposeMarshalerArray(array);
        public static void DisposeAbi(global::System.IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    /// <summary>
    /// Builds the projected updater UI wrapper around an incoming object reference.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class CachedFileUpdaterUIRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.Provider.CachedFileUpdaterUI(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Storage.Provider
{
    /// <summary>
    /// For the file update request class, this file declares only the RCW factory. Native instances
    /// still get a managed wrapper built from their object reference.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class FileUpdateRequestRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.Provider.FileUpdateRequest(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Storage.Provider
{
    /// <summary>
    /// RCW factory for the update request deferral class. It wraps the incoming reference in a new
    /// projected deferral object.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class FileUpdateRequestDeferralRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.Provider.FileUpdateRequestDeferral(inspectable.ObjRef);
    }
}
namespace ABI.Windows.Storage.Provider
{
    /// <summary>
    /// RCW factory for the update-requested event arguments. Each native instance arriving in
    /// managed code is wrapped in a new projected object around its reference.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class FileUpdateRequestedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.Storage.Provider.FileUpdateRequestedEventArgs(inspectable.ObjRef);
    }
}
