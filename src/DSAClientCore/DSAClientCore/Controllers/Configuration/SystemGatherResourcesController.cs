using System.Collections.Generic;

namespace DSAClientCore.Controllers.Configuration
{
    /// <summary>
    /// The translated texts of the system gather (the report's labels and fixed values such as
    /// "On"/"Off"), by resource key, as the configuration data gives them for the user's
    /// language.
    /// </summary>
    public class SystemGatherResourcesController
    {
        private readonly Dictionary<string, string> _translations;

        /// <summary>
        /// Holds the translations of the system gather.
        /// </summary>
        /// <param name="translations">The texts by resource key.</param>
        public SystemGatherResourcesController(Dictionary<string, string> translations)
        {
            _translations = translations;
        }

        /// <summary>
        /// The text of <paramref name="resourceKey"/>.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The translations have no such key.</exception>
        public string GetTranslationValue(string resourceKey)
        {
            if (!_translations.TryGetValue(resourceKey, out string value))
            {
                throw new KeyNotFoundException($"No system gather translation for {resourceKey}");
            }
            return value;
        }
    }
}
