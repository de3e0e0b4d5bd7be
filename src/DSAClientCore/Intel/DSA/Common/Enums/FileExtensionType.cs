/*
 * Maps installer file kinds to extensions through Description attributes; Exe through Drg number 1
 * to 5, and DRG aliases Drg's value 5.
 */
using System;
using System.ComponentModel;

namespace Intel.DSA.Common.Enums
{
    [Serializable]
    public enum FileExtensionType
    {
        Unsupported = 0,
        [Description(".exe")]
        Exe,
        [Description(".zip")]
        Zip,
        [Description(".msi")]
        Msi,
        [Description(".reg")]
        Reg,
        [Description(".drg")]
        Drg,
        // The name an earlier caller gives Drg.
        [Description(".drg")]
        DRG = Drg
    }
}
