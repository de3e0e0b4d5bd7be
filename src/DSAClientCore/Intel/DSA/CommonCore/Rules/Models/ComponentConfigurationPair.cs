using DSAClientCore.Models;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A package and the component of it that matched something on this computer.
    /// </summary>
    public class ComponentConfigurationPair
    {
        public ComponentConfigurationPair(SoftwareConfiguration configuration, SoftwareConfigurationComponent matchedComponent)
        {
            Configuration = configuration;
            MatchedComponent = matchedComponent;
        }

        public SoftwareConfiguration Configuration { get; }

        public SoftwareConfigurationComponent MatchedComponent { get; }

        /// <summary>
        /// True once the package is found to be newer than what is installed.
        /// </summary>
        public bool IsAnUpdate { get; set; }
    }
}
