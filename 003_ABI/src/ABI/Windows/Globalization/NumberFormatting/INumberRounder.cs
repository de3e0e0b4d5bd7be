/*
 * Carries the number rounder interface across the native/managed boundary for six numeric types:
 * int, uint, long, ulong, float and double. Each stdcall Do_Abi_Round* method finds the managed
 * rounder behind thisPtr, calls the matching Round method, and writes the rounded value to the
 * caller's result slot. It returns 0, or the HRESULT of any exception. Values cross by value at
 * their native width, so no marshalling helper is involved. In the managed direction, the explicit
 * implementations forward the value and the object reference for this interface to
 * INumberRounderMethods.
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
    /// The Guid identifies the rounder interface, and DynamicInterfaceCastableImplementation lets a
    /// projected object be cast to the public INumberRounder and use these members.
    /// </summary>
    [Guid("5473C375-38ED-4631-B80C-EF34FC48B7F5")]
    [DynamicInterfaceCastableImplementation]
    internal unsafe interface INumberRounder : global::Windows.Globalization.NumberFormatting.INumberRounder
    {
        /// <summary>
        /// Static pointer that INumberRounderMethods.AbiToProjectionVftablePtr reads on every
        /// access rather than copying once.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Rounds an int for a native caller. *result is set to 0 before the try, so if FindObject
        /// or RoundInt32 throws, the caller gets an error HRESULT and a zero result instead of a
        /// stale value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_RoundInt32_0(IntPtr thisPtr, int value, int* result)
        {
            int __result = default;
            *result = default;

            try
            {
                // The rounded value is copied out only after RoundInt32 returns, with no
                // conversion or range check in between.
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounder>(thisPtr).RoundInt32(value);
                *result = __result;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same flow for uint: zeroed out slot, direct copy of the rounded value, and 0 or an
        /// HRESULT as the return.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_RoundUInt32_1(IntPtr thisPtr, uint value, uint* result)
        {
            uint __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounder>(thisPtr).RoundUInt32(value);
                *result = __result;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same flow for a 64-bit signed value, passed and returned at full width.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_RoundInt64_2(IntPtr thisPtr, long value, long* result)
        {
            long __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounder>(thisPtr).RoundInt64(value);
                *result = __result;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same flow for a 64-bit unsigned value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_RoundUInt64_3(IntPtr thisPtr, ulong value, ulong* result)
        {
            ulong __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounder>(thisPtr).RoundUInt64(value);
                *result = __result;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The float is passed and returned as a 32-bit value without widening to double, so the
        /// rounder sees the exact single-precision input the caller sent.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_RoundSingle_4(IntPtr thisPtr, float value, float* result)
        {
            float __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounder>(thisPtr).RoundSingle(value);
                *result = __result;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same flow for double; the out slot is cleared to 0.0 first.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_RoundDouble_5(IntPtr thisPtr, double value, double* result)
        {
            double __result = default;
            *result = default;

            try
            {
                __result = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounder>(thisPtr).RoundDouble(value);
                *result = __result;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed path: gets this interface's object reference on each call and returns whatever
        /// INumberRounderMethods.RoundInt32 returns.
        /// </summary>
        int global::Windows.Globalization.NumberFormatting.INumberRounder.RoundInt32(int value)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder).TypeHandle);
            return INumberRounderMethods.RoundInt32(thisPtr, value);
        }

        uint global::Windows.Globalization.NumberFormatting.INumberRounder.RoundUInt32(uint value)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder).TypeHandle);
            return INumberRounderMethods.RoundUInt32(thisPtr, value);
        }

        long global::Windows.Globalization.NumberFormatting.INumberRounder.RoundInt64(long value)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder).TypeHandle);
            return INumberRounderMethods.RoundInt64(thisPtr, value);
        }

        ulong global::Windows.Globalization.NumberFormatting.INumberRounder.RoundUInt64(ulong value)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder).TypeHandle);
            return INumberRounderMethods.RoundUInt64(thisPtr, value);
        }

        /// <summary>
        /// The float overload stays in single precision on the managed path as well, forwarding to
        /// INumberRounderMethods.RoundSingle.
        /// </summary>
        float global::Windows.Globalization.NumberFormatting.INumberRounder.RoundSingle(float value)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder).TypeHandle);
            return INumberRounderMethods.RoundSingle(thisPtr, value);
        }

        double global::Windows.Globalization.NumberFormatting.INumberRounder.RoundDouble(double value)
        {
            var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder).TypeHandle);
            return INumberRounderMethods.RoundDouble(thisPtr, value);
        }
    }
}
