using Intel.DSA.CommonCore.Interfaces;
using System.Collections.Generic;
using Intel.DSA.CommonCore.Rules.Models;

namespace Intel.DSA.CommonCore.Rules.Interfaces
{
    /// <summary>
    /// IRuleSET interface
    ///     IRuleEvents: Contiains all events of the rule set
    /// </summary>
    public interface IRuleSet :IRuleEvents
    {

        //
        // Summary:
        //     Component Name
        string Name { get; }

        //
        // Summary:
        //     Specify the order that the rule should run
        int Order { get; }

        //
        // Summary:
        //     Logging Object
        ILogging Logging { get; set; }

        //
        // Summary:
        //     Telemetry Object
        ITelemetry Telemetry { get; set; }

        //
        // Summary:
        //     Localization Object
        ILocalization Localization { get; set; }

        /// <summary>
        /// Supports localization.
        /// </summary>
        Dictionary<string, string> Translations { get; set; }

        /// <summary>
        /// Configuration file contents keyed by name, held as raw bytes so any file format can be
        /// passed.
        /// </summary>
        Dictionary<string, byte[]> ConfigurationFiles { get; set; }

        /// <summary>
        /// Registry access given to the rule set along with logging, telemetry and localization.
        /// </summary>
        IRegistry Registry { get; set; }


    }
}
