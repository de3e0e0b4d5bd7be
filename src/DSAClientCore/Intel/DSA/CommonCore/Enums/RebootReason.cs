/*
 * Flag bits held in a ulong; both reasons together give 3.
 */
using System;

namespace Intel.DSA.CommonCore.Enums
{
    [Flags]
    public enum RebootReason : ulong
    {
        None = 0,
        RestartInitiated = 1 << 0,
        RestartRequired = 1 << 1
    }
}
