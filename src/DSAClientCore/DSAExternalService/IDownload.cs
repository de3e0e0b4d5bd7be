/*
 * Service contract for downloads: start a list of records, poll per-record progress, or cancel by
 * a nullable record id; each call takes a session id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace DSAExternalService
{
    [ServiceContract]
    public interface IDownload
    {
        [OperationContract]
        void StartDownload(UInt64 sessionId, List<uint> recordIds);

        [OperationContract]
        List<DSARestService.ClientModels.DownloadStatus> DownloadProgress(UInt64 sessionId);

        [OperationContract]
        void CancelDownload(UInt64 sessionId, uint? recordId);
    }
}
