/*
 * Forwards each operation of the service's "dsa" contract over the WCF channel that ClientBase
 * builds from the binding and address given to the constructor. Every member calls the same-named
 * operation on Channel and returns its answer unchanged, so the class adds no logic or state of
 * its own beyond the base's channel.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using DSAClientCore.WcfModels;
using Intel.DSA.CommonCore.WcfModels;

namespace DSACommunicationServiceProxy
{
    /// <summary>
    /// Client of the service's "dsa" endpoint (net.pipe://localhost/dsa/dsa): each call goes over
    /// a channel to the service and returns its answer.
    /// </summary>
    public class DsaClient : ClientBase<IDsa>, IDsa
    {
        /// <summary>
        /// A client of the endpoint at <paramref name="remoteAddress"/> over
        /// <paramref name="binding"/>.
        /// </summary>
        public DsaClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public InstallDetail GetInstallDetail(int updateId) => Channel.GetInstallDetail(updateId);

        /// <summary>
        /// Hands back the channel's task without awaiting it, so a failed call surfaces only when
        /// the caller awaits the task.
        /// </summary>
        public Task<InstallDetail> GetInstallDetailAsync(int updateId) => Channel.GetInstallDetailAsync(updateId);

        public AutoDetectDetails GetLastScanDetails() => Channel.GetLastScanDetails();

        public Task<AutoDetectDetails> GetLastScanDetailsAsync() => Channel.GetLastScanDetailsAsync();

        /// <summary>
        /// The call completes once the service has taken the notification type; no answer is
        /// returned.
        /// </summary>
        public void AddEventNotification(EventNotificationTypes notificationType) => Channel.AddEventNotification(notificationType);

        public Task AddEventNotificationAsync(EventNotificationTypes notificationType) => Channel.AddEventNotificationAsync(notificationType);

        /// <summary>
        /// Passes the folder dialog's outcome and the chosen folder to the service.
        /// </summary>
        public void OpenFolderDialogResult(SelectFolderResult selectFolderResult, string selectedFolder) => Channel.OpenFolderDialogResult(selectFolderResult, selectedFolder);

        public Task OpenFolderDialogResultAsync(SelectFolderResult selectFolderResult, string selectedFolder) => Channel.OpenFolderDialogResultAsync(selectFolderResult, selectedFolder);

        /// <summary>
        /// Passes the culture name to the service unchanged.
        /// </summary>
        public void SetSystemDefaultLanguage(string currentCultureName) => Channel.SetSystemDefaultLanguage(currentCultureName);

        public Task SetSystemDefaultLanguageAsync(string currentCultureName) => Channel.SetSystemDefaultLanguageAsync(currentCultureName);
    }
}
