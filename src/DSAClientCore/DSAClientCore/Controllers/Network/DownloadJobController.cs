/*
 * Downloads a single update file to the downloads directory in the background, resuming from a
 * hidden partial file when one exists. Start checks that the job is not already running and sizes
 * the partial file with PreallocateFileSpace. It then either finishes at once when the file is
 * already full length or launches DownloadAsync on a worker task. DownloadAsync retries HTTP
 * failures for user-initiated jobs and turns every other failure into a stop state, while
 * DownloadRequestAsync streams bytes with a Range request, checks size and hash, and renames the
 * file into place. Progress and the final state leave the class only through the DownloadProgress
 * and DownloadStopped events, and the _inProgress flag under _inProgressLock is shared by Start,
 * Stop and the worker.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace DSAClientCore.Controllers.Network
{
    /// <summary>
    /// Callers set Update and Priority before calling Start; Stop cancels the running worker, and a
    /// later Start resumes from whatever the partial file holds.
    /// </summary>
    internal class DownloadJobController : IDownloadJob
    {
        /// <summary>
        /// Counts total attempts, not retries: with 4, the request runs at retry counts 0 to 3,
        /// waiting 1, 3 and 5 seconds before the later three; automatic jobs get only the first
        /// attempt.
        /// </summary>
        private const int MAX_DOWNLOAD_ATTEMPTS_USER_INITIATED = 4;
        private const int MAX_DOWNLOAD_ATTEMPTS_AUTOMATIC = 1;
        /// <summary>
        /// True from the moment Start accepts the job until the worker finishes or fails; read and
        /// written only inside _inProgressLock because Start, Stop and the worker task run on
        /// different threads.
        /// </summary>
        private bool _inProgress;
        private Task _downloadTask;
        /// <summary>
        /// Created fresh on each accepted Start; Stop cancels it, and the read loop in
        /// DownloadRequestAsync checks the copied token after every chunk.
        /// </summary>
        private CancellationTokenSource _downloadTokenSource;
        private CancellationToken _downloadCancellationToken;

        public event DownloadDataReceivedEvent? DownloadProgress;
        public event DownloadStoppedEvent? DownloadStopped;

        private readonly object _inProgressLock = new();
        /// <summary>
        /// Null until the first request creates it, so SetStopEvent must check it before use; each
        /// request replaces it with a new instance.
        /// </summary>
        private Stopwatch? _downloadTimer;
        private readonly ILogging _logging;
        private readonly ITelemetry _telemetry;
        private readonly IFileSystemSafety _fileSystemSafety;
        private readonly ISettingsRead _readOnlySettings;
        /// <summary>
        /// Read once at construction, so every path built here (partial file, final file, hash
        /// input) uses the same directory for the job's lifetime.
        /// </summary>
        private readonly string _downloadDirectory;
        private readonly bool _fromIntegrationBridge;
        /// <summary>
        /// Required by Start, which throws ArgumentNullException when it is null; its Size also
        /// forms the upper bound of the Range header on resumed requests.
        /// </summary>
        public UpdateDownload? Update { get; set; }
        /// <summary>
        /// Chooses the attempt limit, the User-Agent form, and whether a cancelled download reports
        /// PAUSED or SUSPENDED.
        /// </summary>
        public DownloadPriorityLevel Priority { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        internal DownloadJobController(ILogging logging, ITelemetry telemetry, bool fromIntegrationBridge)
        {
            // Builds its own settings reader and file-safety checker over a new
            // FileSystemController; the second constructor takes both as arguments instead.
            _logging = logging;
            _telemetry = telemetry;
            _readOnlySettings = new SettingsReadController();
            _downloadDirectory = _readOnlySettings.GetDownloadsDirectory();
            IFileSystem fileSystem = new FileSystemController();
            _fileSystemSafety = new FileSystemSafetyController(fileSystem);
            _fromIntegrationBridge = fromIntegrationBridge;
        }
        /// <summary>
        /// Same setup as the first constructor, but the downloads directory is read from the
        /// settings reader the caller supplies.
        /// </summary>
        internal DownloadJobController(ILogging logging, ITelemetry telemetry, bool fromIntegrationBridge, ISettingsRead readOnlySettings, IFileSystemSafety fileSystemSafety)
        {
            _logging = logging;
            _telemetry = telemetry;
            _readOnlySettings = readOnlySettings;
            _downloadDirectory = _readOnlySettings.GetDownloadsDirectory();
            _fileSystemSafety = fileSystemSafety;
            _fromIntegrationBridge = fromIntegrationBridge;
        }

        public void Start()
        {
            // Validated before taking the lock, so a missing update never marks the job as busy.
            if (Update == null)
            {
                throw new ArgumentNullException(nameof(Update));
            }

            // Checking & Setting if a download is already in progress and then we return
            lock (_inProgressLock)
            {
                // The check and the set happen under one lock so two concurrent Start calls cannot
                // both pass; the second only logs a warning and returns without raising any event.
                if (_inProgress)
                {
                    _logging.TraceWarning($"Id: {Update.Id}, Filename: {Update.FileName}, Priority: {Priority} is already in progress", GetType(), "Start");
                    return;
                }
                _inProgress = true;
            }
            _logging.TraceInformation($"Id: {Update.Id}, Filename: {Update.FileName}, Priority: {Priority}", GetType(), "Start");

            // Snapshot of the update's name, id, URL, size and hash used by the later steps,
            // though the Range header still reads Update.Size directly.
            var downloadInfo = new DownloadInfo(Update.FileName, Update.Id, Update.DownloadUrl, Update.Size, Update.Hash);
            long bytesAlreadyDownloaded = 0;
            try
            {
                // Returns 0 for a new file or the old length of an existing partial file, which is
                // how a paused download resumes; e.g. a 1000-byte update whose partial file holds
                // 400 bytes resumes at offset 400.
                bytesAlreadyDownloaded = PreallocateFileSpace(downloadInfo, _downloadDirectory);

                // A partial file already at full length skips the network entirely: it is
                // hash-checked, renamed and reported COMPLETED. If the hash fails, CheckHash
                // throws WrongDownloadHashException, which is handled below by starting over.
                if (bytesAlreadyDownloaded == downloadInfo.FileSize)
                {
                    // Already done! No benefit in going further
                    var inProgressFilename = GetInProgressFilename(downloadInfo.FileName);
                    CheckHash(inProgressFilename, downloadInfo);
                    RenameInProgressFileToActualFile(inProgressFilename, downloadInfo.FileName);
                    SetStopEvent(DownloadState.COMPLETED, downloadInfo.Id, bytesAlreadyDownloaded);
                    lock (_inProgressLock)
                    {
                        _inProgress = false;
                    }

                    return;
                }

                // Reports the starting position before the worker runs, so listeners see, for
                // example, 400 of 1000 at once on a resume.
                DownloadProgress?.Invoke(this, new DownloadDataReceivedEventArgs(downloadInfo.Id, bytesAlreadyDownloaded, downloadInfo.FileSize));
            }
            catch (IOException ex)
            {
                // Only the low 16 bits of HResult are compared; e.g. an HResult of 0x80070070
                // masks to 0x0070 and takes the insufficient-disk-space branch, while any other
                // code becomes IO_ERROR. This catch also covers the rename, since File.Move raises
                // IOException when the final file already exists.
                var errorCode = ex.HResult;
                var hresultCode = errorCode & 0xFFFF;
                if (hresultCode == 0x27 || hresultCode == 0x70)
                {
                    _logging.TraceError("Failed to download " + downloadInfo.DownloadUrl + ". Insufficient disk space.", GetType(), "Start");
                    // Reported with zero bytes; no worker is started on this path.
                    ProcessDownloadError(DownloadState.INSUFFICIENT_DISK_SPACE, downloadInfo, 0, ex);
                }
                else
                {
                    _logging.TraceError($"Failed to download {downloadInfo.DownloadUrl}: Error code 0x{hresultCode:X4}", GetType(), "Start");
                    ProcessDownloadError(DownloadState.IO_ERROR, downloadInfo, 0, ex);
                }

                lock (_inProgressLock)
                {
                    _inProgress = false;
                }
                return;
            }
            catch (WrongDownloadHashException)
            {
                // Delete file, reset bytesAlreadyDownloaded. Try once more.
                try
                {
                    // Reached when the full-length partial file fails its hash: deleting it makes
                    // PreallocateFileSpace recreate it empty and return 0, and execution falls
                    // through to a fresh download from the beginning.
                    var deletePath = Path.Combine(_downloadDirectory, GetInProgressFilename(downloadInfo.FileName));
                    _fileSystemSafety.SafeFileDelete(deletePath);
                    bytesAlreadyDownloaded = PreallocateFileSpace(downloadInfo, _downloadDirectory);
                }
                catch
                {
                    // Any failure while resetting clears the flag before rethrowing, so the job
                    // can be started again.
                    lock (_inProgressLock)
                    {
                        _inProgress = false;
                    }
                    throw;
                }
            }
            catch
            {
                // Any other exception, such as UnsafeFileException from the path checks, reaches
                // the caller after the flag is cleared.
                lock (_inProgressLock)
                {
                    _inProgress = false;
                }
                throw;
            }

            // The error paths above clear the flag before they return or rethrow. Setting it here
            // again keeps the job marked as busy until DownloadAsync clears it when the last
            // attempt ends.
            lock (_inProgressLock)
            {
                _inProgress = true;
            }
            // A new token source per run means a cancellation from an earlier run does not carry
            // into this one.
            _downloadTokenSource = new CancellationTokenSource();

            _downloadCancellationToken = _downloadTokenSource.Token;

            // Start returns as soon as the task is queued; the outcome arrives only through the
            // events.
            _downloadTask = Task.Run(async () => await DownloadAsync(downloadInfo, bytesAlreadyDownloaded, _downloadDirectory, 0), _downloadCancellationToken);
            _logging.TraceInformation($"Download task started ({downloadInfo.Id}), Priority: {Priority}", GetType(), "Start");
        }


        public void Stop()
        {
            lock (_inProgressLock)
            {
                // An idle job only logs. Otherwise Cancel only sets the token; the worker notices
                // it after the current chunk is written, so DownloadStopped follows later rather
                // than from this call.
                if (!_inProgress)
                {
                    _logging.TraceWarning($"Attempting to stop download already stopped download job ({Update!.Id})", GetType(), "Stop");
                    return;
                }
            }

            _downloadTokenSource!.Cancel();
            _logging.TraceInformation($"Cancel signal sent to download job task ({Update!.Id})", GetType(), "Stop");
        }

        /// <summary>
        /// Either creates a locked/empty file with the file size of the download,
        /// or sets the size of the existing file and returns its previous length.
        /// </summary>
        private long PreallocateFileSpace(DownloadInfo downloadInfo, string downloadDirectory)
        {
            // The partial file is the final name with a leading dot, in the same directory; e.g.
            // "setup.exe" becomes ".setup.exe".
            var inProgressFilename = GetInProgressFilename(downloadInfo.FileName);
            var inProgressPath = Path.Combine(downloadDirectory, inProgressFilename);
            PathSafetyEnum pathSafetyResult;
            long bytesAlreadyDownloaded = 0;
            if (!File.Exists(inProgressPath))
            {
                // Safety is checked before the file is created or opened, and a failure throws
                // UnsafeFileException, which Start does not catch itself.
                pathSafetyResult = _fileSystemSafety.IsFileSafe(inProgressPath);
                if (pathSafetyResult != PathSafetyEnum.SAFE)
                {
                    throw new UnsafeFileException($"{inProgressFilename} is not safe: {pathSafetyResult}");
                }
                // The new file is sized to the full update length at once, so running out of disk
                // space surfaces here as an IOException rather than partway through the download.
                using var fileStream = new FileStream(inProgressPath, FileMode.Create, FileAccess.Write, FileShare.None);
                fileStream.SetLength(downloadInfo.FileSize);
            }
            else
            {
                pathSafetyResult = _fileSystemSafety.IsFileSafe(inProgressPath);
                if (pathSafetyResult != PathSafetyEnum.SAFE)
                {
                    throw new UnsafeFileException($"{inProgressFilename} is not safe: {pathSafetyResult}");
                }
                // The existing length is read before SetLength changes it; this length measures
                // progress because DownloadRequestAsync truncates the file to the bytes written
                // when its loop ends.
                bytesAlreadyDownloaded = new FileInfo(inProgressPath).Length;
                using var fileStream = new FileStream(inProgressPath, FileMode.Open, FileAccess.Write, FileShare.None);
                // Grows a partial file back to full size, or shrinks a longer one; FileShare.None
                // locks it only until the using block disposes the stream.
                fileStream.SetLength(downloadInfo.FileSize);
            }

            var fileInfo = new FileInfo(inProgressPath);
            // Marked hidden while incomplete; RenameInProgressFileToActualFile clears the flag
            // after the move.
            fileInfo.Attributes |= FileAttributes.Hidden;
            return bytesAlreadyDownloaded;
        }

        /// <summary>
        /// Runs one attempt and calls itself for the next, so a chain of nested calls replaces a
        /// loop. Each nested call handles its own final failure in its outer catch, so the caller's
        /// await returns normally and only the innermost call reports an error.
        /// </summary>
        private async Task DownloadAsync(DownloadInfo downloadInfo, long bytesAlreadyDownloaded, string downloadDirectory, int retryCount)
        {
            try
            {
                // Initial timeout of 100s, +100s for each retry
                int timeout = DownloadController.RESPONSE_TIMEOUT;
                int maxDownloadAttempts = Priority == DownloadPriorityLevel.UserInitiated ? MAX_DOWNLOAD_ATTEMPTS_USER_INITIATED : MAX_DOWNLOAD_ATTEMPTS_AUTOMATIC;
                if (retryCount > 0)
                {
                    // Waits grow by two seconds per retry: retry 1 waits 1000 ms, retry 2 waits
                    // 3000 ms and retry 3 waits 5000 ms.
                    int waitTime = 1000 + ((retryCount - 1) * 2000);
                    // With retryCount 2, the value computed and logged here is three times
                    // RESPONSE_TIMEOUT.
                    timeout += retryCount * DownloadController.RESPONSE_TIMEOUT;
                    _logging.TraceInformation($"Waiting {waitTime / 1000} seconds before retrying download of {downloadInfo.DownloadUrl} with {timeout}ms timeout", GetType());
                    await Task.Delay(waitTime);
                }
                try
                {
                    await DownloadRequestAsync(downloadInfo, bytesAlreadyDownloaded, downloadDirectory);
                    // Cleared only after a request returns without throwing, which covers
                    // completed, paused and suspended outcomes alike.
                    lock (_inProgressLock)
                    {
                        _inProgress = false;
                    }
                }
                catch (DownloadRequestException ex) when (ex.InnerException is HttpRequestException)
                {
                    // Log the warning with full exception details including the message
                    _logging.TraceWarning($"HTTP Request exception while downloading {downloadInfo.DownloadUrl}", ex, GetType());

                    // Only wrapped HttpRequestExceptions reach this test; other failures skip the
                    // filter and go straight to the outer catch. E.g. user-initiated retryCount 0
                    // retries since 1 < 4, retryCount 3 gives up since 4 < 4 is false, and
                    // automatic gives up at once since 1 < 1 is false.
                    if (retryCount + 1 < maxDownloadAttempts)
                    {
                        // Retries from the same starting offset that this attempt received.
                        await DownloadAsync(downloadInfo, bytesAlreadyDownloaded, downloadDirectory, ++retryCount);
                    }
                    else
                    {
                        _logging.TraceError($"Failed to download {downloadInfo.DownloadUrl} after {maxDownloadAttempts} attempt(s). Aborting.", GetType());
                        // Rethrown out of the inner try so the outer catch of this same call
                        // clears the flag and reports HTTP_REQUEST_ERROR.
                        throw;
                    }
                }
            }
            catch (DownloadRequestException ex)
            {
                // Cleared before the stop event is raised, so a listener reacting to it can call
                // Start again.
                lock (_inProgressLock)
                {
                    _inProgress = false;
                }
                // Maps the wrapped cause to the state that DownloadStopped reports. HTTP failures
                // get HTTP_REQUEST_ERROR, I/O, access and null-reference failures get IO_ERROR,
                // and a 404 gets UPDATE_ID_ERROR. Size or hash mismatches, like any other cause
                // such as UnsafeFileException, become FAILED. The byte count is the offset the
                // failed request started from.
                switch (ex.InnerException)
                {
                    case HttpRequestException httpEx:
                        ProcessDownloadError(DownloadState.HTTP_REQUEST_ERROR, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    case NullReferenceException:
                        ProcessDownloadError(DownloadState.IO_ERROR, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    case IOException ioEx:
                        ProcessDownloadError(DownloadState.IO_ERROR, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    case UnauthorizedAccessException unauthorizedEx:
                        ProcessDownloadError(DownloadState.IO_ERROR, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    case UpdateUnavailableException updateUnavailableEx:
                        ProcessDownloadError(DownloadState.UPDATE_ID_ERROR, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    case WrongDownloadSizeException wrongSizeEx:
                        ProcessDownloadError(DownloadState.FAILED, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    case WrongDownloadHashException wrongHashEx:
                        ProcessDownloadError(DownloadState.FAILED, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                    default:
                        ProcessDownloadError(DownloadState.FAILED, downloadInfo, ex.BytesDownloaded, ex.InnerException!);
                        break;
                }
            }
        }

        /// <summary>
        /// Used by every method here that touches the partial file, so all of them agree on its
        /// name.
        /// </summary>
        internal static string GetInProgressFilename(string downloadFileName) => "." + downloadFileName;

        /// <summary>
        /// Every exception thrown in here is wrapped in a DownloadRequestException. The in-progress
        /// flag is cleared by DownloadAsync once no further attempt follows.
        /// </summary>
        private async Task DownloadRequestAsync(DownloadInfo downloadInfo, long bytesAlreadyDownloaded, string downloadDirectory)
        {
            // Fixed at the starting offset and never updated, so the wrapper exception carries
            // where the request began, not how far it got.
            long bytesDownloaded = bytesAlreadyDownloaded;
            try
            {
                var dynamicProxy = new DynamicProxy
                {
                    Credentials = CredentialCache.DefaultCredentials
                };
                var httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    Proxy = dynamicProxy,
                    UseProxy = true,
                };
                // A new handler and client are built for each request, and the proxy uses the
                // system default credentials.
                var httpClient = new HttpClient(httpClientHandler) { Timeout = TimeSpan.FromMilliseconds(DownloadController.RESPONSE_TIMEOUT) };
                var downloadRequest = new HttpRequestMessage(HttpMethod.Get, downloadInfo.DownloadUrl);

                // A resume asks only for the missing bytes; e.g. with 400 bytes on disk the
                // request covers offset 400 through Update.Size.
                if (bytesAlreadyDownloaded > 0)
                {
                    // Request the rest of the file
                    downloadRequest.Headers.Range = new RangeHeaderValue(bytesAlreadyDownloaded, Update!.Size);
                }

                // Change the user-agent to include "DSA" in order to use the Microsoft CDN (Azure Front Door)
                if (Priority == DownloadPriorityLevel.UserInitiated)
                {
                    // Priority decides the User-Agent: user-initiated jobs add a DSA product
                    // token, and other jobs send the same token with a "+AD" suffix.
                    var userAgent = new ProductInfoHeaderValue("DSA", Common.DsaVersionString);
                    downloadRequest.Headers.UserAgent.Add(userAgent);
                }
                else
                {
                    //preceed DSA version with AD for ArcWelder ie "DSA/26.0.0.7+AD"
                    downloadRequest.Headers.Add("User-Agent", "DSA/" + Common.DsaVersionString + "+AD");
                }

                // Created per request and stopped by SetStopEvent when the request reports its
                // outcome.
                _downloadTimer = new Stopwatch();
                _downloadTimer.Start();

                var inProgressFilename = GetInProgressFilename(downloadInfo.FileName);
                var inProgressPath = Path.Combine(downloadDirectory, inProgressFilename);

                long totalBytesWritten = bytesAlreadyDownloaded;
                long actualFileSize = 0;
                bool isInterrupted = false;

                // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                // streamed in chunks below rather than buffered in memory.
                using (var downloadResponse = await httpClient.SendAsync(downloadRequest, HttpCompletionOption.ResponseHeadersRead))
                {
                    _logging.TraceInformation($"Url: {downloadInfo.DownloadUrl} Verb: {downloadRequest.Method}", GetType(), "DownloadRequestAsync");
                    // A 404 becomes UpdateUnavailableException, reported as UPDATE_ID_ERROR; any
                    // other failure status becomes UnsuccessfulHttpResponseException, reported as
                    // FAILED. Neither is retried, because neither is an HttpRequestException.
                    if (!downloadResponse.IsSuccessStatusCode)
                    {
                        _logging.TraceError($"Request failed: {(int)downloadResponse.StatusCode} {downloadResponse.ReasonPhrase}", GetType(), "DownloadRequestAsync");
                        if (downloadResponse.StatusCode == HttpStatusCode.NotFound)
                        {
                            throw new UpdateUnavailableException();
                        }
                        else
                        {
                            throw new UnsuccessfulHttpResponseException($"Request failed: {(int)downloadResponse.StatusCode} {downloadResponse.ReasonPhrase}");
                        }
                    }

                    // When this value is null, we cannot be sure the URL contains real data.
                    if (downloadResponse.Content.Headers.ContentLength == null)
                    {
                        throw new WrongDownloadSizeException("No content length sent for URL:  " + downloadInfo.DownloadUrl);
                    }
                    // Content-Length covers only the requested range, so the starting offset is
                    // added back; e.g. 600 bytes sent after a 400-byte resume gives 1000, which
                    // must equal the expected size or the request fails before anything is
                    // written.
                    actualFileSize = downloadResponse.Content.Headers.ContentLength.Value + bytesAlreadyDownloaded;
                    _logging.TraceInformation($"Retrieved file size from request response, ContentLength: {downloadResponse.Content.Headers.ContentLength}, File size: {actualFileSize}, File name: {downloadInfo.FileName}", GetType(), "DownloadRequestAsync");

                    if (downloadInfo.FileSize != actualFileSize)
                    {
                        _logging.TraceError($"File size is incorrect for update {downloadInfo.Id}. Expected {downloadInfo.FileSize}, but got {actualFileSize}. Cannot download.", GetType(), "DownloadRequestAsync");
                        throw new WrongDownloadSizeException("File size is incorrect for URL: " + downloadInfo.DownloadUrl);
                    }

                    using Stream networkStream = await downloadResponse.Content.ReadAsStreamAsync();
                    // The partial file is checked again just before it is opened for writing.
                    PathSafetyEnum fileSafetyResult = _fileSystemSafety.IsFileSafe(inProgressPath);

                    if (fileSafetyResult != PathSafetyEnum.SAFE)
                    {
                        throw new UnsafeFileException($"{inProgressFilename} is not safe: {fileSafetyResult}");
                    }

                    using FileStream fileStream = new(
                        inProgressPath,
                        FileMode.Open,
                        FileAccess.Write,
                        FileShare.None,
                        bufferSize: 4096,
                        useAsync: true);
                    // Writing starts at the resume offset, after the bytes already on disk.
                    fileStream.Position = totalBytesWritten;
                    byte[] buffer = new byte[4096];

                    int bytesRead;
                    // Each chunk of up to 4096 bytes is written and reported before the
                    // cancellation check, so after Stop at most one more chunk is saved and the
                    // last progress event matches the file.
                    while ((bytesRead = await networkStream.ReadAsync(buffer)) > 0)
                    {
                        await fileStream.WriteAsync(buffer, 0, bytesRead);
                        totalBytesWritten += bytesRead;
                        DownloadProgress?.Invoke(this, new DownloadDataReceivedEventArgs(downloadInfo.Id, totalBytesWritten, actualFileSize));
                        if (_downloadCancellationToken.IsCancellationRequested)
                        {
                            isInterrupted = true;
                            _logging.TraceInformation($"Download request task interrupted ({downloadInfo.Id})", GetType(), "DownloadRequestAsync");
                            break;
                        }
                    }
                    // Truncates the preallocated file to what was actually written, so the next
                    // PreallocateFileSpace reads this length as the resume point; e.g. stopping at
                    // 700 of 1000 leaves a 700-byte file.
                    fileStream.SetLength(totalBytesWritten);
                }

                // A cancelled user-initiated job reports PAUSED even if its last chunk completed
                // the file. A cancelled automatic job reports SUSPENDED only while bytes are
                // missing; otherwise it continues to the completion checks.
                if (isInterrupted && Priority == DownloadPriorityLevel.UserInitiated)
                {
                    SetStopEvent(DownloadState.PAUSED, downloadInfo.Id, totalBytesWritten);
                    _logging.TraceInformation($"Downloaded update size: {actualFileSize}, partial size: {totalBytesWritten}, file name: {inProgressFilename}", GetType(), "DownloadRequestAsync");
                }
                else if (isInterrupted && totalBytesWritten < downloadInfo.FileSize)
                {
                    SetStopEvent(DownloadState.SUSPENDED, downloadInfo.Id, totalBytesWritten);
                    _logging.TraceInformation($"Downloaded update size: {actualFileSize}, partial size: {totalBytesWritten}, file name: {inProgressFilename}", GetType(), "DownloadRequestAsync");
                }
                else
                {
                    // Reached when the stream ended on its own, or when an automatic job was
                    // cancelled after its last byte. A result that is too short or too long
                    // deletes the partial file, so the next Start begins again at zero.
                    if (totalBytesWritten != downloadInfo.FileSize)
                    {
                        _logging.TraceError($"File size is incorrect for update {downloadInfo.Id}. Expected {downloadInfo.FileSize}, but got {totalBytesWritten}.", GetType(), "DownloadRequestAsync");
                        _telemetry.RecordException(new FileSizeIncorrectException(downloadInfo.Id.ToString()), this.GetType(), _fromIntegrationBridge);
                        _fileSystemSafety.SafeFileDelete(inProgressPath);
                        throw new WrongDownloadSizeException("Downloaded file size is incorrect for URL: " + downloadInfo.DownloadUrl);
                    }

                    // Both calls can throw; their exceptions are wrapped below, and DownloadAsync
                    // reports a hash mismatch as FAILED and a failed move as IO_ERROR.
                    CheckHash(inProgressFilename, downloadInfo);
                    RenameInProgressFileToActualFile(inProgressFilename, downloadInfo.FileName);

                    _logging.TraceInformation($"Downloaded update size: {actualFileSize}, file name: {downloadInfo.FileName}, hash: {downloadInfo.FileHash}", GetType(), "DownloadRequestAsync");
                    SetStopEvent(DownloadState.COMPLETED, downloadInfo.Id, totalBytesWritten);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including unsafe paths and size or hash mismatches, leaves this
                // method as DownloadRequestException, so DownloadAsync can decide on retries from
                // the inner exception alone.
                throw new DownloadRequestException(bytesDownloaded, ex);
            }
            finally
            {
                // Logged on every exit, whether the request succeeded, was interrupted or failed.
                _logging.TraceInformation($"Download request exited ({Update?.Id}) ", GetType(), "DownloadRequestAsync");
            }
        }

        private void CheckHash(string inProgressFilename, DownloadInfo downloadInfo)
        {
            var inProgressFilePath = Path.Combine(_downloadDirectory, inProgressFilename);
            // The path is checked before hashing because the hash is computed from the file on
            // disk.
            var pathSafetyResult = _fileSystemSafety.IsFileSafe(inProgressFilePath);

            if (pathSafetyResult != PathSafetyEnum.SAFE)
            {
                throw new UnsafeFileException($"{inProgressFilename} is not safe: {pathSafetyResult}");
            }

            string actualHash = SecurityController.CalculateDownloadCenterFileHash(inProgressFilePath);

            // The comparison ignores case, so an expected hash in upper case matches a computed
            // one in lower case. Telemetry is recorded before the throw on both the Start path and
            // the download path.
            if (!actualHash.Equals(downloadInfo.FileHash, StringComparison.OrdinalIgnoreCase))
            {
                _logging.TraceError($"File hash is incorrect for update {downloadInfo.Id}. Expected {downloadInfo.FileHash}, but got {actualHash}.", GetType(), "CheckHash");
                _telemetry.RecordException(new HashIncorrectException(downloadInfo.Id.ToString()), this.GetType(), _fromIntegrationBridge);
                throw new WrongDownloadHashException("Downloaded file hash is incorrect for URL: " + downloadInfo.DownloadUrl);
            }
        }

        private void RenameInProgressFileToActualFile(string inProgressFilename, string finalFilename)
        {
            var finalFilePath = Path.Combine(_downloadDirectory, finalFilename);
            var inProgressFilePath = Path.Combine(_downloadDirectory, inProgressFilename);
            // Only the destination path is checked here. If the final file already exists,
            // File.Move throws IOException, which Start and DownloadAsync both report as IO_ERROR.
            PathSafetyEnum pathSafetyResult = _fileSystemSafety.IsFileSafe(finalFilePath);

            if (pathSafetyResult == PathSafetyEnum.SAFE)
            {
                File.Move(inProgressFilePath, finalFilePath);
                _logging.TraceInformation("Moved " + inProgressFilename + " to " + finalFilename, GetType(), "RenameInProgressFileToActualFile");
                var fileInfo = new FileInfo(finalFilePath);
                // Clears the hidden flag that PreallocateFileSpace set on the partial file, since
                // the attribute moves with the file.
                fileInfo.Attributes &= ~FileAttributes.Hidden;
            }
            else
            {
                throw new UnsafeFileException($"{finalFilename} is not safe: {pathSafetyResult}");
            }
        }

        private void ProcessDownloadError(DownloadState stoppedState, DownloadInfo downloadInfo, long bytesDownloaded, Exception ex)
        {
            // Logs the cause against the URL, then raises DownloadStopped with the given state and
            // byte count.
            _logging.TraceError(ex, downloadInfo.DownloadUrl, GetType(), "ProcessDownloadError");
            SetStopEvent(stoppedState, downloadInfo.Id, bytesDownloaded);
        }

        private void SetStopEvent(DownloadState stoppedState, int updateId, long bytesDownloaded)
        {
            // Stops and resets the shared timer so the next request times from zero. The event is
            // raised on the worker thread for download outcomes and on the caller's thread for
            // results decided inside Start.
            long elapsedTicks = 0;
            if (_downloadTimer != null)
            {
                _downloadTimer.Stop();
                elapsedTicks = _downloadTimer.ElapsedTicks;
                _downloadTimer.Reset();
            }

            DownloadStopped?.Invoke(this, new DownloadStoppedEventArgs(updateId, stoppedState, bytesDownloaded, 0));
        }

        /// <summary>
        /// Wraps any failure from DownloadRequestAsync together with the byte offset the request
        /// started from; the base message is null, so the details come from InnerException.
        /// </summary>
        private class DownloadRequestException : Exception
        {
            internal long BytesDownloaded { get; set; }

            internal DownloadRequestException(long bytesDownloaded, Exception innerException) : base(null, innerException)
            {
                BytesDownloaded = bytesDownloaded;
            }
        }
    }
}
