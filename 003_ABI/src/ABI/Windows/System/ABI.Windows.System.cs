/*
 * Connects Windows.System projected classes to their native ABI form for the WinRT interop layer.
 * Each RcwFactory attribute takes an IInspectable and builds the matching managed wrapper by
 * passing that object's reference to the wrapper's constructor. The UserPicker and UserWatcher
 * structs hold only static helpers. CreateMarshaler and CreateMarshaler2 build a native reference
 * for one object, GetAbi and FromManaged yield raw pointers, and FromAbi turns a pointer back into
 * the managed object. The array helpers apply the same steps to each element, and the Dispose
 * methods release what the marshalers produced.
 */
namespace ABI.Windows.System
{
    /// <summary>
    /// Never-browsable keeps this attribute out of IntelliSense; its only behaviour is the
    /// CreateInstance override of WinRTImplementationTypeRcwFactoryAttribute.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class UserAuthenticationStatusChangeDeferralRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Passes the inspectable's ObjRef straight to the projected class constructor with no
        /// interface query or null check, so inspectable must be non-null or reading ObjRef throws.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserAuthenticationStatusChangeDeferral(inspectable.ObjRef);
    }
}

namespace ABI.Windows.System
{
    /// <summary>
    /// Same pattern as the deferral factory, producing UserAuthenticationStatusChangingEventArgs
    /// from the inspectable's object reference.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class UserAuthenticationStatusChangingEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserAuthenticationStatusChangingEventArgs(inspectable.ObjRef);
    }
}

namespace ABI.Windows.System
{
    /// <summary>
    /// Same pattern again, here for UserChangedEventArgs.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class UserChangedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserChangedEventArgs(inspectable.ObjRef);
    }
}

namespace ABI.Windows.System
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class UserDeviceAssociationChangedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserDeviceAssociationChangedEventArgs(inspectable.ObjRef);
    }
}

namespace ABI.Windows.System
{
    /// <summary>
    /// Static-only marshaling helpers for UserPicker; the struct has no fields, so every method
    /// works purely from its arguments.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    struct UserPicker
    {
        /// <summary>
        /// Returns null for a null picker; otherwise builds an IObjectReference for the interface
        /// whose IID comes from IUserPickerMethods, and DisposeMarshaler releases it.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserPicker obj) => (obj is not null) ? global::WinRT.MarshalInspectable<global::Windows.System.UserPicker>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(
            obj, IUserPickerMethods.IID) : default;

        /// <summary>
        /// Unlike CreateMarshaler, this has no null check of its own and returns an
        /// ObjectReferenceValue rather than an IObjectReference; FromManaged and
        /// CreateMarshalerArray call it, and FromManaged filters out null first.
        /// </summary>
        public unsafe static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserPicker obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IUserPickerMethods.IID);

        /// <summary>
        /// A null reference maps to the zero pointer, so the null result of CreateMarshaler for a
        /// null picker can be passed straight through.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? default : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Delegates to the projected class's own FromAbi to turn a native pointer back into a
        /// UserPicker.
        /// </summary>
        public static global::Windows.System.UserPicker FromAbi(nint thisPtr) => global::Windows.System.UserPicker.FromAbi(thisPtr);


        /// <summary>
        /// For null the result is 0; otherwise the marshaler value is detached, handing out the raw
        /// pointer so that releasing it falls to the caller, for example through DisposeAbi.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserPicker obj) => obj is null ? default : CreateMarshaler2(obj).Detach();

        /// <summary>
        /// Builds one marshaler per element with CreateMarshaler2; DisposeMarshalerArray releases
        /// the returned MarshalerArray.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserPicker[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.GetAbiArray(box);

        /// <summary>
        /// Converts each pointer in the boxed native array with FromAbi; CopyAbiArray below uses
        /// the same converter to fill an existing array instead of allocating one.
        /// </summary>
        public static global::Windows.System.UserPicker[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.FromAbiArray(box, FromAbi);

        public static void CopyAbiArray(global::Windows.System.UserPicker[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Converts each element through FromManaged, so a null entry becomes a zero pointer and
        /// the others become detached references, returned as a length and data pair.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserPicker[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// The release helpers use MarshalInspectable&lt;object&gt; rather than a UserPicker-typed
        /// helper, matching CreateMarshaler2, which is also object-typed.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserPicker>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a single pointer, such as the one FromManaged returned.
        /// </summary>
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);

    }

}

namespace ABI.Windows.System
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class UserPickerRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserPicker(inspectable.ObjRef);
    }
}

namespace ABI.Windows.System
{
    /// <summary>
    /// Same shape as UserPicker above, tied to IUserWatcherMethods.IID and the UserWatcher
    /// projected class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    struct UserWatcher
    {
        /// <summary>
        /// A null watcher gives a null reference, which GetAbi then maps to pointer 0.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.System.UserWatcher obj) => (obj is not null) ? global::WinRT.MarshalInspectable<global::Windows.System.UserWatcher>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(
            obj, IUserWatcherMethods.IID) : default;

        public unsafe static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.System.UserWatcher obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IUserWatcherMethods.IID);

        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? default : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.System.UserWatcher FromAbi(nint thisPtr) => global::Windows.System.UserWatcher.FromAbi(thisPtr);


        /// <summary>
        /// The null check matters here because CreateMarshaler2 does not check for null itself.
        /// </summary>
        public static nint FromManaged(global::Windows.System.UserWatcher obj) => obj is null ? default : CreateMarshaler2(obj).Detach();

        public static global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.MarshalerArray CreateMarshalerArray(global::Windows.System.UserWatcher[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));

        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.GetAbiArray(box);

        public static global::Windows.System.UserWatcher[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.FromAbiArray(box, FromAbi);

        public static void CopyAbiArray(global::Windows.System.UserWatcher[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.CopyAbiArray(array, box, FromAbi);

        /// <summary>
        /// Example: the array {w, null} yields length 2, with a detached pointer for w and 0 for
        /// the null slot.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.System.UserWatcher[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);

        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.System.UserWatcher>.DisposeMarshalerArray(array);

        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);

    }

}

namespace ABI.Windows.System
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    sealed class UserWatcherRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps an existing inspectable, whereas the UserWatcher struct's FromAbi starts from a
        /// raw pointer; inspectable must be non-null because its ObjRef is read first.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.System.UserWatcher(inspectable.ObjRef);
    }
}
