/*
 * Reads client-version.json and meta.json through IDataFileSource and deserializes them with
 * System.Text.Json. When the model's IsValid check fails it throws JsonException, so a missing
 * required field fails the same way as malformed JSON. Static members need no file source: one
 * parses version bytes already in memory, and two build cloud URIs from the environment's host.
 */
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Controllers;
using Intel.DSA.Common.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace DSAClientCore.Controllers.Configuration
{
    public partial class ConfigurationDataSourceController : IConfigurationDataSource
    {
        private readonly IDataFileSource _dataFileSource;
        /// <summary>
        /// Exact data format version this client understands; compared as a string, so "1.0"
        /// matches but "1.0.0" or "1" do not.
        /// </summary>
        private readonly string _clientSupportedDataVersion = "1.0";

        public Uri SourceUri { get; private set; } = null!;

        /// <summary>
        /// Leaves the file source and SourceUri null, so only the static members work on an
        /// instance built this way.
        /// </summary>
        public ConfigurationDataSourceController()
        {}

        public ConfigurationDataSourceController(IDataFileSource dataFileSource, Uri sourceUri)
        {
            _dataFileSource = dataFileSource;
            SourceUri = sourceUri;
        }

        public async Task<bool> DoesClientSupportDataVersion()
        {
            // Any failure reading or validating meta.json, such as a missing file or
            // JsonException, is reported as unsupported rather than thrown.
            try
            {
                var metadata = await GetConfigurationMetadataAsync();
                return metadata.DataVersion == _clientSupportedDataVersion;
            }
            catch { return false; }
        }

        /// <summary>
        /// Parses version JSON held in memory and throws JsonException if LatestClientVersion is
        /// absent, so a returned result always carries a version string.
        /// </summary>
        public static async Task<ClientVersion> GetLatestClientVersion(byte[] latestVersionData)
        {
            using (var clientVersionJson = new MemoryStream(latestVersionData))
            {
                var clientVersion = await ParseJson<ClientVersion>(clientVersionJson);
                if (!clientVersion.IsValid())
                {
                    throw new JsonException();
                }
                return clientVersion;
            }
        }

        public async Task<Version> GetCurrentDsaClientVersion()
        {
            using (var clientVersionJson = _dataFileSource.GetFile("client-version.json"))
            {
                var clientVersion = await ParseJson<ClientVersion>(clientVersionJson);
                if (!clientVersion.IsValid())
                {
                    throw new JsonException();
                }
                // The Version constructor needs two to four numeric parts, so "2.3.1" parses to
                // 2.3.1 while "2" or "2.x" throw here.
                return new Version(clientVersion.LatestClientVersion);
            }
        }

        public async Task<ConfigurationMetadata> GetConfigurationMetadataAsync()
        {
            using (var metaJson = _dataFileSource.GetFile("meta.json"))
            {
                var metadata = await ParseJson<ConfigurationMetadata>(metaJson);
                if (!metadata.IsValid())
                {
                    throw new JsonException();
                }

                return metadata;
            }
        }

        public ConfigurationMetadata GetConfigurationMetadata()
        {
            using (var metaJson = _dataFileSource.GetFile("meta.json"))
            {
                var metadata = JsonSerializer.Deserialize<ConfigurationMetadata>(metaJson);
                if (!metadata.IsValid())
                {
                    throw new JsonException();
                }

                return metadata;
            }
        }

        public static Uri GetConfigurationDataUri(SourceEnvironment env, UserLanguage lang)
        {
            var host = InstallationHelpers.GetCloudHostname(env);
            var languageSegment = BaseLocalizationController.GetLanguageString(lang);

            return new Uri($"https://{host}/data/{languageSegment}");
        }

        public static Uri GetLatestVersionUri(SourceEnvironment env)
        {
            var host = InstallationHelpers.GetCloudHostname(env);

            return new Uri($"https://{host}/installer/currentversion/{Common.DsaVersion}");
        }

        private static async ValueTask<T> ParseJson<T>(Stream json)
        {
            // Deserializes with default options, so JSON property names must match the model's
            // property names exactly, including case.
            return await JsonSerializer.DeserializeAsync<T>(json);
        }
    }
}
