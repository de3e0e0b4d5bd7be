using System.ServiceModel;

namespace DSAExternalService
{
    /// <summary>
    /// The contract of the service's "external" endpoint for other programs: scan, download,
    /// install and self-update operations, each under its part's name (IDetection/…,
    /// IDownload/…, IInstall/…, ISelfUpdate/…), as the client proxy calls them.
    /// </summary>
    [ServiceContract]
    public interface IExternal : IDetection, IDownload, IInstall, ISelfUpdate
    {
    }
}
