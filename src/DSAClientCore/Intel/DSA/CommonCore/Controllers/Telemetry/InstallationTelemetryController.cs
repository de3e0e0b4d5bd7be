using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Controllers.Telemetry
{
    /// <summary>
    /// Keeps the installation id: a GUID made on the first start and kept under the settings key.
    /// </summary>
    public class InstallationTelemetryController
    {
        private const string INSTALLATION_ID_VALUE_NAME = "InstallationId";

        private readonly ILogging _logging;

        /// <summary>
        /// Creates a controller that traces to <paramref name="logging"/>.
        /// </summary>
        public InstallationTelemetryController(ILogging logging)
        {
            _logging = logging;
        }

        /// <summary>
        /// The stored installation id; when there is none, a new one, which is stored.
        /// </summary>
        public string GetOrGenerateInstallationId()
        {
            string installationId = Global.Registry.GetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, INSTALLATION_ID_VALUE_NAME);
            if (!string.IsNullOrWhiteSpace(installationId))
            {
                return installationId;
            }

            installationId = Guid.NewGuid().ToString();
            Global.Registry.SetStringValue(RegistryHive.LocalMachine, CommonConstants.IDSA_SETTINGS_KEY, INSTALLATION_ID_VALUE_NAME, installationId);
            _logging.TraceInformation($"Generated installation ID {installationId}", GetType());
            return installationId;
        }
    }
}
