using DSAClientCore;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Models;
using DSARestService.ClientModels;
using DSAUpdateCommunicationServiceProxy;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.SelfUpdate;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace DSARestService
{
    /// <summary>
    /// Whether the assistant is the latest version, and updating it, for the REST API and the
    /// external WCF service.
    /// </summary>
    public class SelfUpdate
    {
        /// <summary>
        /// Compares this assistant's version with the latest the configuration data names (the
        /// data of the user's language, as the session last got it).
        /// </summary>
        /// <exception cref="NoVersionFromConfigurationDataException">The session has no configuration data yet.</exception>
        public async Task<IsLatestResult> IsLatest()
        {
            ISettingsRead settings = new SettingsReadController();
            UserLanguage userLanguage = Global.Localization.GetUserLanguageFromLanguageSetting(settings.GetLanguageSetting(), settings.GetSystemDefaultLanguage());
            Uri dataUri = ConfigurationDataSourceController.GetConfigurationDataUri(settings.GetSourceEnvironment(), userLanguage);
            DownloadCache data = DsaApp.DownloadCache.GetBytes(dataUri)
                ?? throw new NoVersionFromConfigurationDataException($"No configuration data from {dataUri}");

            var configurationDataSource = new ConfigurationDataSourceController(new ZipController(new MemoryStream(data.Content)), dataUri);
            Version latestVersion = await configurationDataSource.GetCurrentDsaClientVersion();
            return new IsLatestResult
            {
                IsLatest = SelfUpdateController.IsUpToDate(latestVersion, Common.DsaVersion, settings),
                LatestVersion = latestVersion.ToString()
            };
        }

        /// <summary>
        /// Updates the assistant when a newer version is out: the update service (DSAUpdateService)
        /// downloads and runs the installer, which replaces this service.
        /// </summary>
        /// <exception cref="NotSupportedException">A newer version is out: the update service's
        /// self-update operation has no client in this build (the 013 proxy of its contract
        /// declares only RestartLogging, and the named-pipe client binding is not served).</exception>
        public async Task<SelfUpdateResult> Update(TelemetryRequestInitiator requestInitiator)
        {
            IsLatestResult isLatest = await IsLatest();
            if (isLatest.IsLatest)
            {
                Global.Logging.TraceInformation($"Self-update ({requestInitiator}) not needed: {Common.DsaVersion} is the latest", GetType());
                return SelfUpdateResult.NoUpdateNeeded;
            }

            throw new NotSupportedException($"Self-update ({requestInitiator}) to {isLatest.LatestVersion}: the update service's self-update operation has no client in this build");
        }
    }
}
