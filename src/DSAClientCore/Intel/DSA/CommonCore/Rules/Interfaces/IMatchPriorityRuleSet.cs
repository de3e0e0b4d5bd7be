using DSAClientCore.Models;
using Intel.DSA.CommonCore.Rules.Models;
using System.Collections.Generic;

namespace Intel.DSA.CommonCore.Rules.Interfaces
{
    /// <summary>
    /// Lets a rule set reorder or prune matched device and configuration pairs in place, given the
    /// full device list.
    /// </summary>
    public interface IMatchPriorityRuleSet
    {


        /// <summary>
        /// Resolves the match priority.
        /// </summary>
        /// <returns><c>true</c>, if match priority was resolved, <c>false</c> otherwise.</returns>
        bool ResolveMatchPriority(IReadOnlyCollection<Device> devices, List<DeviceDriverConfigurationPair> matchedDriverConfigPairs);

    }
}
