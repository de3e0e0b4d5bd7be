/*
 * Bridges the indexable-content interface between native callers and managed objects in both
 * directions. The static callbacks are entry points that native code calls with a COM this
 * pointer. Each one finds the managed object with FindObject, reads or writes one property, and
 * converts the value across the boundary. Any exception becomes recorded error info plus a failing
 * HRESULT, and success returns 0. The explicit property implementations run the other way: when
 * managed code calls this interface on a native-backed object, they fetch that object's reference
 * for the interface and hand the call to IIndexableContentMethods.
 */
#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value 'null'
#nullable enable
using WinRT;

namespace ABI.Windows.Storage.Search
{
    /// <summary>
    /// The runtime uses this interface's member bodies to answer casts on objects that implement
    /// IDynamicInterfaceCastable. The Guid attribute gives the interface identifier the runtime
    /// associates with it.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementation]
    [global::System.Runtime.InteropServices.Guid("CCF1A05F-D4B5-483A-B06E-E0DB1EC420E4")]
    internal interface IIndexableContent : global::Windows.Storage.Search.IIndexableContent
    {
        public static readonly nint AbiToProjectionVftablePtr;
        /// <summary>
        /// Setter callback for Id. The string handle is converted to a managed string inside the
        /// try, so a failure in the object lookup, the conversion or the setter itself comes back
        /// as an HRESULT. No exception leaves this UnmanagedCallersOnly method into native code.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_put_Id_1(global::System.IntPtr thisPtr, global::System.IntPtr value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).Id = MarshalString.FromAbi(value);
            }
            catch (global::System.Exception __exception__)
            {
                // Error info is stored before the HRESULT is computed, so a native caller that
                // sees the failing code can then ask for the details.
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            // 0 is S_OK; it is reached only when the lookup, the conversion and the assignment all
            // completed.
            return 0;
        }
        /// <summary>
        /// Getter callback for Id. The converted string handle is written through the caller's out
        /// pointer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Id_0(global::System.IntPtr thisPtr, global::System.IntPtr* value)
        {
            // The out slot is cleared before the try. If the lookup, the getter or the conversion
            // throws, the caller gets a null handle next to the failing HRESULT rather than
            // whatever the pointer held before.
            global::System.String __value = default;
            *value = default;
            try
            {
                // The managed value is read first and converted second. A null Id goes to
                // MarshalString.FromManaged as it is.
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).Id;
                *value = MarshalString.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Properties_2(global::System.IntPtr thisPtr, global::System.IntPtr* value)
        {
            // This runs before the try, so the IMap<String, Object> instantiation is prepared
            // before the Properties dictionary is marshaled. An exception here is not caught and
            // turned into an HRESULT by the handler below.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_IMap_2_String__object.EnsureInitialized();
            global::System.Collections.Generic.IDictionary<global::System.String, global::System.Object> __value = default;
            *value = default;
            try
            {
                // Properties has only this getter callback and no put callback. Native code
                // receives the dictionary as an interface pointer produced by MarshalInterface.
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).Properties;
                *value = MarshalInterface<global::System.Collections.Generic.IDictionary<global::System.String, global::System.Object>>.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Setter callback for Stream. The incoming interface pointer is turned into a managed
        /// IRandomAccessStream before the assignment, all inside the try.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_put_Stream_4(global::System.IntPtr thisPtr, global::System.IntPtr value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).Stream = MarshalInterface<global::Windows.Storage.Streams.IRandomAccessStream>.FromAbi(value);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Stream_3(global::System.IntPtr thisPtr, global::System.IntPtr* value)
        {
            // As with the other getters, the out pointer is zeroed up front, so a failure never
            // leaves a stale stream pointer behind.
            global::Windows.Storage.Streams.IRandomAccessStream __value = default;
            *value = default;
            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).Stream;
                *value = MarshalInterface<global::Windows.Storage.Streams.IRandomAccessStream>.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Setter callback for StreamContentType. It follows the same pattern as the Id setter:
        /// convert the string handle, assign it, and map failures to an HRESULT.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_put_StreamContentType_6(global::System.IntPtr thisPtr, global::System.IntPtr value)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).StreamContentType = MarshalString.FromAbi(value);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "Runtime availability is assumed")]
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_StreamContentType_5(global::System.IntPtr thisPtr, global::System.IntPtr* value)
        {
            // Reads StreamContentType and returns it as a string handle, with the out slot cleared
            // first, as in the Id getter.
            global::System.String __value = default;
            *value = default;
            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.Search.IIndexableContent>(thisPtr).StreamContentType;
                *value = MarshalString.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Projection side. GetObjectReferenceForType fetches the reference for this interface from
        /// the object being cast, and IIndexableContentMethods makes the native call with it. The
        /// lookup is repeated on every get and set instead of being stored.
        /// </summary>
        unsafe global::System.String global::Windows.Storage.Search.IIndexableContent.Id
        {
            get
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                return ABI.Windows.Storage.Search.IIndexableContentMethods.get_Id(_obj);
            }
            set
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                ABI.Windows.Storage.Search.IIndexableContentMethods.set_Id(_obj, value);
            }
        }
        /// <summary>
        /// Read-only, matching the getter-only Properties callback above.
        /// </summary>
        unsafe global::System.Collections.Generic.IDictionary<global::System.String, global::System.Object> global::Windows.Storage.Search.IIndexableContent.Properties
        {
            get
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                return ABI.Windows.Storage.Search.IIndexableContentMethods.get_Properties(_obj);
            }
        }
        /// <summary>
        /// Stream is forwarded the same way as Id, with one reference lookup per access.
        /// </summary>
        unsafe global::Windows.Storage.Streams.IRandomAccessStream global::Windows.Storage.Search.IIndexableContent.Stream
        {
            get
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                return ABI.Windows.Storage.Search.IIndexableContentMethods.get_Stream(_obj);
            }
            set
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                ABI.Windows.Storage.Search.IIndexableContentMethods.set_Stream(_obj, value);
            }
        }
        /// <summary>
        /// StreamContentType forwards both accessors to the helper methods with a fresh reference
        /// lookup each time.
        /// </summary>
        unsafe global::System.String global::Windows.Storage.Search.IIndexableContent.StreamContentType
        {
            get
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                return ABI.Windows.Storage.Search.IIndexableContentMethods.get_StreamContentType(_obj);
            }
            set
            {
                var _obj = ((global::WinRT.IWinRTObject) this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IIndexableContent).TypeHandle);
                ABI.Windows.Storage.Search.IIndexableContentMethods.set_StreamContentType(_obj, value);
            }
        }
    }
}
#pragma warning restore 0169
#pragma warning restore 0649
