/*
 * Connects the IStorageItemAccessList WinRT interface to managed code in both directions. Native
 * callers reach the Do_Abi_* methods through a vtable using stdcall. Each one finds the managed
 * implementation behind thisPtr, converts the native arguments, calls it, writes any result
 * through an out pointer and turns exceptions into an HRESULT. The explicit interface members go
 * the other way: when managed code calls a native object through this interface, each member
 * fetches the object reference for the interface type and forwards to the
 * IStorageItemAccessListMethods helper of the same name.
 */
using WinRT;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value 'yyy'
namespace ABI.Windows.Storage.AccessCache
{
    /// <summary>
    /// Exposes the interface's static vtable pointer through the Methods class. The getter reads
    /// the field each time and holds no copy of its own.
    /// </summary>
    internal static class IStorageItemAccessListMethods
    {
        public static IntPtr AbiToProjectionVftablePtr => IStorageItemAccessList.AbiToProjectionVftablePtr;
    }

    /// <summary>
    /// This GUID is the interface ID native code uses to ask for this interface, so it must match
    /// the ID the native side expects, or those requests will not find it.
    /// </summary>
    [Guid("2CAFF6AD-DE90-47F5-B2C3-DD36C9FDD453")]
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementation]
    internal unsafe interface IStorageItemAccessList : global::Windows.Storage.AccessCache.IStorageItemAccessList
    {
        /// <summary>
        /// Read through IStorageItemAccessListMethods.AbiToProjectionVftablePtr. Because it is
        /// static readonly, it can only be set while the type initializes.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Native code calls this directly with stdcall, so no managed exception may escape. Every
        /// path ends by returning an HRESULT, which is 0 on success.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_Add_0(IntPtr thisPtr, IntPtr file, IntPtr* token)
        {
            // The out slot is cleared before the try so that if the call throws, the caller reads
            // a default value and not whatever was left in its memory.
            string __token = default;
            *token = default;
            try
            {
                // FindObject maps thisPtr back to the managed object that implements the
                // interface, and the native file pointer is wrapped as an IStorageItem before Add
                // runs. The token is converted for native code only after Add has returned.
                __token = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).Add(MarshalInterface<global::Windows.Storage.IStorageItem>.FromAbi(file));
                *token = MarshalString.FromManaged(__token);
            }
            catch (global::System.Exception __exception)
            {
                // SetErrorInfo records the exception's details for the native side before the
                // HRESULT is worked out and returned, so the caller gets both a failure code and
                // its description.
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            // Zero is S_OK. It is returned only when both the call and the conversion of its
            // result finished without throwing.
            return 0;
        }

        /// <summary>
        /// Same flow as the Add entry above, with one extra step: the metadata handle is converted
        /// with MarshalString.FromAbi and passed as Add's second argument.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_Add_1(IntPtr thisPtr, IntPtr file, IntPtr metadata, IntPtr* token)
        {
            string __token = default;
            *token = default;
            try
            {
                __token = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).Add(MarshalInterface<global::Windows.Storage.IStorageItem>.FromAbi(file), MarshalString.FromAbi(metadata));
                *token = MarshalString.FromManaged(__token);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// There is no result here, so there is no out pointer to clear. The token and the file are
        /// converted and handed to AddOrReplace, and only an exception changes the result from 0.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_AddOrReplace_2(IntPtr thisPtr, IntPtr token, IntPtr file)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).AddOrReplace(MarshalString.FromAbi(token), MarshalInterface<global::Windows.Storage.IStorageItem>.FromAbi(file));
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// Same as the AddOrReplace above, with the converted metadata string passed as the third
        /// argument.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_AddOrReplace_3(IntPtr thisPtr, IntPtr token, IntPtr file, IntPtr metadata)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).AddOrReplace(MarshalString.FromAbi(token), MarshalInterface<global::Windows.Storage.IStorageItem>.FromAbi(file), MarshalString.FromAbi(metadata));
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetItemAsync_4(IntPtr thisPtr, IntPtr token, IntPtr* operation)
        {
            // Before the call, this prepares support for the IAsyncOperation<IStorageItem>
            // instantiation that is converted for native code below.
            GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_IStorageItem.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem> __operation = default;
            *operation = default;
            try
            {
                // GetItemAsync returns the operation object, not the item. Only that operation is
                // marshaled here, and the item is delivered later through it, not through this
                // call.
                __operation = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).GetItemAsync(MarshalString.FromAbi(token));
                *operation = MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFileAsync_5(IntPtr thisPtr, IntPtr token, IntPtr* operation)
        {
            // Same pattern for files. The type argument is StorageFile, so the
            // IAsyncOperation<StorageFile> instantiation is prepared instead of the IStorageItem
            // one.
            GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_StorageFile.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile> __operation = default;
            *operation = default;
            try
            {
                __operation = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).GetFileAsync(MarshalString.FromAbi(token));
                *operation = MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFolderAsync_6(IntPtr thisPtr, IntPtr token, IntPtr* operation)
        {
            // Same pattern again, this time preparing and returning an
            // IAsyncOperation<StorageFolder>.
            GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_StorageFolder.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder> __operation = default;
            *operation = default;
            try
            {
                __operation = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).GetFolderAsync(MarshalString.FromAbi(token));
                *operation = MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// An enum crosses the boundary as it is, so options is passed straight to the
        /// implementation and only the token needs converting.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetItemAsync_7(IntPtr thisPtr, IntPtr token, global::Windows.Storage.AccessCache.AccessCacheOptions options, IntPtr* operation)
        {
            GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_IStorageItem.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem> __operation = default;
            *operation = default;
            try
            {
                __operation = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).GetItemAsync(MarshalString.FromAbi(token), options);
                *operation = MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// The options overload of GetFileAsync works like the token-only one, with options passed
        /// on unchanged.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFileAsync_8(IntPtr thisPtr, IntPtr token, global::Windows.Storage.AccessCache.AccessCacheOptions options, IntPtr* operation)
        {
            GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_StorageFile.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile> __operation = default;
            *operation = default;
            try
            {
                __operation = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).GetFileAsync(MarshalString.FromAbi(token), options);
                *operation = MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// The options overload of GetFolderAsync likewise passes options through and returns the
        /// operation as an interface pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFolderAsync_9(IntPtr thisPtr, IntPtr token, global::Windows.Storage.AccessCache.AccessCacheOptions options, IntPtr* operation)
        {
            GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_StorageFolder.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder> __operation = default;
            *operation = default;
            try
            {
                __operation = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).GetFolderAsync(MarshalString.FromAbi(token), options);
                *operation = MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// Remove returns nothing, so the returned HRESULT is the only sign of success.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_Remove_10(IntPtr thisPtr, IntPtr token)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).Remove(MarshalString.FromAbi(token));
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// The native boolean is one byte, so true is written as 1 and false as 0. Because the slot
        /// was zeroed first, a failed call leaves it reading false.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_ContainsItem_11(IntPtr thisPtr, IntPtr token, byte* value)
        {
            bool __value = default;
            *value = default;
            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).ContainsItem(MarshalString.FromAbi(token));
                *value = (byte)(__value ? 1 : 0);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// Clear takes no arguments, so thisPtr is the only native value that has to be resolved.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_Clear_12(IntPtr thisPtr)
        {
            try
            {
                ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).Clear();
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// The file pointer is wrapped as an IStorageItem, and the result uses the same one-byte
        /// encoding as ContainsItem.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_CheckAccess_13(IntPtr thisPtr, IntPtr file, byte* value)
        {
            bool __value = default;
            *value = default;
            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).CheckAccess(MarshalInterface<global::Windows.Storage.IStorageItem>.FromAbi(file));
                *value = (byte)(__value ? 1 : 0);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_get_Entries_14(IntPtr thisPtr, IntPtr* entries)
        {
            // AccessListEntryView.FromManaged turns a null view into IntPtr.Zero and any other
            // view into a detached reference. That reference is taken through the
            // IReadOnlyList<AccessListEntry> interface ID, and native code must release it.
            global::Windows.Storage.AccessCache.AccessListEntryView __entries = default;
            *entries = default;
            try
            {
                __entries = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).Entries;
                *entries = AccessListEntryView.FromManaged(__entries);
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// A uint has the same layout on both sides, so the value is copied through with no
        /// conversion.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_get_MaximumItemsAllowed_15(IntPtr thisPtr, uint* value)
        {
            uint __value = default;
            *value = default;
            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Storage.AccessCache.IStorageItemAccessList>(thisPtr).MaximumItemsAllowed;
                *value = __value;
            }
            catch (global::System.Exception __exception)
            {
                ExceptionHelpers.SetErrorInfo(__exception);
                return ExceptionHelpers.GetHRForException(__exception);
            }
            return 0;
        }

        /// <summary>
        /// This is the managed-to-native direction. Here this is a projected object reached by
        /// dynamic interface casting, so it is cast to IWinRTObject to get the object reference for
        /// IStorageItemAccessList, which the helper uses for the native call.
        /// </summary>
        string global::Windows.Storage.AccessCache.IStorageItemAccessList.Add(global::Windows.Storage.IStorageItem file)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.Add(thisPtr, file);
        }
        /// <summary>
        /// The metadata overload follows the same steps. Each call looks up the object reference
        /// again and does not cache it.
        /// </summary>
        string global::Windows.Storage.AccessCache.IStorageItemAccessList.Add(global::Windows.Storage.IStorageItem file, string metadata)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.Add(thisPtr, file, metadata);
        }
        /// <summary>
        /// AddOrReplace passes the token, file and reference on to the helper and returns nothing.
        /// </summary>
        void global::Windows.Storage.AccessCache.IStorageItemAccessList.AddOrReplace(string token, global::Windows.Storage.IStorageItem file)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            IStorageItemAccessListMethods.AddOrReplace(thisPtr, token, file);
        }
        void global::Windows.Storage.AccessCache.IStorageItemAccessList.AddOrReplace(string token, global::Windows.Storage.IStorageItem file, string metadata)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            IStorageItemAccessListMethods.AddOrReplace(thisPtr, token, file, metadata);
        }
        /// <summary>
        /// Returns the helper's operation as it is. The item becomes available only when that
        /// operation completes.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem> global::Windows.Storage.AccessCache.IStorageItemAccessList.GetItemAsync(string token)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.GetItemAsync(thisPtr, token);
        }
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile> global::Windows.Storage.AccessCache.IStorageItemAccessList.GetFileAsync(string token)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.GetFileAsync(thisPtr, token);
        }
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder> global::Windows.Storage.AccessCache.IStorageItemAccessList.GetFolderAsync(string token)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.GetFolderAsync(thisPtr, token);
        }
        /// <summary>
        /// The options overloads pass the enum to the helper unchanged, next to the token.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.IStorageItem> global::Windows.Storage.AccessCache.IStorageItemAccessList.GetItemAsync(string token, global::Windows.Storage.AccessCache.AccessCacheOptions options)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.GetItemAsync(thisPtr, token, options);
        }
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFile> global::Windows.Storage.AccessCache.IStorageItemAccessList.GetFileAsync(string token, global::Windows.Storage.AccessCache.AccessCacheOptions options)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.GetFileAsync(thisPtr, token, options);
        }
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.StorageFolder> global::Windows.Storage.AccessCache.IStorageItemAccessList.GetFolderAsync(string token, global::Windows.Storage.AccessCache.AccessCacheOptions options)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.GetFolderAsync(thisPtr, token, options);
        }
        /// <summary>
        /// Remove, ContainsItem, Clear and CheckAccess below follow the same pattern: fetch the
        /// reference for this interface, then forward to the matching helper.
        /// </summary>
        void global::Windows.Storage.AccessCache.IStorageItemAccessList.Remove(string token)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            IStorageItemAccessListMethods.Remove(thisPtr, token);
        }
        bool global::Windows.Storage.AccessCache.IStorageItemAccessList.ContainsItem(string token)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.ContainsItem(thisPtr, token);
        }
        void global::Windows.Storage.AccessCache.IStorageItemAccessList.Clear()
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            IStorageItemAccessListMethods.Clear(thisPtr);
        }
        bool global::Windows.Storage.AccessCache.IStorageItemAccessList.CheckAccess(global::Windows.Storage.IStorageItem file)
        {
            var _thisIWinRTObject = (IWinRTObject)this;
            var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
            return IStorageItemAccessListMethods.CheckAccess(thisPtr, file);
        }
        /// <summary>
        /// The getter keeps nothing between reads, so every read of Entries fetches the reference
        /// again and calls get_Entries across the boundary.
        /// </summary>
        global::Windows.Storage.AccessCache.AccessListEntryView global::Windows.Storage.AccessCache.IStorageItemAccessList.Entries
        {
            get
            {
                var _thisIWinRTObject = (IWinRTObject)this;
                var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
                return IStorageItemAccessListMethods.get_Entries(thisPtr);
            }
        }
        /// <summary>
        /// MaximumItemsAllowed is also read across the boundary on every access, and no value is
        /// cached here.
        /// </summary>
        uint global::Windows.Storage.AccessCache.IStorageItemAccessList.MaximumItemsAllowed
        {
            get
            {
                var _thisIWinRTObject = (IWinRTObject)this;
                var thisPtr = _thisIWinRTObject.GetObjectReferenceForType(typeof(global::Windows.Storage.AccessCache.IStorageItemAccessList).TypeHandle);
                return IStorageItemAccessListMethods.get_MaximumItemsAllowed(thisPtr);
            }
        }
    }
}
