/*
 * Serializable reply envelope with a success flag, a primary exception detail and a list of
 * additional ones, shared by derived responses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DSAExternalService
{
    [DataContract]
    public class BaseResponse
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public ExceptionDetail Exception { get; set; }

        [DataMember]
        public List<ExceptionDetail> AdditionalExceptions { get; set; }
    }
}
