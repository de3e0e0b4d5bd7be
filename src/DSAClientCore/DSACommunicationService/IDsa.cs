using System.ServiceModel;

namespace DSACommunicationService
{
    /// <summary>
    /// The contract of the service's "dsa" endpoint, which the tray and the service helper call:
    /// the operations of its three parts, each under its part's name (IInstall/…, INotification/…,
    /// ISettings/…), as the client proxy calls them.
    /// </summary>
    [ServiceContract]
    public interface IDsa : IInstall, INotification, ISettings
    {
    }
}
