/*
 * Connects the WinRT data-reader interface to managed code in both directions. Managed callers
 * holding a wrapper for a native reader reach it through the explicit interface members, which
 * look up the object reference for the reader type and forward to the static IDataReaderMethods
 * helpers. Native callers reach a managed reader through the static UnmanagedCallersOnly entry
 * points. Each entry point maps the incoming pointer back to the managed object, runs the matching
 * member, writes the result through an out pointer and turns any exception into an HRESULT.
 * Neither path keeps anything between calls: every call repeats its own lookup.
 */
#pragma warning disable CS0169, CS0649, CS1066, CS8019, CS8305

#nullable enable

namespace ABI.Windows.Storage.Streams
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.InteropServices.Marshalling;
    using global::Windows.Storage.Streams;
    using global::WinRT;
    using global::WinRT.Interop;

    /// <summary>
    /// Holds default bodies for the members of the projected reader interface. The dynamic
    /// interface casting attribute lets a wrapper object that does not itself implement the
    /// interface be treated as one, with calls landing on these bodies. The Guid attribute ties the
    /// interface to its WinRT interface identifier.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementation]
    [global::System.Runtime.InteropServices.Guid("E2B50029-B4C1-4314-A4B8-FB813A2F275E")]
    internal interface IDataReader : global::Windows.Storage.Streams.IDataReader
    {
        /// <summary>
        /// Each member from here down to the properties looks up the native object reference keyed
        /// by the reader interface's type handle on every call and passes it to a static helper.
        /// These bodies hold no state of their own; the helper alone produces the result.
        /// </summary>
        byte global::Windows.Storage.Streams.IDataReader.ReadByte()
        {
            // The receiver is cast via object to IWinRTObject, so a receiver that does not
            // implement IWinRTObject throws InvalidCastException at this cast, before any helper
            // runs.
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadByte(_obj);
        }

        /// <summary>
        /// The caller's array goes to the helper along with the object reference. With no return
        /// value, any bytes read can only come back through this array, and its length is the only
        /// size passed.
        /// </summary>
        void global::Windows.Storage.Streams.IDataReader.ReadBytes(byte[] value)
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            IDataReaderMethods.ReadBytes(_obj, value);
        }

        /// <summary>
        /// length is forwarded unchanged as a uint, so sizes above int.MaxValue can still be
        /// requested here; the returned IBuffer is whatever the helper produces.
        /// </summary>
        global::Windows.Storage.Streams.IBuffer global::Windows.Storage.Streams.IDataReader.ReadBuffer(uint length)
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadBuffer(_obj, length);
        }

        /// <summary>
        /// Returns the helper's bool as is; the one-byte boolean form appears only on the native
        /// side below.
        /// </summary>
        bool global::Windows.Storage.Streams.IDataReader.ReadBoolean()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadBoolean(_obj);
        }

        /// <summary>
        /// The result is the projected System.Guid value returned by the helper.
        /// </summary>
        global::System.Guid global::Windows.Storage.Streams.IDataReader.ReadGuid()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadGuid(_obj);
        }

        /// <summary>
        /// The signed and unsigned integer reads from here through ReadUInt64 differ only in result
        /// width, from 2 bytes for Int16 to 8 bytes for the 64-bit forms.
        /// </summary>
        short global::Windows.Storage.Streams.IDataReader.ReadInt16()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadInt16(_obj);
        }

        int global::Windows.Storage.Streams.IDataReader.ReadInt32()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadInt32(_obj);
        }

        long global::Windows.Storage.Streams.IDataReader.ReadInt64()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadInt64(_obj);
        }

        ushort global::Windows.Storage.Streams.IDataReader.ReadUInt16()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadUInt16(_obj);
        }

        uint global::Windows.Storage.Streams.IDataReader.ReadUInt32()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadUInt32(_obj);
        }

        ulong global::Windows.Storage.Streams.IDataReader.ReadUInt64()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadUInt64(_obj);
        }

        /// <summary>
        /// The floating-point reads return float and double as the helper produces them, with no
        /// conversion in this body.
        /// </summary>
        float global::Windows.Storage.Streams.IDataReader.ReadSingle()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadSingle(_obj);
        }

        double global::Windows.Storage.Streams.IDataReader.ReadDouble()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadDouble(_obj);
        }

        /// <summary>
        /// codeUnitCount is passed through unchanged as an unsigned count; this body neither checks
        /// it against anything nor touches the returned string.
        /// </summary>
        string global::Windows.Storage.Streams.IDataReader.ReadString(uint codeUnitCount)
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadString(_obj, codeUnitCount);
        }

        /// <summary>
        /// Date and time results arrive as projected DateTimeOffset and TimeSpan values straight
        /// from the helper.
        /// </summary>
        global::System.DateTimeOffset global::Windows.Storage.Streams.IDataReader.ReadDateTime()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadDateTime(_obj);
        }

        global::System.TimeSpan global::Windows.Storage.Streams.IDataReader.ReadTimeSpan()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.ReadTimeSpan(_obj);
        }

        /// <summary>
        /// Returns the projected load operation without awaiting it, so the call completes as soon
        /// as the helper hands the operation back.
        /// </summary>
        global::Windows.Storage.Streams.DataReaderLoadOperation global::Windows.Storage.Streams.IDataReader.LoadAsync(uint count)
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.LoadAsync(_obj, count);
        }

        /// <summary>
        /// DetachBuffer and DetachStream each return the helper's result directly, as an IBuffer
        /// and an IInputStream respectively.
        /// </summary>
        global::Windows.Storage.Streams.IBuffer global::Windows.Storage.Streams.IDataReader.DetachBuffer()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.DetachBuffer(_obj);
        }

        global::Windows.Storage.Streams.IInputStream global::Windows.Storage.Streams.IDataReader.DetachStream()
        {
            var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
            return IDataReaderMethods.DetachStream(_obj);
        }

        /// <summary>
        /// The getter and the setter each do their own lookup, so reading and then assigning
        /// ByteOrder makes two lookups and two helper calls; no value is cached on the managed
        /// side.
        /// </summary>
        global::Windows.Storage.Streams.ByteOrder global::Windows.Storage.Streams.IDataReader.ByteOrder
        {
            get
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                return IDataReaderMethods.get_ByteOrder(_obj);
            }
            set
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                IDataReaderMethods.set_ByteOrder(_obj, value);
            }
        }

        /// <summary>
        /// Same separate get and set shape as ByteOrder; the options value is passed through
        /// without any check here.
        /// </summary>
        global::Windows.Storage.Streams.InputStreamOptions global::Windows.Storage.Streams.IDataReader.InputStreamOptions
        {
            get
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                return IDataReaderMethods.get_InputStreamOptions(_obj);
            }
            set
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                IDataReaderMethods.set_InputStreamOptions(_obj, value);
            }
        }

        /// <summary>
        /// Read-only: only a getter is defined, so this member gives no way to assign the length.
        /// </summary>
        uint global::Windows.Storage.Streams.IDataReader.UnconsumedBufferLength
        {
            get
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                return IDataReaderMethods.get_UnconsumedBufferLength(_obj);
            }
        }

        /// <summary>
        /// Getter and setter forward to separate helpers; an assigned encoding is passed on as
        /// given.
        /// </summary>
        global::Windows.Storage.Streams.UnicodeEncoding global::Windows.Storage.Streams.IDataReader.UnicodeEncoding
        {
            get
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                return IDataReaderMethods.get_UnicodeEncoding(_obj);
            }
            set
            {
                var _obj = ((IWinRTObject)(object)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Streams.IDataReader).TypeHandle);
                IDataReaderMethods.set_UnicodeEncoding(_obj, value);
            }
        }

        /// <summary>
        /// Public static readonly, so it can only be assigned during type initialization; the
        /// writer's helper class reads the field of the same name on the writer interface in the
        /// same way.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Native entry point, stdcall, callable only from unmanaged code as UnmanagedCallersOnly
        /// requires. The out slot is cleared before any work, so a failing call leaves the caller
        /// reading 0 instead of leftover memory; on success it receives the managed reader's
        /// unconsumed length.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_UnconsumedBufferLength_0(IntPtr thisPtr, uint* value)
        {
            // __value holds the result until the managed call returns; only then is it copied out.
            uint __value = default;
            *value = default;
            try
            {
                // FindObject maps thisPtr back to the managed reader that native code is calling
                // into; if that lookup or the getter throws, control jumps to the catch and *value
                // stays 0.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).UnconsumedBufferLength;
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                // The exception goes to SetErrorInfo first and is then converted to the HRESULT
                // that becomes the return value; every entry point below ends its catch the same
                // way.
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            // 0 is S_OK, the success HRESULT; it is returned only after the out slot has been
            // written.
            return 0;
        }

        /// <summary>
        /// Enums cross the boundary as 32-bit integers: the slot is cleared and written through an
        /// int pointer, so a value whose underlying number is 1 is stored as four bytes holding 1.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_UnicodeEncoding_1(IntPtr thisPtr, global::Windows.Storage.Streams.UnicodeEncoding* value)
        {
            // The local keeps the enum type; the cast to int happens only at the moment of
            // storing.
            global::Windows.Storage.Streams.UnicodeEncoding __value = default;
            *(int*)value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).UnicodeEncoding;
                *(int*)value = (int)__value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// A setter receives the enum by value and assigns it to the managed reader; there is no
        /// out slot, so only the returned HRESULT reports the outcome.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_put_UnicodeEncoding_2(IntPtr thisPtr, global::Windows.Storage.Streams.UnicodeEncoding value)
        {
            try
            {
                global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).UnicodeEncoding = value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Same int-sized write as the encoding getter: the managed ByteOrder is cast to int before
        /// it is stored, and a failure leaves the slot at 0.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_ByteOrder_3(IntPtr thisPtr, global::Windows.Storage.Streams.ByteOrder* value)
        {
            global::Windows.Storage.Streams.ByteOrder __value = default;
            *(int*)value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ByteOrder;
                *(int*)value = (int)__value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Assigns the incoming ByteOrder to the managed reader; an exception from the setter
        /// becomes the returned HRESULT.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_put_ByteOrder_4(IntPtr thisPtr, global::Windows.Storage.Streams.ByteOrder value)
        {
            try
            {
                global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ByteOrder = value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The options value is stored in its int form, so whatever bits the managed value carries
        /// pass through unchanged in the 32-bit slot.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_get_InputStreamOptions_5(IntPtr thisPtr, global::Windows.Storage.Streams.InputStreamOptions* value)
        {
            global::Windows.Storage.Streams.InputStreamOptions __value = default;
            *(int*)value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).InputStreamOptions;
                *(int*)value = (int)__value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Assigns the incoming options to the managed reader as received; this code does no
        /// validation.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_put_InputStreamOptions_6(IntPtr thisPtr, global::Windows.Storage.Streams.InputStreamOptions value)
        {
            try
            {
                global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).InputStreamOptions = value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Writes the single byte straight through the byte pointer once the read succeeds; on
        /// failure the byte stays 0.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadByte_7(IntPtr thisPtr, byte* value)
        {
            byte __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadByte();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The native array arrives as a length and a pointer. It is first copied into a managed
        /// array, the managed reader fills that array, and the contents are then copied back over
        /// the native memory so the caller sees the bytes read. With __valueSize 4, a four-element
        /// array is filled and four bytes are written back.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static int Do_Abi_ReadBytes_8(IntPtr thisPtr, int __valueSize, IntPtr value)
        {
            byte[] __value = global::WinRT.MarshalBlittable<byte>.FromAbiArray((__valueSize, value));
            try
            {
                global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadBytes(__value);
                // The copy back is needed because __value is a separate managed array; without it,
                // the reads would never reach native memory. If ReadBytes throws, this line is
                // skipped and the native buffer keeps its earlier content.
                global::WinRT.MarshalBlittable<byte>.CopyManagedArray(__value, value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The managed IBuffer result is converted to a native interface pointer with
        /// MarshalInterface before being stored; a failure leaves *buffer as zero.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadBuffer_9(IntPtr thisPtr, uint length, IntPtr* buffer)
        {
            global::Windows.Storage.Streams.IBuffer __buffer = default;
            *buffer = default;
            try
            {
                __buffer = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadBuffer(length);
                *buffer = global::WinRT.MarshalInterface<global::Windows.Storage.Streams.IBuffer>.FromManaged(__buffer);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The out slot is a byte, not a bool: true is stored as 1 and false as 0, matching the
        /// one-byte boolean of the WinRT ABI.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadBoolean_10(IntPtr thisPtr, byte* value)
        {
            bool __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadBoolean();
                *value = (__value ? (byte)1 : (byte)0);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Fixed-size numeric results such as this 16-bit value are blittable and copied directly
        /// into the slot; the entries through ReadDouble follow the same shape.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadInt16_12(IntPtr thisPtr, short* value)
        {
            short __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadInt16();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadInt32_13(IntPtr thisPtr, int* value)
        {
            int __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadInt32();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The 64-bit result fills all eight bytes of the slot, which were zeroed before the call.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadInt64_14(IntPtr thisPtr, long* value)
        {
            long __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadInt64();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadUInt16_15(IntPtr thisPtr, ushort* value)
        {
            ushort __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadUInt16();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadUInt32_16(IntPtr thisPtr, uint* value)
        {
            uint __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadUInt32();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The unsigned 64-bit value is copied bit for bit, so the full range up to ulong.MaxValue
        /// reaches the caller unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadUInt64_17(IntPtr thisPtr, ulong* value)
        {
            ulong __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadUInt64();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Floats and doubles are copied as raw values, so special values such as NaN pass through
        /// untouched.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadSingle_18(IntPtr thisPtr, float* value)
        {
            float __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadSingle();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadDouble_19(IntPtr thisPtr, double* value)
        {
            double __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadDouble();
                *value = __value;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The managed string is converted by MarshalString.FromManaged into a native string handle
        /// stored in *value; if ReadString throws, *value stays zero.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_ReadString_20(IntPtr thisPtr, uint codeUnitCount, IntPtr* value)
        {
            string __value = default;
            *value = default;
            try
            {
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).ReadString(codeUnitCount);
                *value = global::WinRT.MarshalString.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The managed load operation is converted with the ABI DataReaderLoadOperation marshaler,
        /// not the generic interface marshaler used for buffers and streams.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_LoadAsync_23(IntPtr thisPtr, uint count, IntPtr* operation)
        {
            global::Windows.Storage.Streams.DataReaderLoadOperation __operation = default;
            *operation = default;
            try
            {
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).LoadAsync(count);
                *operation = global::ABI.Windows.Storage.Streams.DataReaderLoadOperation.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Detaching returns the reader's buffer as a native IBuffer pointer; a failure leaves
        /// *buffer zero.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_DetachBuffer_24(IntPtr thisPtr, IntPtr* buffer)
        {
            global::Windows.Storage.Streams.IBuffer __buffer = default;
            *buffer = default;
            try
            {
                __buffer = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).DetachBuffer();
                *buffer = global::WinRT.MarshalInterface<global::Windows.Storage.Streams.IBuffer>.FromManaged(__buffer);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The detached input stream is marshaled as a native IInputStream pointer in the same way
        /// as buffers.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_DetachStream_25(IntPtr thisPtr, IntPtr* stream)
        {
            global::Windows.Storage.Streams.IInputStream __stream = default;
            *stream = default;
            try
            {
                __stream = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Streams.IDataReader>(thisPtr).DetachStream();
                *stream = global::WinRT.MarshalInterface<global::Windows.Storage.Streams.IInputStream>.FromManaged(__stream);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
}
