using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// Where the configuration data and installers are served from.
    /// </summary>
    public static class InstallationHelpers
    {
        /// <summary>
        /// The host of the data environment: the value "&lt;environment&gt;CloudHostname" beside the
        /// settings (ProductionCloudHostname, DevCloudHostname) when it is set, such as
        /// "localhost:28443"; else the production host, or the development one.
        /// </summary>
        public static string GetCloudHostname(SourceEnvironment environment)
        {
            string hostSetting = new SettingsSourceController().ReadStringSetting($"{environment}CloudHostname");
            if (!string.IsNullOrEmpty(hostSetting))
            {
                return hostSetting;
            }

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
