/*
 * Contract for a source of configuration data, mixing async tasks and plain calls. It covers
 * configuration metadata, in both sync and async forms, and client version support checks. It also
 * covers operating systems, OEM support contacts, software configurations, rule bytes with their
 * translations and configuration files, and registry files. Further members return a system-gather
 * XML document with translations, install-history error-code links and a report template, and
 * SourceUri gives a Uri for the source.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DSAClientCore.Models;
using Intel.DSA.Common.Models;
using Intel.DSA.CommonCore.Rules.Models;
using System;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace DSAClientCore.Interfaces
{
	public interface IConfigurationDataSource
	{
        Task<bool> DoesClientSupportDataVersion();
        Task<Version> GetCurrentDsaClientVersion();
        Task<ConfigurationMetadata> GetConfigurationMetadataAsync();
		ConfigurationMetadata GetConfigurationMetadata();

		string GetRebarConfiguration();
		Task<OsDetailsCollection> GetOperatingSystems();
		Task<List<OemSupportContactInfo>> GetOemSupportContactInfo();
		List<SoftwareConfiguration> GetSoftwareConfigurations();
		byte[] GetRules();
		Task<Dictionary<string, string>> GetRulesTranslations();
		/// <summary>
		/// Values here are raw bytes, unlike the string values of GetRegistryFiles.
		/// </summary>
		Dictionary<string, byte[]> GetRulesConfigurationFiles();
        Dictionary<string, string> GetRegistryFiles();

        XmlDocument GetSystemGather();
        Task<Dictionary<string, string>> GetSystemGatherTranslations();

        Task<Dictionary<string, string>> GetInstallHistoryErrorCodeLinks();

		string GetSystemReportTemplate();

		Uri SourceUri { get; }
	}
}
