using System.ServiceModel;

namespace SydeNex.TrayCommunicationService;

/// <summary>
/// Closing the tray (the service helper's "stoptray").
/// </summary>
[ServiceContract]
public interface ITrayControl
{
    [OperationContract]
    void Stop();
}
