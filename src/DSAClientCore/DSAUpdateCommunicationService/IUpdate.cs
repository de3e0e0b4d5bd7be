using Intel.DSA.CommonCore.Models.Telemetry;
using System.ServiceModel;

namespace DSAUpdateCommunicationService
{
    /// <summary>
    /// The contract of the update service's endpoint (Common.UPDATE_SERVICE_ENDPOINT), which the
    /// service calls to have the assistant updated: the self-update, and RestartLogging under
    /// its part's name (ISettingsSupport/…), as the client proxy calls it.
    /// </summary>
    [ServiceContract]
    public interface IUpdate : ISettingsSupport
    {
        /// <summary>
        /// Updates the assistant when the configuration data names a newer version; the details
        /// are passed on to the installer.
        /// </summary>
        [OperationContract]
        Task<SelfUpdateResult> SelfUpdateAsync(InstallationTelemetryDetails telemetryDetails);
    }
}
