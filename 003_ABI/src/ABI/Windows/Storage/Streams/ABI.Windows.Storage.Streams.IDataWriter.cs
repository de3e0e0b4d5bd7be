/*
 * Makes the writer ABI interface's AbiToProjectionVftablePtr readable through this helper class,
 * reading it afresh on each access.
 */
#pragma warning disable CS0169, CS0649, CS1066, CS8019, CS8305

#nullable enable

namespace ABI.Windows.Storage.Streams
{
    internal static class IDataWriterMethods
    {
        public static unsafe System.IntPtr AbiToProjectionVftablePtr => global::ABI.Windows.Storage.Streams.IDataWriter.AbiToProjectionVftablePtr;
    }
}
