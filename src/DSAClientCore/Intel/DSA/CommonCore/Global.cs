using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore
{
    /// <summary>
    /// The process-wide logging, telemetry, localization and registry instances. A program's
    /// start assigns the loggers and telemetry; until then they are null.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// The main log. It logs nothing until the program sets its own: what is made before then
        /// (the service's settings controllers, which keep the log they are made with) has a log
        /// to write to.
        /// </summary>
        public static ILogging Logging { get; set; } = new NoLogging();

        /// <summary>
        /// The log of network requests and responses.
        /// </summary>
        public static ILogging NetworkLogging { get; set; }

        /// <summary>
        /// Where exceptions and snapshots are recorded.
        /// </summary>
        public static ITelemetry Telemetry { get; set; }

        /// <summary>
        /// Language and culture mapping.
        /// </summary>
        public static ILocalization Localization { get; set; } = new LocalizationController();

        /// <summary>
        /// Registry access.
        /// </summary>
        public static RegistryController Registry { get; set; } = new RegistryController();

        /// <summary>
        /// The event log source that the program registered, used where no log file can be written.
        /// </summary>
        public static string EventLogSource { get; set; }
    }
}
