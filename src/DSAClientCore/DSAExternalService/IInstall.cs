/*
 * Service contract for installs: start a list of records, poll per-record status, or cancel by a
 * nullable record id; each call takes a session id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace DSAExternalService
{
    [ServiceContract]
    public interface IInstall
    {
        [OperationContract]
        void StartInstall(UInt64 sessionId, List<uint> recordIds);

        [OperationContract]
        List<DSARestService.ClientModels.InstallStatus> InstallProgress(UInt64 sessionId);

        [OperationContract]
        void CancelInstall(UInt64 sessionId, uint? recordId);
    }
}
