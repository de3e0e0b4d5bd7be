using DSAClientCore.Controllers.Session;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;

namespace DSARestService
{
    /// <summary>
    /// The scan results of the service's session, for the REST API's detect routes.
    /// </summary>
    public class Detect
    {
        /// <summary>
        /// The session's results in <paramref name="userLanguage"/>; a session of another language
        /// or settings is refreshed first. The page (not the integration bridge) also learns
        /// whether to start installing at once.
        /// </summary>
        /// <param name="historyPageSize">The number of install history entries the results hold.</param>
        public Task<ScanResults> GetProductsAndDownloads(UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge)
        {
            return Scan(session => session.GetResults(userLanguage, historyPageSize, fromIntegrationBridge,
                PersistentSession.GetInstance().Settings, !fromIntegrationBridge));
        }

        /// <summary>
        /// Scans again (new configuration data where it changed) and returns the results.
        /// </summary>
        public Task<ScanResults> GetProductsAndDownloadsRefresh(UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge)
        {
            return Scan(session => session.GetResultsRefresh(userLanguage, historyPageSize, fromIntegrationBridge,
                PersistentSession.GetInstance().Settings));
        }

        /// <summary>
        /// Scans again after installs, so the results show what they changed.
        /// </summary>
        public Task<ScanResults> GetProductsAndDownloadsAfterInstall(UserLanguage userLanguage, int historyPageSize, bool fromIntegrationBridge)
        {
            return Scan(session => session.GetResultsAfterInstall(userLanguage, historyPageSize, fromIntegrationBridge,
                PersistentSession.GetInstance().Settings));
        }

        /// <summary>
        /// A session that could not start answers with that failure.
        /// </summary>
        private static async Task<ScanResults> Scan(Func<SessionController, Task<ScanResults>> scan)
        {
            PersistentSession persistentSession = PersistentSession.GetInstance();
            SessionController session = persistentSession.SessionController;
            if (persistentSession.OnStartFailed)
            {
                return session.GetNotStartedScanResults();
            }
            return await scan(session);
        }
    }
}
