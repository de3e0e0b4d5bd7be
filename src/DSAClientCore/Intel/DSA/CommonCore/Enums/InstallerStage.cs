using System;

namespace Intel.DSA.CommonCore.Enums
{
    // Installer states. see Microsoft documentation for progress callbacks
    public enum InstallerStage
    {
        /// <summary>
        /// Implicit ordinal values; do not reorder.
        /// </summary>
        Unknown,
        Closing,
        Error,
        PlanComplete,
        ApplyComplete,
        ExecuteProgress,
        Progress,
        DetectComplete
    }
}
