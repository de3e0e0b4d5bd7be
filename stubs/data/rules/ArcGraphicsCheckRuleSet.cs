// Stand-in for the vendor's rules assembly (README, "The data server stand-in"): one rule set.
using DSAClientCore.Controllers.Execution.RulesEngines;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;

namespace Rules
{
    /// <summary>
    /// Shows the message of the Arc graphics check: the message that the detection program's
    /// output (the configuration file arc-detect-output.json that the scan adds) names, when it
    /// found an Arc card and asks for a message. Its title and description are the translations
    /// of the message id's name followed by "Title" and "Description" (e.g.
    /// "ArcResizableBarNotEnabledTitle"). Every other event is left to the scan (EmptyRulesEngine
    /// handles none).
    /// </summary>
    public class ArcGraphicsCheckRuleSet : EmptyRulesEngine, IRuleSet
    {
        private const string ARC_DETECT_OUTPUT_FILE_NAME = "arc-detect-output.json";

        public string Name => "ArcGraphicsCheck";

        public int Order => 0;

        public ILogging Logging { get; set; }

        public ITelemetry Telemetry { get; set; }

        public ILocalization Localization { get; set; }

        public Dictionary<string, string> Translations { get; set; }

        public new Dictionary<string, byte[]> ConfigurationFiles { get; set; }

        public IRegistry Registry { get; set; }

        bool IRuleEvents.GetMessages(string manufacturerName, string manufacturerUri, out List<Message> messages)
        {
            messages = new List<Message>();
            if (ConfigurationFiles.TryGetValue(ARC_DETECT_OUTPUT_FILE_NAME, out byte[] arcDetectOutput))
            {
                ArcOutput output = ArcOutput.LoadFromJsonStream(new MemoryStream(arcDetectOutput));
                if (output.ArcPresent && output.ShowMessage)
                {
                    messages.Add(new Message
                    {
                        Id = output.MessageId,
                        Category = MessageCategories.ArcGraphicsCheck,
                        Title = Translate($"{output.MessageId}Title"),
                        Description = Translate($"{output.MessageId}Description"),
                        Type = MessageTypes.Warning,
                        CanBeHidden = true
                    });
                }
            }
            return true;
        }

        private string Translate(string key)
        {
            return Translations.TryGetValue(key, out string text) ? text : key;
        }
    }
}
