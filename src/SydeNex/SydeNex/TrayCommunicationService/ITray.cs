using System.ServiceModel;

namespace SydeNex.TrayCommunicationService;

/// <summary>
/// The tray's endpoint (Common.TRAY_SERVICE_ENDPOINT): the operations of ITrayControl and
/// ISettingsSupport, each under its own contract's action ("http://tempuri.org/ITrayControl/Stop",
/// "http://tempuri.org/ISettingsSupport/OpenFolderDialog", ...), as the service helper's client
/// view SydeNexCommunicationServiceProxy.ITray calls them.
/// </summary>
[ServiceContract]
public interface ITray : ITrayControl, ISettingsSupport
{
}
