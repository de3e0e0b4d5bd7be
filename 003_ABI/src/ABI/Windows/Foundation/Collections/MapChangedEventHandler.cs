/*
 * Marshals the generic map-changed delegate between managed code and native WinRT delegates. The
 * generic static class computes the parameterized interface ID for each K, V pair. It registers
 * CreateRcw so that native delegate pointers become managed delegates whose target is a
 * NativeDelegateWrapper. It also supplies the single-value and array marshaling helpers.
 * Do_Abi_Invoke is the native-to-managed call path. The MapChangedEventHandlerMethods classes
 * build and publish, at most once per K, V pair, a native vtable with an invoke slot, and that
 * pointer is copied back into the generic class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Threading;
using WinRT;
using WinRT.Interop;

namespace ABI.Windows.Foundation.Collections
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Guid("179517F3-94EE-41F8-BDDC-768A895544F3")]
    internal static partial class MapChangedEventHandler<
        K,
        V>
{
        /// <summary>
        /// Derived from the closed delegate type, so each K, V instantiation has its own IID, which
        /// the IID property returns.
        /// </summary>
        public static readonly global::System.Guid PIID;
        public static global::System.Guid IID => PIID;

        /// <summary>
        /// Zero until a vtable is published; it is set by the static constructor when dynamic code
        /// is not compiled, or by a successful TryInitCCWVtable.
        /// </summary>
        public static nint AbiToProjectionVftablePtr;

        static MapChangedEventHandler()
        {
            PIID = GuidGenerator.CreateIID(typeof(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>));
            // Reading the Methods pointer runs that class's static constructor first, which
            // registers this class as the delegate's helper type. The value read is still zero if
            // InitCcw has not yet succeeded. With dynamic code compiled, the invoke delegate is
            // built instead. The factory registration below runs in both cases.
            if (!RuntimeFeature.IsDynamicCodeCompiled)
            {
                AbiToProjectionVftablePtr = ABI.Windows.Foundation.Collections.MapChangedEventHandlerMethods<K, V>.AbiToProjectionVftablePtr;
            }
            else
            {
                AbiInvokeDelegate = CreateAbiInvokeDelegate();
            }

            ComWrappersSupport.RegisterDelegateFactory(typeof(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>), CreateRcw);
        }

        public static Delegate AbiInvokeDelegate { get; }

        /// <summary>
        /// A null delegate yields a null reference without reaching the marshaler; CreateMarshaler2
        /// has no such check and passes null on.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(
            global::Windows.Foundation.Collections.MapChangedEventHandler<K, V> managedDelegate) => (managedDelegate is not null) ? MarshalDelegate.CreateMarshaler(managedDelegate, IID, true) : null;
        public static ObjectReferenceValue CreateMarshaler2(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V> managedDelegate)
        {
            return MarshalDelegate.CreateMarshaler2(managedDelegate, IID, true);
        }

        public static nint GetAbi(IObjectReference value)
            => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.GetAbi(value);

        public static global::Windows.Foundation.Collections.MapChangedEventHandler<K, V> FromAbi(nint nativeDelegate)
        {
            return MarshalDelegate.FromAbi<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>(nativeDelegate);
        }

        /// <summary>
        /// The native pointer is wrapped as an IUnknown object reference for this PIID. The wrapper
        /// becomes the new delegate's target, so IWinRTObject lookups on that target reach the
        /// native delegate.
        /// </summary>
        unsafe public static global::Windows.Foundation.Collections.MapChangedEventHandler<K, V> CreateRcw(nint ptr)
        {
            return new global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>(new NativeDelegateWrapper(
                global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface<global::WinRT.Interop.IUnknownVftbl>(ptr, IID)
            ).Invoke);
        }

        /// <summary>
        /// Returns the raw pointer detached from the temporary marshaler value; DisposeAbi is the
        /// matching release helper.
        /// </summary>
        public unsafe static nint FromManaged(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V> managedDelegate) => CreateMarshaler2(managedDelegate).Detach();

        public unsafe static void DisposeMarshaler(IObjectReference value)
        {
            MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.DisposeMarshaler(value);
        }

        public static void DisposeAbi(nint abi) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.DisposeAbi(abi);

        /// <summary>
        /// The array helpers give MarshalInterfaceHelper per-element callbacks: CreateMarshaler2 or
        /// FromManaged going out, FromAbi coming in.
        /// </summary>
        public static MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.MarshalerArray CreateMarshalerArray(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>[] array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.GetAbiArray(box);
        public static global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>[] FromAbiArray(object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>[] array, object box) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.CopyAbiArray(array, box, FromAbi);
        public static (int length, nint data) FromManagedArray(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>[] array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.FromManagedArray(array, (o) => FromManaged(o));
        public static void DisposeMarshalerArray(MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.MarshalerArray array) => MarshalInterfaceHelper<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.DisposeMarshalerArray(array);
        public static void DisposeAbiArray(object box) => MarshalInspectable<object>.DisposeAbiArray(box);

        /// <summary>
        /// Finds the managed delegate from thisPtr, converts the sender and event pointers to their
        /// projected interfaces, and invokes it. Any exception becomes error info plus its HRESULT,
        /// and 0 is returned only when the invocation completes.
        /// </summary>
        unsafe static private int Do_Abi_Invoke(IntPtr thisPtr, IntPtr sender, IntPtr @event)
        {
            try
            {
                global::WinRT.ComWrappersSupport.FindObject<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>(thisPtr).Invoke(MarshalInterface<global::Windows.Foundation.Collections.IObservableMap<K, V>>.FromAbi(sender), MarshalInterface<global::Windows.Foundation.Collections.IMapChangedEventArgs<K>>.FromAbi(@event));
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        private sealed partial class NativeDelegateWrapper : IDynamicInterfaceCastable, IWinRTObject, IUnmanagedVirtualMethodTableProvider
        {
            /// <summary>
            /// The wrapper holds the native delegate reference given at construction and reports it
            /// as its native object.
            /// </summary>
            private readonly WinRT.ObjectReference<WinRT.Interop.IUnknownVftbl> _nativeDelegate;
            /// <summary>
            /// Both caches start null and are created on first use; volatile lets readers on other
            /// threads see a cache another thread has published.
            /// </summary>
            private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, IObjectReference> _queryInterfaceCache;
            private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
            public NativeDelegateWrapper(WinRT.ObjectReference<WinRT.Interop.IUnknownVftbl> nativeDelegate)
            {
                _nativeDelegate = nativeDelegate;
            }
            IObjectReference IWinRTObject.NativeObject => _nativeDelegate;
            bool IWinRTObject.HasUnwrappableNativeObject => true;
            private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, IObjectReference> MakeQueryInterfaceCache()
            {
                // CompareExchange installs a new dictionary only while the field is null. Threads
                // racing here all return the one that won, and the extra dictionaries are
                // discarded.
                global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
                return _queryInterfaceCache;
            }

            global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, IObjectReference> IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();

            private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
            {
                global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
                return _additionalTypeData;
            }

            global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        }
    }

    internal static class MapChangedEventHandlerMethods<K, V>
    {
        private static nint abiToProjectionVftablePtr;
        internal static nint AbiToProjectionVftablePtr => abiToProjectionVftablePtr;

        static MapChangedEventHandlerMethods()
        {
            ComWrappersSupport.RegisterHelperType(typeof(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>), typeof(global::ABI.Windows.Foundation.Collections.MapChangedEventHandler<K, V>));
        }

        internal static bool TryInitCCWVtable(nint ptr)
        {
            // Only the first call made while the stored pointer is zero succeeds; later calls
            // return false and the first vtable stays. The winner copies the pointer into the
            // generic class, then registers the delegate's exposed interfaces with the PIID mapped
            // to this vtable.
            bool success = Interlocked.CompareExchange(ref abiToProjectionVftablePtr, ptr, IntPtr.Zero) == IntPtr.Zero;
            if (success)
            {
                global::ABI.Windows.Foundation.Collections.MapChangedEventHandler<K, V>.AbiToProjectionVftablePtr = abiToProjectionVftablePtr;
                global::WinRT.ComWrappersSupport.RegisterComInterfaceEntries(typeof(global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>), global::WinRT.DelegateTypeDetails<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>.GetExposedInterfaces(new ComWrappers.ComInterfaceEntry
{
    IID = global::ABI.Windows.Foundation.Collections.MapChangedEventHandler<K, V>.PIID,
    Vtable = abiToProjectionVftablePtr
}));
            }
            return success;
        }
    }

    internal static class MapChangedEventHandlerMethods<K, KAbi, V, VAbi>
        where KAbi: unmanaged
        where VAbi: unmanaged
    {
        /// <summary>
        /// Builds a vtable of the three IUnknown slots followed by one invoke slot. In a 64-bit
        /// process that is 3 × 8 + 8 = 32 bytes, and index 3 is the fourth pointer, at offset 24.
        /// </summary>
        unsafe public static bool InitCcw(
            delegate* unmanaged[Stdcall]<IntPtr, IntPtr, IntPtr, int> invoke)
        {
            // Two threads can both pass this check and both allocate, which is why the
            // TryInitCCWVtable result is still tested below.
            if (ABI.Windows.Foundation.Collections.MapChangedEventHandlerMethods<K, V>.AbiToProjectionVftablePtr != default)
            {
                return false;
            }

            IntPtr ThisPtr = (IntPtr)NativeMemory.AllocZeroed((nuint)(sizeof(global::WinRT.Interop.IUnknownVftbl) + sizeof(IntPtr)));
            *(global::WinRT.Interop.IUnknownVftbl*)ThisPtr = global::WinRT.Interop.IUnknownVftbl.AbiToProjectionVftbl;
            ((delegate* unmanaged[Stdcall]<IntPtr, IntPtr, IntPtr, int>*)ThisPtr)[3] = invoke;

            if (!ABI.Windows.Foundation.Collections.MapChangedEventHandlerMethods<K, V>.TryInitCCWVtable(ThisPtr))
            {
                // The losing thread frees the table it built, so only the published one stays
                // allocated.
                NativeMemory.Free((void*)ThisPtr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Variant for arguments that are already managed objects; unlike Do_Abi_Invoke there is no
        /// catch, so exceptions reach the caller.
        /// </summary>
        public static unsafe void Abi_Invoke(IntPtr thisPtr, global::Windows.Foundation.Collections.IObservableMap<K, V> sender, global::Windows.Foundation.Collections.IMapChangedEventArgs<K> @event)
        {
            global::WinRT.ComWrappersSupport.FindObject<global::Windows.Foundation.Collections.MapChangedEventHandler<K, V>>(thisPtr).Invoke(sender, @event);
        }
    }
}
