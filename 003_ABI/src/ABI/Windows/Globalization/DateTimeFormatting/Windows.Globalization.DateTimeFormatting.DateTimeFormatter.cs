/*
 * Marshals DateTimeFormatter objects to and from native WinRT interface pointers and builds
 * managed wrappers for native formatter instances. Going out, a formatter becomes an object
 * reference through CreateMarshaler or CreateMarshaler2, and then a raw pointer through GetAbi or
 * FromManaged. Coming back, FromAbi turns a pointer into a managed formatter. The array methods
 * push each element through these same single-value methods via MarshalInterfaceHelper. Each
 * produced marshaler or pointer is paired with a Dispose method to call after use, and the
 * attribute class wraps an inspectable's object reference in a new DateTimeFormatter.
 */
#pragma warning disable CS0169, CS0649, CS1573, CS0105, CA1416, CS8981, IDE0008
namespace ABI.Windows.Globalization.DateTimeFormatting
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct DateTimeFormatter
    {
        /// <summary>
        /// Null short-circuits to null; otherwise the reference is created for the interface
        /// identified by IDateTimeFormatterMethods.IID.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Globalization.DateTimeFormatting.IDateTimeFormatterMethods.IID, true);
        /// <summary>
        /// There is no null test here, so a null formatter is passed on to MarshalInspectable as
        /// is; FromManaged guards against that case before calling.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Globalization.DateTimeFormatting.IDateTimeFormatterMethods.IID, true);

        /// <summary>
        /// A null reference gives IntPtr.Zero instead of calling the helper.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value != null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : global::System.IntPtr.Zero;

        /// <summary>
        /// Forwards to the projected DateTimeFormatter's static FromAbi, which decides how the
        /// pointer is wrapped.
        /// </summary>
        public static global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter FromAbi(nint thisPtr) => global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter.FromAbi(thisPtr);
        /// <summary>
        /// Detach moves the pointer out of the marshaler value, leaving the caller to release it
        /// with DisposeAbi; null gives IntPtr.Zero with nothing to release.
        /// </summary>
        public static nint FromManaged(global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter obj) => obj is not null ? CreateMarshaler2(obj).Detach() : global::System.IntPtr.Zero;

        /// <summary>
        /// Builds one marshaler per element with CreateMarshaler2; dispose the result with
        /// DisposeMarshalerArray once the call returns.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.MarshalerArray CreateMarshalerArray(global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.GetAbiArray(box);
        /// <summary>
        /// FromAbiArray allocates a new array, while CopyAbiArray writes into the given one; both
        /// map each pointer through FromAbi.
        /// </summary>
        public static global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Elements are converted with FromManaged, so any element that reaches the lambda as null
        /// becomes a zero pointer.
        /// </summary>
        public static (int length, nint data) FromManagedArray(global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// DisposeMarshaler matches CreateMarshaler, DisposeAbi matches FromManaged, and
        /// DisposeAbiArray matches FromManagedArray.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class DateTimeFormatterRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Globalization.DateTimeFormatting.DateTimeFormatter(inspectable.ObjRef);
        }
    }
}
