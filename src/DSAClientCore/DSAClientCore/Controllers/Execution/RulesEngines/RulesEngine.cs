using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Interfaces;

namespace DSAClientCore.Controllers.Execution.RulesEngines
{
    /// <summary>
    /// The rules engine of a scan: the configuration data carries the rules as an assembly, whose
    /// rule sets (the public classes that implement <see cref="IRuleSet"/>) are created here and
    /// given the logging, telemetry, localization, translations, configuration files and registry
    /// they work with.
    /// </summary>
    public class RulesEngine : BaseRulesEngine
    {
        /// <summary>
        /// Loads the rules assembly and creates its rule sets. A rules file that is not an
        /// assembly, or a rule set that cannot be created, throws.
        /// </summary>
        public RulesEngine(byte[] rules, ILogging logging, ITelemetry telemetry, ILocalization localization, Dictionary<string, string> translations, Dictionary<string, byte[]> configurationFiles, IRegistry registry)
            : base(configurationFiles ?? new Dictionary<string, byte[]>())
        {
            Assembly rulesAssembly = Assembly.Load(rules);
            IEnumerable<Type> ruleSetTypes = rulesAssembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IRuleSet).IsAssignableFrom(t));
            foreach (Type ruleSetType in ruleSetTypes)
            {
                var ruleSet = (IRuleSet)Activator.CreateInstance(ruleSetType);
                ruleSet.Logging = logging;
                ruleSet.Telemetry = telemetry;
                ruleSet.Localization = localization;
                ruleSet.Translations = translations;
                ruleSet.ConfigurationFiles = ConfigurationFiles;
                ruleSet.Registry = registry;
                AddRuleSet(ruleSet);
                logging.TraceInformation($"Loaded rule set {ruleSet.Name} (order {ruleSet.Order}) from {rulesAssembly.GetName().Name}", GetType());
            }
        }
    }
}
