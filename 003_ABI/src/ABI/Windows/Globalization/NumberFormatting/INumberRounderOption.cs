/*
 * Carries the NumberRounder property, which holds a rounder object, across the native/managed
 * boundary. Native callers use the stdcall put and get methods. These convert between an interface
 * pointer and a managed INumberRounder with MarshalInterface, and return 0 or an HRESULT. Managed
 * callers reach the explicit property, which forwards the object reference for this interface to
 * INumberRounderOptionMethods.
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

    [Guid("3B088433-646F-4EFE-8D48-66EB2E49E736")]
    [DynamicInterfaceCastableImplementation]
    internal unsafe interface INumberRounderOption : global::Windows.Globalization.NumberFormatting.INumberRounderOption
    {
        /// <summary>
        /// Static pointer that INumberRounderOptionMethods.AbiToProjectionVftablePtr returns on
        /// each read.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// The incoming pointer is turned into a managed INumberRounder by MarshalInterface.FromAbi
        /// before the setter runs. The conversion is inside the try, so a failed conversion returns
        /// an HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_NumberRounder_1(IntPtr thisPtr, IntPtr value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounderOption>(thisPtr).NumberRounder = MarshalInterface<global::Windows.Globalization.NumberFormatting.INumberRounder>.FromAbi(value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The managed rounder is converted back to an interface pointer with
        /// MarshalInterface.FromManaged. *value is nulled first, so a failure returns no pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_get_NumberRounder_0(IntPtr thisPtr, IntPtr* value)
        {
            global::Windows.Globalization.NumberFormatting.INumberRounder __value = default;
            *value = default;

            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Globalization.NumberFormatting.INumberRounderOption>(thisPtr).NumberRounder;
                *value = MarshalInterface<global::Windows.Globalization.NumberFormatting.INumberRounder>.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Both accessors look up this interface's object reference on each call and forward to
        /// INumberRounderOptionMethods.
        /// </summary>
        global::Windows.Globalization.NumberFormatting.INumberRounder global::Windows.Globalization.NumberFormatting.INumberRounderOption.NumberRounder
        {
            get
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounderOption).TypeHandle);
                return INumberRounderOptionMethods.get_NumberRounder(thisPtr);
            }
            set
            {
                var thisPtr = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Globalization.NumberFormatting.INumberRounderOption).TypeHandle);
                INumberRounderOptionMethods.set_NumberRounder(thisPtr, value);
            }
        }
    }
}
