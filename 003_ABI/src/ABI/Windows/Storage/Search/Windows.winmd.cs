#pragma warning disable
namespace ABI.Windows.Storage.Search
{
    using global::System;

    /// <summary>
    /// DynamicInterfaceCastableImplementation lets an object that does not declare the projected
    /// interface still be cast to it at run time, with the default member bodies below supplying
    /// the behaviour. The Guid attribute ties this interface to its Windows Runtime interface
    /// identifier.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementation]
    [global::System.Runtime.InteropServices.Guid("CB43CCC9-446B-4A4F-BE97-757771BE5203")]
    internal interface IStorageFolderQueryOperations : global::Windows.Storage.Search.IStorageFolderQueryOperations
    {
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Native entry point for the indexed-state request. UnmanagedCallersOnly with stdcall
        /// makes it callable from native code, so it takes only raw pointers and plain values. It
        /// reports failure only through its int return, which is why every exception is caught
        /// below instead of being allowed to leave the method.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetIndexedStateAsync_0(IntPtr thisPtr, IntPtr* operation)
        {
            // Runs before anything is marshalled, so the generic async operation type over
            // IndexedState is set up by the time FromManaged needs it.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Storage_Search_IndexedState.EnsureInitialized();
            // The out slot is cleared before the try. A native caller that gets a failure HRESULT
            // therefore reads a null pointer rather than whatever was in its memory. The write
            // inside the try happens only after FromManaged has returned.
            global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.Search.IndexedState> __operation = default;
            *operation = default;

            try
            {
                // FindObject resolves the native this pointer to the managed object that
                // implements the interface. The call goes through the projected interface, so any
                // managed implementation can serve native callers. The async operation it returns
                // is then marshalled to a native interface pointer for the caller.
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).GetIndexedStateAsync();
                *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.Search.IndexedState>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                // Records the exception as error information on the native side before the code is
                // computed, so the caller can get more detail than the bare number.
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                // Maps the exception to a failing HRESULT. If GetIndexedStateAsync throws, the
                // caller gets that code and *operation stays null, because the assignment after it
                // never ran.
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            // Zero is the success HRESULT. It is reached only when both the managed call and the
            // marshalling of its result completed.
            return 0;
        }

        /// <summary>
        /// Parameterless file query entry point. Every entry point in this interface uses the same
        /// sequence: clear the out slot, resolve the object, call, marshal, and map exceptions.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateFileQuery_1(IntPtr thisPtr, IntPtr* value)
        {
            // The result is a runtime class rather than a generic interface. It is therefore
            // marshalled by the StorageFileQueryResult ABI helper, and no generic type setup
            // precedes it.
            global::Windows.Storage.Search.StorageFileQueryResult __value = default;
            *value = default;

            try
            {
                // A null result from the implementation is handed to FromManaged as is; this
                // method adds no null check of its own.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateFileQuery();
                *value = global::ABI.Windows.Storage.Search.StorageFileQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Overload taking a CommonFileQuery. The enum arrives as a plain value and is passed
        /// straight to the managed method, with no conversion or range check here.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateFileQuery_2(IntPtr thisPtr, global::Windows.Storage.Search.CommonFileQuery query, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageFileQueryResult __value = default;
            *value = default;

            try
            {
                // Forwards the exact enum value the native caller supplied, including any value
                // outside the named members.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateFileQuery(query);
                *value = global::ABI.Windows.Storage.Search.StorageFileQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Variant driven by a QueryOptions object that arrives as a native pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateFileQueryWithOptions_3(IntPtr thisPtr, IntPtr queryOptions, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageFileQueryResult __value = default;
            *value = default;

            try
            {
                // QueryOptions.FromAbi turns the incoming pointer into the projected QueryOptions
                // before the managed method sees it. Because the conversion sits inside the try, a
                // failure there also becomes an HRESULT.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateFileQueryWithOptions(global::ABI.Windows.Storage.Search.QueryOptions.FromAbi(queryOptions));
                *value = global::ABI.Windows.Storage.Search.StorageFileQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Folder counterpart of the parameterless file query. The result is a
        /// StorageFolderQueryResult marshalled by its own ABI helper.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateFolderQuery_4(IntPtr thisPtr, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageFolderQueryResult __value = default;
            *value = default;

            try
            {
                // Same resolve, call and marshal steps as the file query, with the folder result
                // type.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateFolderQuery();
                *value = global::ABI.Windows.Storage.Search.StorageFolderQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Folder query overload taking a CommonFolderQuery value, passed through unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateFolderQuery_5(IntPtr thisPtr, global::Windows.Storage.Search.CommonFolderQuery query, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageFolderQueryResult __value = default;
            *value = default;

            try
            {
                // The enum goes to the matching managed overload, so the two CreateFolderQuery
                // entry points differ only in this argument.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateFolderQuery(query);
                *value = global::ABI.Windows.Storage.Search.StorageFolderQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Folder query built from caller-supplied QueryOptions, converted exactly as in the file
        /// variant.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateFolderQueryWithOptions_6(IntPtr thisPtr, IntPtr queryOptions, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageFolderQueryResult __value = default;
            *value = default;

            try
            {
                // The options object is converted first, then the managed method runs, then the
                // folder result is marshalled. An exception at any of these steps skips the rest.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateFolderQueryWithOptions(global::ABI.Windows.Storage.Search.QueryOptions.FromAbi(queryOptions));
                *value = global::ABI.Windows.Storage.Search.StorageFolderQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Item query that mixes files and folders. Its result is a StorageItemQueryResult
        /// marshalled by that type's ABI helper.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateItemQuery_7(IntPtr thisPtr, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageItemQueryResult __value = default;
            *value = default;

            try
            {
                // Resolves the object and calls CreateItemQuery with no arguments.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateItemQuery();
                *value = global::ABI.Windows.Storage.Search.StorageItemQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Item query variant taking QueryOptions.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_CreateItemQueryWithOptions_8(IntPtr thisPtr, IntPtr queryOptions, IntPtr* value)
        {
            global::Windows.Storage.Search.StorageItemQueryResult __value = default;
            *value = default;

            try
            {
                // Converts the options pointer, runs the query, and marshals the item result in
                // that order.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).CreateItemQueryWithOptions(global::ABI.Windows.Storage.Search.QueryOptions.FromAbi(queryOptions));
                *value = global::ABI.Windows.Storage.Search.StorageItemQueryResult.FromManaged(__value);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }

            return 0;
        }

        /// <summary>
        /// Paged file listing. startIndex and maxItemsToRetrieve are passed through unchanged, so
        /// no bounds check happens here. What values such as 20 and 10 select is decided by the
        /// managed implementation.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFilesAsync_9(IntPtr thisPtr, global::Windows.Storage.Search.CommonFileQuery query, uint startIndex, uint maxItemsToRetrieve, IntPtr* operation)
        {
            // Sets up the generic async operation over a list of StorageFile before any
            // marshalling. Each list-returning entry point calls the initializer that matches its
            // own result type.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Foundation_Collections_IVectorView_1_Windows_Storage_StorageFile_.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFile>> __operation = default;
            *operation = default;

            try
            {
                // The managed IReadOnlyList is the projection of the vector view named in the
                // initializer above. The native caller therefore receives an async operation typed
                // to that vector view.
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).GetFilesAsync(query, startIndex, maxItemsToRetrieve);
                *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFile>>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Unpaged overload of the file listing. It takes only the query kind.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFilesAsync_10(IntPtr thisPtr, global::Windows.Storage.Search.CommonFileQuery query, IntPtr* operation)
        {
            // Same initializer as the paged overload, since both return the same async list type.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Foundation_Collections_IVectorView_1_Windows_Storage_StorageFile_.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFile>> __operation = default;
            *operation = default;

            try
            {
                // Calls the single-argument GetFilesAsync, leaving any default paging to the
                // implementation.
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).GetFilesAsync(query);
                *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFile>>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Paged folder listing. The paging values are forwarded unchanged, as in the file version.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFoldersAsync_11(IntPtr thisPtr, global::Windows.Storage.Search.CommonFolderQuery query, uint startIndex, uint maxItemsToRetrieve, IntPtr* operation)
        {
            // Initializer for the async operation over a list of StorageFolder. It differs from
            // the file version only in the element type.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Foundation_Collections_IVectorView_1_Windows_Storage_StorageFolder_.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFolder>> __operation = default;
            *operation = default;

            try
            {
                // The marshalled result is an async operation whose list elements are
                // StorageFolder.
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).GetFoldersAsync(query, startIndex, maxItemsToRetrieve);
                *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFolder>>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Unpaged folder listing by query kind.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetFoldersAsync_12(IntPtr thisPtr, global::Windows.Storage.Search.CommonFolderQuery query, IntPtr* operation)
        {
            // Uses the same folder-list initializer as the paged overload.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Foundation_Collections_IVectorView_1_Windows_Storage_StorageFolder_.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFolder>> __operation = default;
            *operation = default;

            try
            {
                // Calls the single-argument GetFoldersAsync overload.
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).GetFoldersAsync(query);
                *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFolder>>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Paged listing of all items. It takes no query kind, only the two paging values.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_GetItemsAsync_13(IntPtr thisPtr, uint startIndex, uint maxItemsToRetrieve, IntPtr* operation)
        {
            // The element type here is the IStorageItem interface, so the list can hold both files
            // and folders.
            global::WinRT.GenericTypeInstantiations.Windows_Foundation_IAsyncOperation_1_Windows_Foundation_Collections_IVectorView_1_Windows_Storage_IStorageItem_.EnsureInitialized();
            global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.IStorageItem>> __operation = default;
            *operation = default;

            try
            {
                // Forwards both paging values unchanged and marshals the async list result.
                __operation = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).GetItemsAsync(startIndex, maxItemsToRetrieve);
                *operation = global::WinRT.MarshalInterface<global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.IStorageItem>>>.FromManaged(__operation);
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Returns a bool across the boundary as a single byte.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_AreQueryOptionsSupported_14(IntPtr thisPtr, IntPtr queryOptions, byte* value)
        {
            // *value starts at 0, so on failure the caller reads false alongside the error code.
            bool __value = default;
            *value = default;
            try
            {
                // The options pointer is converted before the check runs. True is written as 1 and
                // false as 0, so the caller never sees any other byte value.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).AreQueryOptionsSupported(global::ABI.Windows.Storage.Search.QueryOptions.FromAbi(queryOptions));
                *value = __value ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Reports through a byte whether a given CommonFolderQuery value is supported.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_IsCommonFolderQuerySupported_15(IntPtr thisPtr, global::Windows.Storage.Search.CommonFolderQuery query, byte* value)
        {
            bool __value = default;
            *value = default;
            try
            {
                // Passes the enum through unchanged and writes 1 or 0 from the managed answer.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).IsCommonFolderQuerySupported(query);
                *value = __value ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// File-query counterpart of the folder support check, with the same byte encoding.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe int Do_Abi_IsCommonFileQuerySupported_16(IntPtr thisPtr, global::Windows.Storage.Search.CommonFileQuery query, byte* value)
        {
            bool __value = default;
            *value = default;
            try
            {
                // Passes the CommonFileQuery value unchanged and writes 1 for true, 0 for false.
                __value = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Storage.Search.IStorageFolderQueryOperations>(thisPtr).IsCommonFileQuerySupported(query);
                *value = __value ? (byte)1 : (byte)0;
            }
            catch (global::System.Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed-to-native path. Casting this to IWinRTObject throws InvalidCastException unless
        /// the object implements that interface. GetObjectReferenceForType then fetches the
        /// reference for this interface by its type handle, and the static Methods class makes the
        /// call with it.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::Windows.Storage.Search.IndexedState> global::Windows.Storage.Search.IStorageFolderQueryOperations.GetIndexedStateAsync()
        {
            // The reference is looked up again on every call rather than stored here, so this
            // interface holds no per-object state of its own.
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.GetIndexedStateAsync(_obj);
        }
        /// <summary>
        /// Parameterless CreateFileQuery forwarded with only the object reference.
        /// </summary>
        global::Windows.Storage.Search.StorageFileQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateFileQuery()
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateFileQuery(_obj);
        }
        /// <summary>
        /// Forwards the CommonFileQuery value unchanged alongside the reference.
        /// </summary>
        global::Windows.Storage.Search.StorageFileQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateFileQuery(global::Windows.Storage.Search.CommonFileQuery query)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateFileQuery(_obj, query);
        }
        /// <summary>
        /// Passes the managed QueryOptions on. Converting it for the native side is left to the
        /// Methods class.
        /// </summary>
        global::Windows.Storage.Search.StorageFileQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateFileQueryWithOptions(global::Windows.Storage.Search.QueryOptions queryOptions)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateFileQueryWithOptions(_obj, queryOptions);
        }
        /// <summary>
        /// Folder query forwarded with only the reference.
        /// </summary>
        global::Windows.Storage.Search.StorageFolderQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateFolderQuery()
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateFolderQuery(_obj);
        }
        /// <summary>
        /// Forwards the CommonFolderQuery value with the reference.
        /// </summary>
        global::Windows.Storage.Search.StorageFolderQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateFolderQuery(global::Windows.Storage.Search.CommonFolderQuery query)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateFolderQuery(_obj, query);
        }
        /// <summary>
        /// Folder query with options, forwarded without any conversion here.
        /// </summary>
        global::Windows.Storage.Search.StorageFolderQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateFolderQueryWithOptions(global::Windows.Storage.Search.QueryOptions queryOptions)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateFolderQueryWithOptions(_obj, queryOptions);
        }
        /// <summary>
        /// Item query forwarded with only the reference.
        /// </summary>
        global::Windows.Storage.Search.StorageItemQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateItemQuery()
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateItemQuery(_obj);
        }
        /// <summary>
        /// Item query with options, forwarded as given.
        /// </summary>
        global::Windows.Storage.Search.StorageItemQueryResult global::Windows.Storage.Search.IStorageFolderQueryOperations.CreateItemQueryWithOptions(global::Windows.Storage.Search.QueryOptions queryOptions)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.CreateItemQueryWithOptions(_obj, queryOptions);
        }
        /// <summary>
        /// Paged file listing. Both paging values go to the Methods class unchanged.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFile>> global::Windows.Storage.Search.IStorageFolderQueryOperations.GetFilesAsync(global::Windows.Storage.Search.CommonFileQuery query, uint startIndex, uint maxItemsToRetrieve)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.GetFilesAsync(_obj, query, startIndex, maxItemsToRetrieve);
        }
        /// <summary>
        /// Unpaged file listing, forwarding only the query kind.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFile>> global::Windows.Storage.Search.IStorageFolderQueryOperations.GetFilesAsync(global::Windows.Storage.Search.CommonFileQuery query)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.GetFilesAsync(_obj, query);
        }
        /// <summary>
        /// Paged folder listing, with the paging values forwarded unchanged.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFolder>> global::Windows.Storage.Search.IStorageFolderQueryOperations.GetFoldersAsync(global::Windows.Storage.Search.CommonFolderQuery query, uint startIndex, uint maxItemsToRetrieve)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.GetFoldersAsync(_obj, query, startIndex, maxItemsToRetrieve);
        }
        /// <summary>
        /// Unpaged folder listing by query kind.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.StorageFolder>> global::Windows.Storage.Search.IStorageFolderQueryOperations.GetFoldersAsync(global::Windows.Storage.Search.CommonFolderQuery query)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.GetFoldersAsync(_obj, query);
        }
        /// <summary>
        /// Paged item listing. There is no query kind; only the two paging values are forwarded.
        /// </summary>
        global::Windows.Foundation.IAsyncOperation<global::System.Collections.Generic.IReadOnlyList<global::Windows.Storage.IStorageItem>> global::Windows.Storage.Search.IStorageFolderQueryOperations.GetItemsAsync(uint startIndex, uint maxItemsToRetrieve)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.GetItemsAsync(_obj, startIndex, maxItemsToRetrieve);
        }
        /// <summary>
        /// Options support check. The bool comes back from the Methods class as is.
        /// </summary>
        bool global::Windows.Storage.Search.IStorageFolderQueryOperations.AreQueryOptionsSupported(global::Windows.Storage.Search.QueryOptions queryOptions)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.AreQueryOptionsSupported(_obj, queryOptions);
        }
        /// <summary>
        /// Folder query support check, forwarding the enum value unchanged.
        /// </summary>
        bool global::Windows.Storage.Search.IStorageFolderQueryOperations.IsCommonFolderQuerySupported(global::Windows.Storage.Search.CommonFolderQuery query)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.IsCommonFolderQuerySupported(_obj, query);
        }
        /// <summary>
        /// File query support check. Like every member above it, it re-fetches the object reference
        /// before delegating.
        /// </summary>
        bool global::Windows.Storage.Search.IStorageFolderQueryOperations.IsCommonFileQuerySupported(global::Windows.Storage.Search.CommonFileQuery query)
        {
            var _obj = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Storage.Search.IStorageFolderQueryOperations).TypeHandle);
            return global::ABI.Windows.Storage.Search.IStorageFolderQueryOperationsMethods.IsCommonFileQuerySupported(_obj, query);
        }
    }
}
