using System.ComponentModel;

namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// Which data environment the configuration data comes from. Only Production is used unless
    /// the DataEnvironment flag is set.
    /// </summary>
    public enum SourceEnvironment
    {
        [Description("Production")]
        Production = 0,

        [Description("Development")]
        Dev = 1
    }
}
