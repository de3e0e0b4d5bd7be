/*
 * Converts the projected AccessListEntry, which holds a Token string and a Metadata string, to and
 * from a native struct of two string handles, and frees what it creates. There are two ways out to
 * native code. CreateMarshaler builds a Marshaler that owns both string marshalers and keeps the
 * struct built from their handles; GetAbi and CopyAbi read that struct, and DisposeMarshaler frees
 * it. FromManaged and CopyManaged create free-standing handles that must later be released with
 * DisposeAbi. FromAbi reads handles back into managed strings without freeing them.
 */
using System;
using System.Runtime.InteropServices;
using WinRT;

namespace ABI.Windows.Storage.AccessCache
{
#pragma warning disable CA2002
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [StructLayout(LayoutKind.Sequential)]
    internal struct AccessListEntry
    {
        /// <summary>
        /// Sequential layout keeps Token before Metadata in native memory, so reordering these
        /// fields changes what native code reads.
        /// </summary>
        public IntPtr Token;
        public IntPtr Metadata;

        public static unsafe ABI.Windows.Storage.AccessCache.AccessListEntry.Marshaler CreateMarshaler(global::Windows.Storage.AccessCache.AccessListEntry arg)
        {
            ABI.Windows.Storage.AccessCache.AccessListEntry.Marshaler __marshaler = default;
            // If creating the Metadata marshaler throws, the catch disposes the Token marshaler
            // already made before rethrowing, so nothing half-built leaks.
            try
            {
                __marshaler._Token = MarshalString.CreateMarshaler(arg.Token);
                __marshaler._Metadata = MarshalString.CreateMarshaler(arg.Metadata);
                // The struct holds handles borrowed from the two MarshalString objects, so it is
                // valid only until this Marshaler is disposed.
                __marshaler.__abi = new ABI.Windows.Storage.AccessCache.AccessListEntry
                {
                    Token = MarshalString.GetAbi(__marshaler._Token), Metadata = MarshalString.GetAbi(__marshaler._Metadata)

                }

            ;
            return __marshaler;
            }
            catch
            {
                __marshaler.Dispose();
                throw;
            }
        }
        public static ABI.Windows.Storage.AccessCache.AccessListEntry GetAbi(ABI.Windows.Storage.AccessCache.AccessListEntry.Marshaler m) => m.__abi;

        /// <summary>
        /// Builds new managed strings from the handles but leaves the handles alone; the caller
        /// still frees them, for example with DisposeAbi.
        /// </summary>
        public static unsafe global::Windows.Storage.AccessCache.AccessListEntry FromAbi(ABI.Windows.Storage.AccessCache.AccessListEntry arg)
        {
            return new global::Windows.Storage.AccessCache.AccessListEntry
            {
                Token = MarshalString.FromAbi(arg.Token), Metadata = MarshalString.FromAbi(arg.Metadata)

            }

            ;
        }

        /// <summary>
        /// The handles made here belong to no Marshaler, so whoever receives the struct must free
        /// them with DisposeAbi.
        /// </summary>
        public static unsafe ABI.Windows.Storage.AccessCache.AccessListEntry FromManaged(global::Windows.Storage.AccessCache.AccessListEntry arg)
        {
            return new ABI.Windows.Storage.AccessCache.AccessListEntry
            {
                Token = MarshalString.FromManaged(arg.Token), Metadata = MarshalString.FromManaged(arg.Metadata)

            }

            ;
        }

        /// <summary>
        /// dest must point to writable memory the size of the struct; the copied handles still
        /// belong to the Marshaler.
        /// </summary>
        public static unsafe void CopyAbi(ABI.Windows.Storage.AccessCache.AccessListEntry.Marshaler arg, IntPtr dest) => *(ABI.Windows.Storage.AccessCache.AccessListEntry*)dest.ToPointer() = GetAbi(arg);

        /// <summary>
        /// Unlike CopyAbi, the handles written to dest are newly created and are owned by that
        /// memory, to be freed with DisposeAbi.
        /// </summary>
        public static unsafe void CopyManaged(global::Windows.Storage.AccessCache.AccessListEntry arg, IntPtr dest) => *(ABI.Windows.Storage.AccessCache.AccessListEntry*)dest.ToPointer() = FromManaged(arg);

        public static void DisposeMarshaler(ABI.Windows.Storage.AccessCache.AccessListEntry.Marshaler m) => m.Dispose();

        public static unsafe void DisposeAbi(ABI.Windows.Storage.AccessCache.AccessListEntry abi)
        {
            MarshalString.DisposeAbi(abi.Token);
            MarshalString.DisposeAbi(abi.Metadata);
        }

        public unsafe struct Marshaler
        {
            public MarshalString _Token;
            public MarshalString _Metadata;
            public ABI.Windows.Storage.AccessCache.AccessListEntry __abi;
            public void Dispose()
            {
                MarshalString.DisposeMarshaler(_Token);
                MarshalString.DisposeMarshaler(_Metadata);
            }
        }
#pragma warning restore CA2002
    }
}
