using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using DSAClientCore.Models;
using Intel.DSA.Common.Models;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.Controllers.Configuration
{
    /// <summary>
    /// The configuration data's contents, one file of the data package per member; README.md,
    /// "Configuration data", lists the files and their formats.
    /// </summary>
    public partial class ConfigurationDataSourceController
    {
        private const string REBAR_CONFIGURATION_FILE_NAME = "rebar.json";
        private const string OPERATING_SYSTEMS_FILE_NAME = "operating-systems.json";
        private const string OEM_SUPPORT_CONTACT_INFO_FILE_NAME = "oem-support-contact-info.json";
        private const string SOFTWARE_CONFIGURATIONS_FILE_NAME = "software-configurations.json";
        private const string RULES_FILE_NAME = "rules.dll";
        private const string RULES_TRANSLATIONS_FILE_NAME = "rules-translations.json";
        private const string RULES_CONFIGURATION_FOLDER = "rules-configuration/";
        private const string REGISTRY_FOLDER = "registry/";
        private const string SYSTEM_GATHER_FILE_NAME = "system-gather.xml";
        private const string SYSTEM_GATHER_TRANSLATIONS_FILE_NAME = "system-gather-translations.json";
        private const string INSTALL_HISTORY_ERROR_CODE_LINKS_FILE_NAME = "install-history-error-code-links.json";
        private const string SYSTEM_REPORT_TEMPLATE_FILE_NAME = "system-report-template.html";

        /// <summary>
        /// The resizable BAR detection configuration, the text the Arc detection program reads
        /// as its Rebar.json.
        /// </summary>
        public string GetRebarConfiguration()
        {
            return GetText(REBAR_CONFIGURATION_FILE_NAME);
        }

        /// <summary>
        /// The operating systems the configuration data knows.
        /// </summary>
        public async Task<OsDetailsCollection> GetOperatingSystems()
        {
            using (var operatingSystemsJson = _dataFileSource.GetFile(OPERATING_SYSTEMS_FILE_NAME))
            {
                return await ParseJson<OsDetailsCollection>(operatingSystemsJson);
            }
        }

        /// <summary>
        /// Where the makers of computers that are not Intel systems offer support and software.
        /// </summary>
        public async Task<List<OemSupportContactInfo>> GetOemSupportContactInfo()
        {
            using (var oemSupportContactInfoJson = _dataFileSource.GetFile(OEM_SUPPORT_CONTACT_INFO_FILE_NAME))
            {
                return await ParseJson<List<OemSupportContactInfo>>(oemSupportContactInfoJson);
            }
        }

        /// <summary>
        /// Every update package the configuration data offers. The file is read as the data
        /// contract it is (its members have private setters), so each package's lists come only
        /// from the file.
        /// </summary>
        public List<SoftwareConfiguration> GetSoftwareConfigurations()
        {
            using (var softwareConfigurationsJson = _dataFileSource.GetFile(SOFTWARE_CONFIGURATIONS_FILE_NAME))
            {
                var serializer = new DataContractJsonSerializer(typeof(List<SoftwareConfiguration>));
                return (List<SoftwareConfiguration>)serializer.ReadObject(softwareConfigurationsJson);
            }
        }

        /// <summary>
        /// The rules assembly, as stored.
        /// </summary>
        public byte[] GetRules()
        {
            return GetBytes(RULES_FILE_NAME);
        }

        /// <summary>
        /// The rules' texts in the data's language, by key.
        /// </summary>
        public async Task<Dictionary<string, string>> GetRulesTranslations()
        {
            return await GetDictionary(RULES_TRANSLATIONS_FILE_NAME);
        }

        /// <summary>
        /// The files the rules read, by name: each file of the rules configuration folder.
        /// </summary>
        public Dictionary<string, byte[]> GetRulesConfigurationFiles()
        {
            var rulesConfigurationFiles = new Dictionary<string, byte[]>();
            foreach (string fileName in GetFolderFileNames(RULES_CONFIGURATION_FOLDER))
            {
                rulesConfigurationFiles[fileName.Substring(RULES_CONFIGURATION_FOLDER.Length)] = GetBytes(fileName);
            }

            return rulesConfigurationFiles;
        }

        /// <summary>
        /// The registry changes of the registry packages, by file name ("&lt;package id&gt;.drg"):
        /// each file of the registry folder, as text.
        /// </summary>
        public Dictionary<string, string> GetRegistryFiles()
        {
            var registryFiles = new Dictionary<string, string>();
            foreach (string fileName in GetFolderFileNames(REGISTRY_FOLDER))
            {
                registryFiles[fileName.Substring(REGISTRY_FOLDER.Length)] = GetText(fileName);
            }

            return registryFiles;
        }

        /// <summary>
        /// The system gather document: what the system inventory collects and how.
        /// </summary>
        public XmlDocument GetSystemGather()
        {
            using (var systemGatherXml = _dataFileSource.GetFile(SYSTEM_GATHER_FILE_NAME))
            {
                var systemGather = new XmlDocument();
                systemGather.Load(systemGatherXml);
                return systemGather;
            }
        }

        /// <summary>
        /// The system inventory's and system report's texts in the data's language, by key.
        /// </summary>
        public async Task<Dictionary<string, string>> GetSystemGatherTranslations()
        {
            return await GetDictionary(SYSTEM_GATHER_TRANSLATIONS_FILE_NAME);
        }

        /// <summary>
        /// The pages that explain installer error codes, by error code.
        /// </summary>
        public async Task<Dictionary<string, string>> GetInstallHistoryErrorCodeLinks()
        {
            return await GetDictionary(INSTALL_HISTORY_ERROR_CODE_LINKS_FILE_NAME);
        }

        /// <summary>
        /// The HTML template of the system report.
        /// </summary>
        public string GetSystemReportTemplate()
        {
            return GetText(SYSTEM_REPORT_TEMPLATE_FILE_NAME);
        }

        private byte[] GetBytes(string fileName)
        {
            using (var file = _dataFileSource.GetFile(fileName))
            using (var fileBytes = new MemoryStream())
            {
                file.CopyTo(fileBytes);
                return fileBytes.ToArray();
            }
        }

        private string GetText(string fileName)
        {
            using (var file = _dataFileSource.GetFile(fileName))
            using (var reader = new StreamReader(file, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private async Task<Dictionary<string, string>> GetDictionary(string fileName)
        {
            using (var dictionaryJson = _dataFileSource.GetFile(fileName))
            {
                return await ParseJson<Dictionary<string, string>>(dictionaryJson);
            }
        }

        /// <summary>
        /// The names of the files in a folder of the data package, the folder's own entry left
        /// out.
        /// </summary>
        private IEnumerable<string> GetFolderFileNames(string folder)
        {
            return _dataFileSource.GetFileNames()
                .Where(fileName => fileName.StartsWith(folder, StringComparison.Ordinal) && fileName.Length > folder.Length);
        }
    }
}
