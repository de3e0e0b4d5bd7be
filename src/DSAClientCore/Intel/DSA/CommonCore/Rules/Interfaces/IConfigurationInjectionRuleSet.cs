using DSAClientCore.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Intel.DSA.CommonCore.Rules.Interfaces
{
   /// <summary>
   /// Lets a rule set add custom configurations to the lists the core works with; each method
   /// returns whether it acted.
   /// </summary>
   public interface IConfigurationInjectionRuleSet
    {
        /// <summary>
        /// Injects driver configurations (which are normally refreshed every scan).
        /// </summary>
        bool InjectDriverConfigurations(ReadOnlyCollection<SoftwareConfiguration> customConfigurations, List<SoftwareConfiguration> driverConfigurations);

        /// <summary>
        /// Injects program configurations (which are persisted).
        /// </summary>
        bool InjectProgramConfigurations(ReadOnlyCollection<SoftwareConfiguration> customConfigurations, List<SoftwareConfiguration> programConfigurations);

    }
}
