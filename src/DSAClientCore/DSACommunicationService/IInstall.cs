/*
 * Service contract returning install details for an update identified by an integer id.
 */
using Intel.DSA.CommonCore.WcfModels;
using System.ServiceModel;

namespace DSACommunicationService
{
    [ServiceContract]
    public interface IInstall
    {
        [OperationContract]
        InstallDetail GetInstallDetail(int updateId);
    }
}
