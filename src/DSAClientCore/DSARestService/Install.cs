using DSAClientCore.Controllers.Session;
using Intel.DSA.CommonCore.Enums;

namespace DSARestService
{
    /// <summary>
    /// Installs of the session's updates, for the REST API and the external WCF service.
    /// </summary>
    public class Install
    {
        /// <summary>
        /// Queues the updates for install in <paramref name="installMode"/>.
        /// </summary>
        /// <exception cref="ArgumentException">An id is none of the session's updates.</exception>
        /// <exception cref="DSAClientCore.Models.RebootRequiredException">The computer must restart first.</exception>
        public Task Start(List<int> ids, InstallMode installMode, bool fromIntegrationBridge = false)
        {
            return PersistentSession.GetInstance().SessionController.StartInstalls(ids, installMode, fromIntegrationBridge);
        }

        /// <summary>
        /// The progress of the installs.
        /// </summary>
        /// <exception cref="DSAClientCore.Models.SessionNoProgressAvailableException">No install has been asked for.</exception>
        public Task<Dictionary<string, object>> GetProgress()
        {
            return PersistentSession.GetInstance().SessionController.GetInstallProgress();
        }

        /// <summary>
        /// Cancels the update's install, or every install when <paramref name="id"/> is null, and
        /// returns the progress then.
        /// </summary>
        /// <exception cref="ArgumentException">The id is none of the installs.</exception>
        public async Task<Dictionary<string, object>> Cancel(int? id)
        {
            SessionController session = PersistentSession.GetInstance().SessionController;
            await session.CancelInstall(id);
            return await session.GetInstallProgress();
        }
    }
}
