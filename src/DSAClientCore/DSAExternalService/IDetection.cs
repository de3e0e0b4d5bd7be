/*
 * Service contract for two scan operations, both taking language and country and returning a
 * detection result.
 */
using System.ServiceModel;

namespace DSAExternalService
{
    [ServiceContract]
    public interface IDetection
    {
        [OperationContract]
        DetectionResult GetProductsAndDownloads(string language, string country);

        [OperationContract]
        DetectionResult GetDownloads(string language, string country);
    }
}
