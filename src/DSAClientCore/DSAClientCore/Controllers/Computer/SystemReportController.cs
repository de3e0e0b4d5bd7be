using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DSAClientCore.Models;
using Intel.DSA.Common.Controllers;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Writes the system report: the scan results (the computer, its devices by category, the
    /// software found and the updates) as an HTML page made from the configuration data's
    /// template, in the user's language, to SystemReport.html in the DSA data directory.
    /// </summary>
    /// <remarks>
    /// The template is an HTML page holding the placeholders {{Language}} (the language's culture
    /// name, e.g. "en-us"), {{Title}}, {{Date}} (when the report was made) and {{Content}} (the
    /// report's sections). Labels are the system gather translations' texts: "SystemReport",
    /// "IntelSoftware", "AvailableUpdates", "UpdateAvailable", "Version", "ReleaseDate", the device
    /// categories (e.g. "Graphics") and the attribute groups (e.g. "DriverDetails"); a label
    /// without a translation shows its key.
    /// </remarks>
    public class SystemReportController
    {
        private const string REPORT_FILE_NAME = "SystemReport.html";

        private const string TITLE_KEY = "SystemReport";
        private const string COMPUTER_KEY = nameof(SystemReportCategory.Computer);
        private const string SOFTWARE_KEY = "IntelSoftware";
        private const string UPDATES_KEY = "AvailableUpdates";
        private const string UPDATE_AVAILABLE_KEY = "UpdateAvailable";
        private const string VERSION_KEY = "Version";
        private const string RELEASE_DATE_KEY = "ReleaseDate";

        private readonly ISettingsRead _settings;
        private readonly Dictionary<string, string> _translations;
        private readonly ILogging _logging;

        /// <summary>
        /// Writes to the data directory of <paramref name="settings"/>, with the labels of
        /// <paramref name="translations"/>.
        /// </summary>
        /// <param name="settings">The DSA settings.</param>
        /// <param name="translations">The system gather translations of the user's language.</param>
        public SystemReportController(ISettingsRead settings, Dictionary<string, string> translations)
        {
            _settings = settings;
            _translations = translations ?? new Dictionary<string, string>();
            _logging = Global.Logging ?? new NoLogging();
        }

        /// <summary>
        /// Writes the report of <paramref name="scanResults"/>.
        /// </summary>
        /// <param name="scanResults">The scan results.</param>
        /// <param name="userLanguage">The user's language.</param>
        /// <param name="template">The report's HTML template.</param>
        /// <param name="outputType">The kind of report; every kind but Unknown is the HTML page.</param>
        /// <returns>The report's path; null when the file there is not safe to write.</returns>
        public string GenerateReport(ScanResults scanResults, UserLanguage userLanguage, string template, SystemReportOutputType outputType)
        {
            if (outputType == SystemReportOutputType.Unknown)
            {
                throw new ArgumentOutOfRangeException(nameof(outputType), outputType, "No such system report");
            }

            string html = template
                .Replace("{{Language}}", BaseLocalizationController.GetLanguageString(userLanguage))
                .Replace("{{Title}}", Encode(Translate(TITLE_KEY)))
                .Replace("{{Date}}", Encode(Global.Localization.LocalizeReleaseDate(DateTime.Now, userLanguage)))
                .Replace("{{Content}}", GetContent(scanResults));

            string path = Path.Combine(_settings.GetDsaDataDirectory(), REPORT_FILE_NAME);
            var fileSystemSafety = new FileSystemSafetyController(new FileSystemController(), _logging);
            PathSafetyEnum safety = fileSystemSafety.IsFileSafe(path);
            if (safety != PathSafetyEnum.SafeOrDoesNotExist)
            {
                _logging.TraceError($"System report not written: {path} is not safe ({safety})", GetType());
                return null;
            }

            File.WriteAllText(path, html, Encoding.UTF8);
            _logging.TraceInformation($"System report written to {path}", GetType());
            return path;
        }

        private string GetContent(ScanResults scanResults)
        {
            var content = new StringBuilder();
            Dictionary<int, AvailableUpdate> updates = (scanResults.AvailableUpdates ?? new List<AvailableUpdate>())
                .GroupBy(update => update.Id)
                .ToDictionary(group => group.Key, group => group.First());

            if (scanResults.Computer != null)
            {
                AppendSection(content, Translate(COMPUTER_KEY), new[] { scanResults.Computer }, updates);
            }

            foreach (Category category in scanResults.DevicesAndDrivers?.Categories?.Values ?? Enumerable.Empty<Category>())
            {
                AppendSection(content, Translate(category.Name), category.Devices ?? new List<DeviceDetails>(), updates);
            }

            if (scanResults.IntelSoftware?.Count > 0)
            {
                AppendSection(content, Translate(SOFTWARE_KEY), scanResults.IntelSoftware, updates);
            }

            if (updates.Count > 0)
            {
                content.Append("<section class=\"updates\"><h2>").Append(Encode(Translate(UPDATES_KEY))).Append("</h2><table>");
                content.Append("<tr><th></th><th>").Append(Encode(Translate(VERSION_KEY))).Append("</th><th>")
                    .Append(Encode(Translate(RELEASE_DATE_KEY))).Append("</th></tr>");
                foreach (AvailableUpdate update in updates.Values)
                {
                    content.Append("<tr><td>").Append(Encode(update.Name)).Append("</td><td>").Append(Encode(update.Version))
                        .Append("</td><td>").Append(Encode(update.ReleaseDate)).Append("</td></tr>");
                }
                content.Append("</table></section>");
            }

            return content.ToString();
        }

        private void AppendSection(StringBuilder content, string title, IEnumerable<ComponentDetails> components, Dictionary<int, AvailableUpdate> updates)
        {
            content.Append("<section><h2>").Append(Encode(title)).Append("</h2>");
            foreach (ComponentDetails component in components)
            {
                AppendComponent(content, component, updates);
            }
            content.Append("</section>");
        }

        /// <summary>
        /// A component's name, the update found for it, its attributes by group, then its child
        /// devices.
        /// </summary>
        private void AppendComponent(StringBuilder content, ComponentDetails component, Dictionary<int, AvailableUpdate> updates)
        {
            content.Append("<div class=\"component\"><h3>").Append(Encode(component.Name)).Append("</h3><table>");

            if (!component.UpToDate)
            {
                foreach (int updateId in component.UpdateIds ?? new List<int>())
                {
                    if (updates.TryGetValue(updateId, out AvailableUpdate update))
                    {
                        content.Append("<tr class=\"update\"><td>").Append(Encode(Translate(UPDATE_AVAILABLE_KEY))).Append("</td><td>")
                            .Append(Encode(update.Name)).Append(' ').Append(Encode(update.Version)).Append("</td></tr>");
                    }
                }
            }

            foreach (IGrouping<string, AttributeDetails> group in (component.Attributes ?? new List<AttributeDetails>()).GroupBy(attribute => attribute.Category))
            {
                if (!string.IsNullOrEmpty(group.Key))
                {
                    content.Append("<tr class=\"group\"><th colspan=\"2\">").Append(Encode(Translate(group.Key))).Append("</th></tr>");
                }
                foreach (AttributeDetails attribute in group)
                {
                    string label = attribute.ResourceKey != null && _translations.TryGetValue(attribute.ResourceKey, out string text) ? text : attribute.Name;
                    content.Append("<tr><td>").Append(Encode(label)).Append("</td><td>").Append(Encode(attribute.Value)).Append("</td></tr>");
                }
            }
            content.Append("</table>");

            if (component is DeviceDetails device)
            {
                foreach (DeviceDetails child in device.Children ?? new List<DeviceDetails>())
                {
                    AppendComponent(content, child, updates);
                }
            }
            content.Append("</div>");
        }

        private string Translate(string key)
        {
            return key != null && _translations.TryGetValue(key, out string text) ? text : key;
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
