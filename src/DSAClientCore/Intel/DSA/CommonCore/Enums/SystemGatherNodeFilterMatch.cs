namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// How a system report node's filter value is compared with a WMI instance's property.
    /// </summary>
    public enum SystemGatherNodeFilterMatch
    {
        /// <summary>
        /// The property's text equals the filter value.
        /// </summary>
        ExactMatch = 0
    }
}
