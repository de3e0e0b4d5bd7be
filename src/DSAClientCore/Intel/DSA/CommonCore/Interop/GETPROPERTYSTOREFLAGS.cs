namespace Intel.DSA.CommonCore.Interop
{
    /// <summary>
    /// How a property store is opened.
    /// </summary>
    [Flags]
    public enum GETPROPERTYSTOREFLAGS
    {
        /// <summary>
        /// Open the store for reading and writing.
        /// </summary>
        GPS_READWRITE = 0x2
    }
}
