using DSAClientCore.Controllers.Session;
using DSAClientCore.Models;

namespace DSARestService
{
    /// <summary>
    /// Downloads of the session's updates, for the REST API and the external WCF service.
    /// </summary>
    public class Download
    {
        /// <summary>
        /// Starts downloading the updates.
        /// </summary>
        /// <exception cref="ArgumentException">An id is none of the session's updates.</exception>
        public Task Start(List<int> ids, bool fromIntegrationBridge = false)
        {
            return PersistentSession.GetInstance().SessionController.StartDownloads(ids, fromIntegrationBridge);
        }

        /// <summary>
        /// The progress of every download.
        /// </summary>
        public Task<AllDownloadsStatus> GetProgress()
        {
            return PersistentSession.GetInstance().SessionController.GetDownloadProgress();
        }

        /// <summary>
        /// Cancels the update's download, or every download when <paramref name="id"/> is null, and
        /// returns the progress then.
        /// </summary>
        /// <exception cref="ArgumentException">The id is none of the downloads.</exception>
        public async Task<AllDownloadsStatus> Cancel(int? id)
        {
            SessionController session = PersistentSession.GetInstance().SessionController;
            await session.CancelDownload(id);
            return await session.GetDownloadProgress();
        }
    }
}
