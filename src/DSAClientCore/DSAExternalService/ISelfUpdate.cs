/*
 * Service contract with a single operation returning an IsLatest result.
 */
using System.ServiceModel;

namespace DSAExternalService
{
    [ServiceContract]
    public interface ISelfUpdate
    {
        [OperationContract]
        DSARestService.ClientModels.IsLatestResult IsLatest();
    }
}
