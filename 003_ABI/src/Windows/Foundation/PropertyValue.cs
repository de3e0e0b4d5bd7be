/*
 * Creates Windows Runtime property value objects from managed scalars, strings, objects, structs
 * and arrays, and returns each one typed only as object. Every Create method is a one-line forward
 * to IPropertyValueStaticsMethods, passing the statics factory reference. That reference lives in
 * a static field and is fetched again whenever it is missing or not valid in the calling context.
 * As<I> takes a separate path: it asks for the class's activation factory on every call and casts
 * it to the requested interface, leaving the cached field alone.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Diagnostics.CodeAnalysis;
using WinRT;
using WinRT.Interop;
using Windows.Foundation.Metadata;
using ABI.Windows.Foundation;

namespace Windows.Foundation
{
    [WindowsRuntimeType("Windows.Foundation.FoundationContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [ContractVersion(typeof(global::Windows.Foundation.FoundationContract), 65536u)]
    internal static class PropertyValue
    {
        /// <summary>
        /// Not cached: each call fetches the activation factory again before casting it to I, so
        /// repeated calls repeat the lookup.
        /// </summary>
        public static I As<I>() => ActivationFactory.Get("Windows.Foundation.PropertyValue").AsInterface<I>();
        /// <summary>
        /// Shared by every Create method below. It is volatile, so the null and context check in
        /// the property reads the latest assignment made on any thread.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Foundation_IPropertyValueStatics;
        private static IObjectReference _objRef_global__Windows_Foundation_IPropertyValueStatics
        {
            get
            {
                var objRef = ___objRef_global__Windows_Foundation_IPropertyValueStatics;
                // Example: a reference stored on one thread and read later where
                // IsInCurrentContext is false is replaced by a new fetch. Later calls compare
                // against that newer reference. Concurrent refetches are not locked, and the last
                // assignment stays.
                return objRef is not null && objRef.IsInCurrentContext ? objRef : ___objRef_global__Windows_Foundation_IPropertyValueStatics = ActivationFactory.Get("Windows.Foundation.PropertyValue", global::ABI.Windows.Foundation.IPropertyValueStaticsMethods.IID);
            }
        }
        /// <summary>
        /// Each Create method reads the property on every call, so the context check above runs
        /// before each creation.
        /// </summary>
        public static object CreateEmpty() => IPropertyValueStaticsMethods.CreateEmpty(_objRef_global__Windows_Foundation_IPropertyValueStatics);
        /// <summary>
        /// The managed parameter type picks the native factory method: 5 passed as a byte reaches
        /// CreateUInt8, while 5 as an int reaches CreateInt32. Values go through unchanged, with no
        /// range conversion on this side.
        /// </summary>
        public static object CreateUInt8(byte value) => IPropertyValueStaticsMethods.CreateUInt8(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInt16(short value) => IPropertyValueStaticsMethods.CreateInt16(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateUInt16(ushort value) => IPropertyValueStaticsMethods.CreateUInt16(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInt32(int value) => IPropertyValueStaticsMethods.CreateInt32(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateUInt32(uint value) => IPropertyValueStaticsMethods.CreateUInt32(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInt64(long value) => IPropertyValueStaticsMethods.CreateInt64(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateUInt64(ulong value) => IPropertyValueStaticsMethods.CreateUInt64(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateSingle(float value) => IPropertyValueStaticsMethods.CreateSingle(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateDouble(double value) => IPropertyValueStaticsMethods.CreateDouble(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// A C# char, a UTF-16 code unit, maps to the Char16 factory. A bool maps to the Boolean
        /// one.
        /// </summary>
        public static object CreateChar16(char value) => IPropertyValueStaticsMethods.CreateChar16(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateBoolean(bool value) => IPropertyValueStaticsMethods.CreateBoolean(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// The string and the object argument are handed over as they are. Any marshaling for the
        /// native call happens inside IPropertyValueStaticsMethods, not here.
        /// </summary>
        public static object CreateString(string value) => IPropertyValueStaticsMethods.CreateString(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInspectable(object value) => IPropertyValueStaticsMethods.CreateInspectable(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// Guid, DateTimeOffset and TimeSpan are the managed types these three factories take on
        /// this side.
        /// </summary>
        public static object CreateGuid(global::System.Guid value) => IPropertyValueStaticsMethods.CreateGuid(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateDateTime(global::System.DateTimeOffset value) => IPropertyValueStaticsMethods.CreateDateTime(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateTimeSpan(global::System.TimeSpan value) => IPropertyValueStaticsMethods.CreateTimeSpan(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// Point, Size and Rect are Windows.Foundation structs, passed by value like the scalars
        /// above.
        /// </summary>
        public static object CreatePoint(global::Windows.Foundation.Point value) => IPropertyValueStaticsMethods.CreatePoint(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateSize(global::Windows.Foundation.Size value) => IPropertyValueStaticsMethods.CreateSize(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateRect(global::Windows.Foundation.Rect value) => IPropertyValueStaticsMethods.CreateRect(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// Array overloads mirror the single-value ones, element type for element type. Each passes
        /// the whole managed array in one call and returns a single object for it: CreateInt32Array
        /// with two ints makes one call, not two.
        /// </summary>
        public static object CreateUInt8Array(byte[] value) => IPropertyValueStaticsMethods.CreateUInt8Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInt16Array(short[] value) => IPropertyValueStaticsMethods.CreateInt16Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateUInt16Array(ushort[] value) => IPropertyValueStaticsMethods.CreateUInt16Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInt32Array(int[] value) => IPropertyValueStaticsMethods.CreateInt32Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateUInt32Array(uint[] value) => IPropertyValueStaticsMethods.CreateUInt32Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInt64Array(long[] value) => IPropertyValueStaticsMethods.CreateInt64Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateUInt64Array(ulong[] value) => IPropertyValueStaticsMethods.CreateUInt64Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateSingleArray(float[] value) => IPropertyValueStaticsMethods.CreateSingleArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateDoubleArray(double[] value) => IPropertyValueStaticsMethods.CreateDoubleArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateChar16Array(char[] value) => IPropertyValueStaticsMethods.CreateChar16Array(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateBooleanArray(bool[] value) => IPropertyValueStaticsMethods.CreateBooleanArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// String and object arrays are passed the same way; their elements are not converted one
        /// at a time in this class.
        /// </summary>
        public static object CreateStringArray(string[] value) => IPropertyValueStaticsMethods.CreateStringArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateInspectableArray(object[] value) => IPropertyValueStaticsMethods.CreateInspectableArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// Guid, date-time and time-span arrays use the same managed element types as their
        /// single-value overloads.
        /// </summary>
        public static object CreateGuidArray(global::System.Guid[] value) => IPropertyValueStaticsMethods.CreateGuidArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateDateTimeArray(global::System.DateTimeOffset[] value) => IPropertyValueStaticsMethods.CreateDateTimeArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateTimeSpanArray(global::System.TimeSpan[] value) => IPropertyValueStaticsMethods.CreateTimeSpanArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        /// <summary>
        /// The struct-array overloads end the list. Like every method here, they read the shared
        /// statics reference and return object.
        /// </summary>
        public static object CreatePointArray(global::Windows.Foundation.Point[] value) => IPropertyValueStaticsMethods.CreatePointArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateSizeArray(global::Windows.Foundation.Size[] value) => IPropertyValueStaticsMethods.CreateSizeArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
        public static object CreateRectArray(global::Windows.Foundation.Rect[] value) => IPropertyValueStaticsMethods.CreateRectArray(_objRef_global__Windows_Foundation_IPropertyValueStatics, value);
    }
}
