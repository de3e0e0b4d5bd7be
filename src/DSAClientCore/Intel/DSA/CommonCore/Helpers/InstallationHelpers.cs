using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// Where the configuration data and installers are served from.
    /// </summary>
    public static class InstallationHelpers
    {
        /// <summary>
        /// The host of the data environment: the production host, or the development one.
        /// </summary>
        public static string GetCloudHostname(SourceEnvironment environment)
        {
            switch (environment)
            {
                case SourceEnvironment.Production:
                    return "dsadata.vendor.example";
                case SourceEnvironment.Dev:
                    return "dsadata-dev.vendor.example";
                default:
                    throw new ArgumentOutOfRangeException(nameof(environment), environment, null);
            }
        }
    }
}
