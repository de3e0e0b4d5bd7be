/*
 * Service contract for reading the last automatic scan details and posting event notifications,
 * which Dsa forwards to controllers.
 */
using DSAClientCore.Models;
using System.ServiceModel;

namespace DSACommunicationService
{
    [ServiceContract]
    public interface INotification
    {
        [OperationContract]
        DSAClientCore.WcfModels.AutoDetectDetails GetLastScanDetails();

        [OperationContract]
        void AddEventNotification(DSAClientCore.Models.EventNotificationTypes notificationType);
    }
}
