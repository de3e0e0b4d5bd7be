/*
 * Scan reply that extends the base envelope with a session id, an inventory tree and the device
 * list, all serialized as data members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAExternalService
{
    [DataContract]
    public class DetectionResult : BaseResponse
    {
        [DataMember]
        public UInt64 SessionId { get; set; }

        [DataMember]
        public SystemInventoryNode Inventory { get; set; }

        [DataMember]
        public List<ClientModels.Device> Devices { get; set; }
    }
}
