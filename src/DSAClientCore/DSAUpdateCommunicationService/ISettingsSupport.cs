using System.ServiceModel;

namespace DSAUpdateCommunicationService
{
    /// <summary>
    /// What the update service does when the service's settings change.
    /// </summary>
    [ServiceContract]
    public interface ISettingsSupport
    {
        /// <summary>
        /// Reopens the update service's logs.
        /// </summary>
        [OperationContract]
        void RestartLogging();
    }
}
