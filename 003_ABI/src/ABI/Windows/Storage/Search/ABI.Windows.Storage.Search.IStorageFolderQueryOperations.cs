/*
 * Exposes the vtable pointer of IStorageFolderQueryOperations through a static helper class,
 * reading the interface's field on every access rather than caching it.
 */
#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value 'null'
#nullable enable
namespace ABI.Windows.Storage.Search
{
    internal static class IStorageFolderQueryOperationsMethods
    {
        public static nint AbiToProjectionVftablePtr => IStorageFolderQueryOperations.AbiToProjectionVftablePtr;
    }
}
#pragma warning restore 0169
#pragma warning restore 0649
