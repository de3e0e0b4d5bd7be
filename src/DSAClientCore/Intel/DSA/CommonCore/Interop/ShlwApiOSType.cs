namespace Intel.DSA.CommonCore.Interop
{
    /// <summary>
    /// The features and editions IsOS can test, with the shlwapi OS_* values.
    /// </summary>
    public enum ShlwApiOSType : uint
    {
        /// <summary>
        /// Any edition of Windows Server (OS_ANYSERVER).
        /// </summary>
        OS_WIN_SERVER = 29
    }
}
