using System;
using System.Linq;
using System.Text.Json;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Enums;
using Result = DSABridge.Managed.Models.Result;

namespace DSABridge.Managed
{
    /// <summary>
    /// Starts and cancels downloads through the local service and polls their progress.
    /// </summary>
    public class Download
    {
        /// <summary>
        /// Success only means the service accepted the POST; any HTTP or network failure becomes
        /// Error.
        /// </summary>
        public Result StartDownloadingUpdate(RestClient restClient, uint updateId)
        {
            return Post(restClient, builder => (builder.GetDownloadRequest(updateId, out string requestBody), requestBody));
        }

        /// <summary>
        /// Success only means the service accepted the POST; any HTTP or network failure becomes
        /// Error.
        /// </summary>
        public Result CancelDownloadingUpdate(RestClient restClient, uint updateId)
        {
            return Post(restClient, builder => (builder.GetCancelDownloadRequest(updateId, out string requestBody), requestBody));
        }

        /// <summary>
        /// isComplete is set on every path, so callers can stop polling whenever it is true: a
        /// download that is done is complete with Success, one that stopped otherwise (cancelled,
        /// paused, failed), or that the service does not know, is complete with Error.
        /// </summary>
        public Result CheckDownloadProgress(RestClient restClient, uint updateId, out bool isComplete, out uint percentComplete)
        {
            isComplete = false;
            percentComplete = 0;

            try
            {
                Uri uri = restClient.RequestBuilder.GetDownloadProgressRequest();
                string responseBody = restClient.GetResponseFromService(uri);
                AllDownloadsStatus allDownloadsStatus = JsonSerializer.Deserialize<AllDownloadsStatus>(responseBody, Config.JsonSerializerOptions);
                DownloadStatus downloadStatus = allDownloadsStatus.Downloads.FirstOrDefault(d => d.Id == updateId);
                if (downloadStatus == null)
                {
                    isComplete = true;
                    return Result.Error;
                }

                if (downloadStatus.Size > 0)
                {
                    percentComplete = (uint)(downloadStatus.BytesDownloaded * 100 / downloadStatus.Size);
                }

                switch (downloadStatus.Status)
                {
                    // A suspended download waits to go on.
                    case DownloadState.Unstarted:
                    case DownloadState.Downloading:
                    case DownloadState.SUSPENDED:
                        return Result.Success;
                    case DownloadState.COMPLETED:
                        isComplete = true;
                        return Result.Success;
                    default:
                        isComplete = true;
                        return Result.Error;
                }
            }
            catch
            {
                isComplete = true;
                return Result.Error;
            }
        }

        /// <summary>
        /// Sends the request the builder makes; the response body is not read.
        /// </summary>
        private static Result Post(RestClient restClient, Func<RestClientRequestBuilder, (Uri Uri, string Body)> makeRequest)
        {
            try
            {
                (Uri uri, string requestBody) = makeRequest(restClient.RequestBuilder);
                restClient.PostResponseFromService(uri, requestBody);

                return Result.Success;
            }
            catch
            {
                return Result.Error;
            }
        }
    }
}
