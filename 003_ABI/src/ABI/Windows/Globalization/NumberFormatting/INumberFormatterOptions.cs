/*
 * Bridges the number formatter options interface between native Windows Runtime callers and
 * managed code, in both directions. Native callers come in through the stdcall Do_Abi_* methods.
 * Each one finds the managed object behind thisPtr, reads or writes one property, converts the
 * value to its native form and returns an HRESULT: 0 for success, or an error code with error info
 * when the property or the marshalling throws. Managed callers go the other way through the
 * explicit property implementations, which get the IWinRTObject's object reference for this
 * interface and hand it to the matching INumberFormatterOptionsMethods accessor. GeographicRegion,
 * Languages, ResolvedGeographicRegion and ResolvedLanguage are read-only on both paths, and the
 * other five properties have both getters and setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Foundation;
using WinRT;
namespace ABI.Windows.Globalization.NumberFormatting
{
    #nullable enable
    #pragma warning disable CS0649

    /// <summary>
    /// The Guid is the interface identifier this ABI type stands for.
    /// DynamicInterfaceCastableImplementation lets the runtime use these default members for an
    /// object that implements IDynamicInterfaceCastable and reports this interface, so a projected
    /// object can be cast to the public INumberFormatterOptions without a managed class
    /// implementing it.
    /// </summary>
    [Guid("80332D21-AEE1-4A39-BAA2-07ED8C96DAF6")]
    [DynamicInterfaceCastableImplementation]
    internal unsafe interface INumberFormatterOptions : global::Windows.Globalization.NumberFormatting.INumberFormatterOptions
    {
        /// <summary>
        /// Static per-interface pointer named for the native-to-managed vtable. The sibling Methods
        /// classes in this namespace, such as INumberParserMethods, read their interface's field of
        /// this name on each access rather than keeping their own copy.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Native setter entry point. UnmanagedCallersOnly with stdcall means it is reached only
        /// through a native function pointer, so failures must come back as a return code, not an
        /// exception. Any throw from the lookup or the setter is recorded and turned into the
        /// returned HRESULT. The int arrives by value and is assigned as it is, with no range check
        /// in this method.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_FractionDigits_5(IntPtr thisPtr, int value)
        {
            try
            {
                // FindObject maps the native this pointer back to the managed object it wraps,
                // typed as the public interface, and the setter runs on that object.
                ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).FractionDigits = value;
            }
            catch (Exception __exception__)
            {
                // SetErrorInfo runs before the HRESULT is computed so that the native caller can
                // fetch details for this same failure.
                ExceptionHelpers.SetErrorInfo(__exception__);
                // The exception's own HRESULT is returned in place of 0, which tells the caller
                // the property was not set.
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            // 0 is S_OK, the success code every Do_Abi_* method here returns when no exception was
            // thrown.
            return 0;
        }

        /// <summary>
        /// Native getter: writes FractionDigits into the caller's int slot and returns 0, or
        /// returns an error HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_FractionDigits_4(IntPtr thisPtr, int* value)
        {
            // *value is zeroed before the try, so after any failure the caller's out slot holds 0
            // rather than whatever it held before the call.
            int __value = default;
            *value = default;

            try
            {
                // The value is copied to the out slot only after the getter returns, so a throwing
                // getter leaves the zero in place.
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).FractionDigits;
                *value = __value;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Returns the region as a native string. The managed string from the getter is converted
        /// with MarshalString.FromManaged, and the resulting handle is written to *value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_GeographicRegion_1(IntPtr thisPtr, IntPtr* value)
        {
            // *value starts as a null handle, so a failure in the getter or the conversion returns
            // an error code with nothing in the out slot.
            string __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).GeographicRegion;
                *value = MarshalString.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same shape as the FractionDigits setter: the int is passed straight to IntegerDigits,
        /// and exceptions become the HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_IntegerDigits_3(IntPtr thisPtr, int value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).IntegerDigits = value;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Native getter for IntegerDigits. The out slot is cleared to 0 first, then filled only if
        /// the getter succeeds.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_IntegerDigits_2(IntPtr thisPtr, int* value)
        {
            int __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).IntegerDigits;
                *value = __value;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Booleans cross the boundary as a byte, and any nonzero byte counts as true. So 1 and 255
        /// both set the property to true, and only 0 sets it to false.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_IsDecimalPointAlwaysDisplayed_9(IntPtr thisPtr, byte value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).IsDecimalPointAlwaysDisplayed = value != 0;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The bool goes back as exactly 1 for true or 0 for false, never as any other nonzero
        /// byte. The out slot is cleared to 0 first.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_IsDecimalPointAlwaysDisplayed_8(IntPtr thisPtr, byte* value)
        {
            bool __value = default;
            *value = default;

            try
            {
                // The conditional maps the managed bool to 1 or 0 so native code gets a canonical
                // value.
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).IsDecimalPointAlwaysDisplayed;
                *value = (byte)(__value ? 1 : 0);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same byte rule as IsDecimalPointAlwaysDisplayed: nonzero sets IsGrouped to true, and 0
        /// sets it to false.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_IsGrouped_7(IntPtr thisPtr, byte value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).IsGrouped = value != 0;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Writes IsGrouped as 1 or 0 into the caller's byte; the slot stays 0 if the lookup or
        /// getter throws.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_IsGrouped_6(IntPtr thisPtr, byte* value)
        {
            bool __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).IsGrouped;
                *value = (byte)(__value ? 1 : 0);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Returns the list of language tags as a native interface pointer, made by
        /// MarshalInterface from the managed IReadOnlyList of strings.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_Languages_0(IntPtr thisPtr, IntPtr* value)
        {
            // This readies the generic IVectorView of String instantiation the list is exposed
            // through. It runs first, before the out slot is cleared and outside the try block.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IVectorView_1_String.EnsureInitialized();

            IReadOnlyList<string> __value = default;
            *value = default;

            try
            {
                // The list is taken from the managed object as it is; the conversion to an
                // interface pointer happens on the next step, inside the same try.
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).Languages;
                *value = MarshalInterface<IReadOnlyList<string>>.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The incoming native string handle is converted to a managed string with
        /// MarshalString.FromAbi before the setter runs. The conversion is inside the try, so a
        /// conversion failure also comes back as an HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_NumeralSystem_11(IntPtr thisPtr, IntPtr value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).NumeralSystem = MarshalString.FromAbi(value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Returns NumeralSystem as a native string handle from MarshalString.FromManaged. The
        /// handle is null if anything throws.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_NumeralSystem_10(IntPtr thisPtr, IntPtr* value)
        {
            string __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).NumeralSystem;
                *value = MarshalString.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Read-only native getter: there is no put entry for ResolvedGeographicRegion, and the
        /// value is returned as a native string handle.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_ResolvedGeographicRegion_13(IntPtr thisPtr, IntPtr* value)
        {
            string __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).ResolvedGeographicRegion;
                *value = MarshalString.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Read-only native getter for ResolvedLanguage. It works the same way as
        /// ResolvedGeographicRegion, with a null handle on failure.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_ResolvedLanguage_12(IntPtr thisPtr, IntPtr* value)
        {
            string __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberFormatterOptions>(thisPtr).ResolvedLanguage;
                *value = MarshalString.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed-side implementation used when a projected object is cast to the public
        /// interface. Each accessor casts this to IWinRTObject, which throws InvalidCastException
        /// for any other object, gets the object reference for this interface's type handle, and
        /// forwards to INumberFormatterOptionsMethods.
        /// </summary>
        int global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.FractionDigits
        {
            get
            {
                // The object reference is looked up again on every get and set; nothing is stored
                // on the interface between calls.
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_FractionDigits(thisPtr);
            }
            set
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                INumberFormatterOptionsMethods.set_FractionDigits(thisPtr, value);
            }
        }

        /// <summary>
        /// Getter only, matching the native side, which has no put entry for GeographicRegion.
        /// </summary>
        string global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.GeographicRegion
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_GeographicRegion(thisPtr);
            }
        }

        /// <summary>
        /// Forwards both accessors for IntegerDigits to INumberFormatterOptionsMethods, after the
        /// same per-call object reference lookup.
        /// </summary>
        int global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.IntegerDigits
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_IntegerDigits(thisPtr);
            }
            set
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                INumberFormatterOptionsMethods.set_IntegerDigits(thisPtr, value);
            }
        }

        /// <summary>
        /// The managed bool is handed to INumberFormatterOptionsMethods as it is.
        /// </summary>
        bool global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.IsDecimalPointAlwaysDisplayed
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_IsDecimalPointAlwaysDisplayed(thisPtr);
            }
            set
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                INumberFormatterOptionsMethods.set_IsDecimalPointAlwaysDisplayed(thisPtr, value);
            }
        }

        /// <summary>
        /// IsGrouped forwards get and set the same way as the other read-write properties.
        /// </summary>
        bool global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.IsGrouped
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_IsGrouped(thisPtr);
            }
            set
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                INumberFormatterOptionsMethods.set_IsGrouped(thisPtr, value);
            }
        }

        /// <summary>
        /// Read-only list of languages, returned as given by
        /// INumberFormatterOptionsMethods.get_Languages.
        /// </summary>
        IReadOnlyList<string> global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.Languages
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_Languages(thisPtr);
            }
        }

        /// <summary>
        /// NumeralSystem is read-write on the managed path, just as it is on the native path.
        /// </summary>
        string global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.NumeralSystem
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_NumeralSystem(thisPtr);
            }
            set
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                INumberFormatterOptionsMethods.set_NumeralSystem(thisPtr, value);
            }
        }

        /// <summary>
        /// Read-only on both paths; forwards to get_ResolvedGeographicRegion.
        /// </summary>
        string global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.ResolvedGeographicRegion
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_ResolvedGeographicRegion(thisPtr);
            }
        }

        /// <summary>
        /// Read-only on both paths; forwards to get_ResolvedLanguage.
        /// </summary>
        string global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.ResolvedLanguage
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatterOptions).TypeHandle);
                return INumberFormatterOptionsMethods.get_ResolvedLanguage(thisPtr);
            }
        }
    }
}
