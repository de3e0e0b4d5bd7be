/*
 * Carries the vector-changed event arguments across the native boundary in both directions. The
 * two Do_Abi getters are stdcall entry points for native callers. Each looks up the managed object
 * behind the native this pointer, writes the property to the caller's out pointer, and turns any
 * exception into an HRESULT. The explicit property implementations go the other way: they fetch
 * this interface's object reference from the wrapped native object and read the value through the
 * IVectorChangedEventArgsMethods helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using WinRT;

namespace ABI.Windows.Foundation.Collections
{
    internal static class IVectorChangedEventArgsMethods
    {
        public static nint AbiToProjectionVftablePtr => ABI.Windows.Foundation.Collections.IVectorChangedEventArgs.AbiToProjectionVftablePtr;
    }

    [global::System.Runtime.InteropServices.GuidAttribute("575933DF-34FE-4480-AF15-07691F3D5D9B")]
    [DynamicInterfaceCastableImplementation]
    internal interface IVectorChangedEventArgs : global::Windows.Foundation.Collections.IVectorChangedEventArgs
    {
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// The out value is zeroed before the lookup so a failing call still leaves a defined
        /// value. The method returns 0 on success; a thrown exception is recorded as error info and
        /// returned as its HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_get_CollectionChange_0(
            IntPtr thisPtr,
            global::Windows.Foundation.Collections.CollectionChange* value)
        {
            global::Windows.Foundation.Collections.CollectionChange __value = default(global::Windows.Foundation.Collections.CollectionChange);
            *value = default;

            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Foundation.Collections.IVectorChangedEventArgs>(thisPtr).CollectionChange;
                *value = __value;
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same contract as the CollectionChange getter, but for the uint index; after a failure
        /// the caller finds 0 in the out slot.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Index_1(
            IntPtr thisPtr,
            uint* value)
        {
            uint __value = default;
            *value = default;

            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Foundation.Collections.IVectorChangedEventArgs>(thisPtr).Index;
                *value = __value;
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        global::Windows.Foundation.Collections.CollectionChange global::Windows.Foundation.Collections.IVectorChangedEventArgs.CollectionChange
        {
            get
            {
                // The object reference is looked up by the interface's type handle on every access
                // rather than stored, then passed to the static getter.
                var _objRef_Windows_Foundation_Collections_IVectorChangedEventArgs = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Foundation.Collections.IVectorChangedEventArgs).TypeHandle);
                return IVectorChangedEventArgsMethods.get_CollectionChange(_objRef_Windows_Foundation_Collections_IVectorChangedEventArgs);
            }
        }

        uint global::Windows.Foundation.Collections.IVectorChangedEventArgs.Index
        {
            get
            {
                var _objRef_Windows_Foundation_Collections_IVectorChangedEventArgs = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Foundation.Collections.IVectorChangedEventArgs).TypeHandle);
                return IVectorChangedEventArgsMethods.get_Index(_objRef_Windows_Foundation_Collections_IVectorChangedEventArgs);
            }
        }
    }
}
