using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Telemetry;
using Intel.DSA.CommonCore.Interfaces;

namespace DSA.Tests
{
    /// <summary>
    /// A DSA data directory of a test's own: the settings, in a registry file of its own
    /// (DSA_REGISTRY), choose the fallback DSA directory, under the Windows Temp folder of a
    /// %SystemRoot% of its own, and its Data folder is made as the service makes it at its start.
    /// Both variables are the process's: the tests that use this are in the "Registry" collection,
    /// which runs one test at a time. The global logging and telemetry are restored at the end.
    /// </summary>
    public sealed class DsaDataDirectory : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("dsa-data-").FullName;
        private readonly string? _systemRoot = Environment.GetEnvironmentVariable("SystemRoot");
        private readonly ILogging _savedLogging = Global.Logging;
        private readonly ITelemetry _savedTelemetry = Global.Telemetry;

        public DsaDataDirectory()
        {
            File.WriteAllText(Path.Combine(_root, "registry.json"), "{}");
            Environment.SetEnvironmentVariable("DSA_REGISTRY", Path.Combine(_root, "registry.json"));
            Environment.SetEnvironmentVariable("SystemRoot", Path.Combine(_root, "Windows"));
            Global.Logging = new NoLogging();
            Global.Telemetry = new TelemetryController(new DcaTelemetry(), "1.0.0.0");
            new SettingsSourceController().SaveStringSetting(SettingsReadController.DSA_DIRECTORY_FALLBACK_SETTING_NAME, "True");
            Settings = new SettingsReadController();
            DataFolder = Directory.CreateDirectory(Settings.GetDsaDataDirectory()).FullName;
        }

        /// <summary>
        /// The settings that name the directory.
        /// </summary>
        public SettingsReadController Settings { get; }

        /// <summary>
        /// The Data folder.
        /// </summary>
        public string DataFolder { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DSA_REGISTRY", null);
            Environment.SetEnvironmentVariable("SystemRoot", _systemRoot);
            Global.Logging = _savedLogging;
            Global.Telemetry = _savedTelemetry;
            Directory.Delete(_root, true);
        }
    }
}
