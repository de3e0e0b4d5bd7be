/*
 * Wraps a native Windows Runtime MemoryBuffer object in a managed class. The public constructor
 * gets a new native object from a statically cached activation factory and keeps its interface
 * reference in _inner. The internal constructor instead adopts a reference it is given. Member
 * calls go through _inner or through an IDisposable reference that is queried on first use.
 * Equality and hashing follow the native pointer, and native interface queries are forwarded to
 * the wrapped object.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using WinRT;
using WinRT.Interop;
using Windows.Foundation.Metadata;
using ABI.Windows.Foundation;

namespace Windows.Foundation
{
    [WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [WindowsRuntimeHelperType(typeof(global::ABI.Windows.Foundation.MemoryBuffer))]
    [global::ABI.Windows.Foundation.MemoryBufferRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Foundation.IMemoryBuffer))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed partial class MemoryBuffer : global::Windows.Foundation.IMemoryBuffer, IDisposable, ICustomQueryInterface, IWinRTObject, IDynamicInterfaceCastable, IUnmanagedVirtualMethodTableProvider, IEquatable<MemoryBuffer>
    {
        private nint ThisPtr => _inner == null ? ((IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

        private readonly global::WinRT.IObjectReference _inner = null;

        private volatile global::WinRT.IObjectReference ___objRef_global__System_IDisposable;
        private volatile ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> _queryInterfaceCache;
        private volatile ConcurrentDictionary<RuntimeTypeHandle, object> _additionalTypeData;
        private IObjectReference _objRef_global__Windows_Foundation_IMemoryBuffer => _inner;
        private IObjectReference Make___objRef_global__System_IDisposable()
        {
            // CompareExchange stores the queried reference only if the field is still null. A
            // thread that loses the race drops its own result, and the return reads the field
            // again, so every caller gets the one stored reference.
            global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__System_IDisposable, ((IWinRTObject)this).NativeObject.As<IUnknownVftbl>(global::ABI.System.IDisposableMethods.IID), null);
            return ___objRef_global__System_IDisposable;
        }
        private IObjectReference _objRef_global__System_IDisposable => ___objRef_global__System_IDisposable ?? Make___objRef_global__System_IDisposable();
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Foundation_IMemoryBufferFactory;
        private static IObjectReference _objRef_global__Windows_Foundation_IMemoryBufferFactory
        {
            get
            {
                var objRef = ___objRef_global__Windows_Foundation_IMemoryBufferFactory;
                // Reuses the cached factory only while it is non-null and valid in the calling
                // context; otherwise it fetches a fresh one and overwrites the static field. The
                // write is not locked, so racing threads may each fetch one, and the last
                // assignment is the one kept.
                return objRef is not null && objRef.IsInCurrentContext ? objRef : ___objRef_global__Windows_Foundation_IMemoryBufferFactory = ActivationFactory.Get("Windows.Foundation.MemoryBuffer", global::ABI.Windows.Foundation.IMemoryBufferFactoryMethods.IID);
            }
        }
        public MemoryBuffer(uint capacity)
        {
            nint ThisPtr = _IMemoryBufferFactoryMethods.Create(_objRef_global__Windows_Foundation_IMemoryBufferFactory, capacity);
            // The finally hands the raw pointer from Create to DisposeAbi whether or not wrapping
            // it throws.
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(ThisPtr, global::ABI.Windows.Foundation.IMemoryBufferMethods.IID, false);
            }
            finally
            {
                global::WinRT.MarshalInspectable<object>.DisposeAbi(ThisPtr);
            }
            // Must follow the assignment of _inner, because ThisPtr reads _inner to get the
            // pointer this instance is registered under.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, this.ThisPtr);
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        public static MemoryBuffer FromAbi(nint thisPtr)
        {
            // A zero pointer yields null rather than a wrapper.
            if (thisPtr == default) return default;
            return MarshalInspectable<MemoryBuffer>.FromAbi(thisPtr);
        }
        internal MemoryBuffer(global::WinRT.IObjectReference objRef) 
        {
            // Unlike the public constructor, this path neither registers the instance nor calls
            // ComWrappersHelper.Init. It only queries the given reference for the IMemoryBuffer
            // interface.
            _inner = objRef.As(global::ABI.Windows.Foundation.IMemoryBufferMethods.IID);
        }
        /// <summary>
        /// A null operand counts as IntPtr.Zero, so null == null is true. Two distinct wrappers
        /// over the same native pointer are equal.
        /// </summary>
        public static bool operator ==(MemoryBuffer x, MemoryBuffer y) => (x?.ThisPtr ?? IntPtr.Zero) == (y?.ThisPtr ?? IntPtr.Zero);
        public static bool operator !=(MemoryBuffer x, MemoryBuffer y) => !(x == y);
        public bool Equals(MemoryBuffer other) => this == other;
        public override bool Equals(object obj) => obj is MemoryBuffer other && this == other;
        /// <summary>
        /// Hashes the same pointer that == compares, keeping hash codes consistent with equality.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();

        bool IWinRTObject.HasUnwrappableNativeObject => true;
        IObjectReference IWinRTObject.NativeObject => _inner;
        private ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> MakeQueryInterfaceCache()
        {
            // Installs a new dictionary only if none exists yet; a losing thread's dictionary is
            // discarded and every caller reads back the stored one.
            global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        ConcurrentDictionary<RuntimeTypeHandle, IObjectReference> IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        private ConcurrentDictionary<RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }
        ConcurrentDictionary<RuntimeTypeHandle, object> IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();
        public global::Windows.Foundation.IMemoryBufferReference CreateReference() => IMemoryBufferMethods.CreateReference(_objRef_global__Windows_Foundation_IMemoryBuffer);
        /// <summary>
        /// The first call creates the IDisposable reference, and later calls reuse it.
        /// </summary>
        public void Dispose() => global::ABI.System.IDisposableMethods.Dispose(_objRef_global__System_IDisposable);
        private bool IsOverridableInterface(in Guid iid)
        {
            // Always false, so only the IInspectable test below decides the early return.
            return false;
        }

        CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out nint ppv)
        {
            // The out parameter must be assigned before the early return.
            ppv = default;
            // NotHandled for IInspectable leaves that interface to the runtime's default handling
            // instead of the wrapped object.
            if (IsOverridableInterface(in iid) || IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }
		    // Other interfaces are queried on the wrapped native object. A non-negative HRESULT
		    // from TryAs counts as success, with ppv holding the result.
		    return ((IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0 ? CustomQueryInterfaceResult.Handled : CustomQueryInterfaceResult.NotHandled;
        }
    }
}
