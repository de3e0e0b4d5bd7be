/*
 * Marshals three Windows Runtime globalization classes across the native boundary, for single
 * values and for arrays, and releases what it creates. Each struct converts a projected managed
 * object to a native interface reference through CreateMarshaler, CreateMarshaler2 or FromManaged.
 * It converts back through FromAbi. The array helpers hand those single-item methods to
 * MarshalInterfaceHelper as per-element converters, so arrays and single values marshal alike.
 * Each paired attribute class builds the projected object from an inspectable wrapper. The three
 * structs differ only in their target type and the interface ID they pass.
 */
using ABI.Windows.Globalization;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.Marshalling;
using System.Runtime.InteropServices.WindowsRuntime;
using WinRT;

#pragma warning disable 169 // warning CS0169: The field '...' is never used
#pragma warning disable 419 // warning CS0419: Ambiguous reference in cref attribute
#pragma warning disable 649 // warning CS0169: Field '...' is never assigned to
#pragma warning disable 8305 // Type is for evaluation purposes only and is subject to change or removal in future updates.

#nullable enable
namespace ABI.Windows.Globalization
{
    /// <summary>
    /// Static marshaling entry points for the Calendar projection; the struct has no fields, and
    /// every member is a static forwarder to the WinRT helpers.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct Calendar
    {
        /// <summary>
        /// A null Calendar yields a null reference; otherwise the reference is created for the
        /// Calendar interface ID, and DisposeMarshaler is the matching cleanup.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Globalization.Calendar obj)
        {
            return obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Globalization.Calendar>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, ICalendarMethods.IID, true) : null;
        }

        /// <summary>
        /// Produces a value-type reference rather than an object; FromManaged and
        /// CreateMarshalerArray both build on this method.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Globalization.Calendar obj)
        {
            return global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, ICalendarMethods.IID, true);
        }

        /// <summary>
        /// A null marshaler maps to a zero pointer, so an absent object can be passed to native
        /// code as a null interface pointer.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        /// <summary>
        /// Hands the raw pointer to the projected class's own FromAbi; FromAbiArray and
        /// CopyAbiArray below pass this method as their per-element converter.
        /// </summary>
        public static global::Windows.Globalization.Calendar FromAbi(IntPtr thisPtr) => global::Windows.Globalization.Calendar.FromAbi(thisPtr);

        /// <summary>
        /// Null becomes IntPtr.Zero. Otherwise the pointer is detached from the marshaler value, so
        /// the returned pointer keeps its reference after the value is gone. DisposeAbi is the
        /// matching release.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Globalization.Calendar obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        /// <summary>
        /// Every element goes through CreateMarshaler2, the same path as a single value;
        /// DisposeMarshalerArray releases the result.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.MarshalerArray CreateMarshalerArray(global::Windows.Globalization.Calendar[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        /// <summary>
        /// Reads the element count and data pointer out of a boxed native array without converting
        /// the elements.
        /// </summary>
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.GetAbiArray(box);
        /// <summary>
        /// Allocates a new managed array and converts each native element with FromAbi.
        /// </summary>
        public static global::Windows.Globalization.Calendar[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.FromAbiArray(box, FromAbi);
        /// <summary>
        /// Fills an existing managed array from the boxed native array instead of allocating one,
        /// again with FromAbi per element.
        /// </summary>
        public static void CopyAbiArray(global::Windows.Globalization.Calendar[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Uses FromManaged per element, so a null entry becomes a zero pointer in the native
        /// array.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Globalization.Calendar[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Disposal goes through the inspectable helper with object as type argument; the
        /// marshaler's concrete type plays no part.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Calendar>.DisposeMarshalerArray(array);

        /// <summary>
        /// Releases a pointer handed out by FromManaged.
        /// </summary>
        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class CalendarRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The runtime supplies an inspectable wrapper; the projected Calendar is built directly on
        /// its object reference.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Globalization.Calendar(inspectable.ObjRef);
        }
    }
}
namespace ABI.Windows.Globalization
{
    /// <summary>
    /// Same marshaling pattern as Calendar, keyed on the GeographicRegion interface ID.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct GeographicRegion
    {
        /// <summary>
        /// Null in gives null out; DisposeMarshaler releases a non-null result.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Globalization.GeographicRegion obj)
        {
            return obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Globalization.GeographicRegion>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, IGeographicRegionMethods.IID, true) : null;
        }

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Globalization.GeographicRegion obj)
        {
            return global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, IGeographicRegionMethods.IID, true);
        }

        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.Globalization.GeographicRegion FromAbi(IntPtr thisPtr) => global::Windows.Globalization.GeographicRegion.FromAbi(thisPtr);

        /// <summary>
        /// Null maps to IntPtr.Zero; a detached pointer must be released with DisposeAbi.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Globalization.GeographicRegion obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.MarshalerArray CreateMarshalerArray(global::Windows.Globalization.GeographicRegion[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.GetAbiArray(box);
        public static global::Windows.Globalization.GeographicRegion[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Globalization.GeographicRegion[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.CopyAbiArray(array, box, FromAbi);
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Globalization.GeographicRegion[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.GeographicRegion>.DisposeMarshalerArray(array);

        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class GeographicRegionRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the runtime-supplied inspectable's object reference in a new projected
        /// GeographicRegion.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Globalization.GeographicRegion(inspectable.ObjRef);
        }
    }
}
namespace ABI.Windows.Globalization
{
    /// <summary>
    /// Same marshaling pattern as Calendar, keyed on the Language interface ID.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct Language
    {
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Globalization.Language obj)
        {
            // Null in gives null out; DisposeMarshaler releases a non-null result.
            return obj is not null ? global::WinRT.MarshalInspectable<global::Windows.Globalization.Language>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, ILanguageMethods.IID, true) : null;
        }

        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Globalization.Language obj)
        {
            return global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, ILanguageMethods.IID, true);
        }

        public static nint GetAbi(global::WinRT.IObjectReference value) => value is null ? IntPtr.Zero : global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value);

        public static global::Windows.Globalization.Language FromAbi(IntPtr thisPtr) => global::Windows.Globalization.Language.FromAbi(thisPtr);

        /// <summary>
        /// Null maps to IntPtr.Zero; a detached pointer must be released with DisposeAbi.
        /// </summary>
        public static IntPtr FromManaged(global::Windows.Globalization.Language obj) => obj is not null ? CreateMarshaler2(obj).Detach() : IntPtr.Zero;
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.MarshalerArray CreateMarshalerArray(global::Windows.Globalization.Language[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, IntPtr data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.GetAbiArray(box);
        public static global::Windows.Globalization.Language[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Globalization.Language[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.CopyAbiArray(array, box, FromAbi);
        /// <summary>
        /// Each element passes through FromManaged, so null entries become zero pointers.
        /// </summary>
        public static (int length, IntPtr data) FromManagedArray(global::Windows.Globalization.Language[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.FromManagedArray(array, (o) => FromManaged(o));

        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Language>.DisposeMarshalerArray(array);

        public static void DisposeAbi(IntPtr abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);

        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class LanguageRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Wraps the runtime-supplied inspectable's object reference in a new projected Language.
        /// </summary>
        public override global::System.Object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Globalization.Language(inspectable.ObjRef);
        }
    }
}
