/*
 * Connects the number parser interface across the native/managed boundary. Native callers use the
 * stdcall Do_Abi_Parse* methods. Each converts the native text to a managed string, calls
 * ParseInt, ParseUInt or ParseDouble on the managed object found for thisPtr, and hands back the
 * nullable result as an interface pointer along with an HRESULT. Managed callers of a projected
 * object reach the explicit implementations, which pass the text and the object reference for this
 * interface to INumberParserMethods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Foundation;
using WinRT;
namespace ABI.Windows.Globalization.NumberFormatting
{
    #nullable enable
    #pragma warning disable CS0649

    /// <summary>
    /// The Guid names the interface this ABI type stands for.
    /// DynamicInterfaceCastableImplementation lets a projected object answer a cast to the public
    /// INumberParser with these members.
    /// </summary>
    [Guid("E6659412-4A13-4A53-83A1-392FBE4CFF9F")]
    [DynamicInterfaceCastableImplementation]
    internal unsafe interface INumberParser : global::Windows.Globalization.NumberFormatting.INumberParser
    {
        /// <summary>
        /// Static pointer that INumberParserMethods.AbiToProjectionVftablePtr reads and returns on
        /// every access.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// The result is a Nullable of long, so it goes out as an IntPtr made by MarshalInterface
        /// rather than as a raw 64-bit value. *result is cleared first, so any failure leaves it
        /// zero.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_ParseInt_0(IntPtr thisPtr, IntPtr text, IntPtr* result)
        {
            global::System.Nullable<long> __result = default;
            *result = default;

            try
            {
                // The text handle is converted with MarshalString.FromAbi inside the try, so a
                // failed conversion also comes back as an error HRESULT.
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberParser>(thisPtr).ParseInt(MarshalString.FromAbi(text));
                *result = MarshalInterface<global::System.Nullable<long>>.FromManaged(__result);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same flow as ParseInt, with a Nullable of ulong boxed through MarshalInterface into the
        /// result pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_ParseUInt_1(IntPtr thisPtr, IntPtr text, IntPtr* result)
        {
            global::System.Nullable<ulong> __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberParser>(thisPtr).ParseUInt(MarshalString.FromAbi(text));
                *result = MarshalInterface<global::System.Nullable<ulong>>.FromManaged(__result);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same flow for ParseDouble; the nullable double is passed out as an interface pointer,
        /// not as a raw floating-point value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_ParseDouble_2(IntPtr thisPtr, IntPtr text, IntPtr* result)
        {
            global::System.Nullable<double> __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberParser>(thisPtr).ParseDouble(MarshalString.FromAbi(text));
                *result = MarshalInterface<global::System.Nullable<double>>.FromManaged(__result);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed path: forwards the text and this interface's object reference to
        /// INumberParserMethods.ParseInt, and returns its nullable result unchanged.
        /// </summary>
        global::System.Nullable<long> global::Windows.Globalization.NumberFormatting.INumberParser.ParseInt(string text)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberParser).TypeHandle);
            return INumberParserMethods.ParseInt(thisPtr, text);
        }

        global::System.Nullable<ulong> global::Windows.Globalization.NumberFormatting.INumberParser.ParseUInt(string text)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberParser).TypeHandle);
            return INumberParserMethods.ParseUInt(thisPtr, text);
        }

        /// <summary>
        /// ParseUInt and ParseDouble follow the same pattern; each fetches the object reference
        /// again on every call.
        /// </summary>
        global::System.Nullable<double> global::Windows.Globalization.NumberFormatting.INumberParser.ParseDouble(string text)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberParser).TypeHandle);
            return INumberParserMethods.ParseDouble(thisPtr, text);
        }
    }
}
