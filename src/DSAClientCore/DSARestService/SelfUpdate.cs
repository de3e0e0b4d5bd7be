using DSAClientCore;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Models;
using DSARestService.ClientModels;
using DSAUpdateCommunicationService;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.SelfUpdate;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using System.ServiceModel;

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
        /// Hands the update to the update service (DSAUpdateService) over its endpoint, with the
        /// telemetry details of <paramref name="requestInitiator"/> and this service: when a newer
        /// version is out, the update service downloads and runs the installer, which replaces this
        /// service. Answers the update service's result once it has it, as the Dispatcher, which
        /// does not await it, sends what this returns.
        /// </summary>
        public SelfUpdateResult? Update(TelemetryRequestInitiator requestInitiator)
        {
            ISettingsRead settings = new SettingsReadController();
            var telemetryDetails = new InstallationTelemetryDetails(settings.GetSourceEnvironment(), TelemetryInvokedProgramName.Dsa, requestInitiator);
            telemetryDetails.CallingProcessIdFilters.Add(Environment.ProcessId);

            using (var factory = new ChannelFactory<IUpdate>(new NetNamedPipeBinding(), new EndpointAddress(Common.UPDATE_SERVICE_ENDPOINT)))
            {
                SelfUpdateResult result = factory.CreateChannel().SelfUpdateAsync(telemetryDetails).GetAwaiter().GetResult();
                Global.Logging.TraceInformation($"Self-update ({requestInitiator}): {result}", GetType());
                return result;
            }
        }
    }
}
