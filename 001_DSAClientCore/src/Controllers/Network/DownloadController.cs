/*
 * Downloads content over HTTP using a prioritized list of HttpClient instances, and checks each
 * body against a hash sent in a response header. Every public download first validates the URI,
 * then walks _httpClients front to back. A proxy-like failure moves on to the next client, while a
 * success moves that client to the front so later calls start with it. Byte downloads can go
 * through a DownloadCacheController, sending If-Modified-Since and asking PayloadUpdateController
 * whether the server or the cached bytes win. Constructing an instance also sets process-wide TLS
 * and certificate settings on ServicePointManager, and Dispose releases every client.
 */
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using DSAClientCore.Models;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Models.Exceptions;
using Intel.DSA.CommonCore.Models.Network;
using Intel.DSA.Common.Helpers;
using Intel.DSA.Common.Models;

namespace DSAClientCore.Controllers.Network
{
    /// <summary>
    /// Owns the HttpClient instances it creates, so callers should dispose it to release them.
    /// </summary>
    public class DownloadController : IDisposable
    {
        /// <summary>
        /// Per-request timeout in milliseconds: 1000 * 100 = 100000 ms, so each HttpClient gives up
        /// after 100 seconds.
        /// </summary>
        public const int RESPONSE_TIMEOUT = 1000 * 100;

        private UserAgent _dsaUserAgent;
        private readonly ILogging _logging;
        /// <summary>
        /// Receives only the request line from file and byte downloads, alongside the fuller
        /// entries written to _logging.
        /// </summary>
        private readonly ILogging _networkLogging;
        /// <summary>
        /// Used only when saving to a file, to check the target path before writing and to remove
        /// it on a hash mismatch.
        /// </summary>
        private readonly IFileSystemSafety _fileSystemSafety = new FileSystemSafetyController(new FileSystemController());
        /// <summary>
        /// Null when the logging-only constructor is used; every cache call goes through ?. so
        /// caching is then skipped and DownloadBinaryUsingCache always takes the full-download
        /// path.
        /// </summary>
        private readonly DownloadCacheController _downloadCache;

        public UserAgent DsaUserAgent
        {
            get => _dsaUserAgent;
            // Appends the program token and the comment token to the default User-Agent of every
            // client already in the list; nothing earlier is removed, so setting the property
            // twice leaves both sets of tokens on each client.
            set
            {
                _dsaUserAgent = value;
                foreach (HttpClientWrapper httpClientWrapper in _httpClients)
                {
                    var programNameValue = new ProductInfoHeaderValue(value.ProgramName, value.ProgramVersion);
                    var commentValue = new ProductInfoHeaderValue(value.Comment);

                    // Add to the existing user-agent instead of overwriting it.
                    httpClientWrapper.HttpClient.DefaultRequestHeaders.UserAgent.Add(programNameValue);
                    httpClientWrapper.HttpClient.DefaultRequestHeaders.UserAgent.Add(commentValue);
                }
            }
        }

        /// <summary>
        /// Order matters because index 0 is tried first. InitializeHttpClients fills it with two
        /// proxy-aware clients and then a direct one, and MoveItemAtIndexToFront reorders it at
        /// runtime after a fallback succeeds.
        /// </summary>
        private List<HttpClientWrapper> _httpClients = [];

        /// <summary>
        /// Uses the shared Global loggers and keeps the cache, so the cache-aware download methods
        /// can store and reuse payloads.
        /// </summary>
        public DownloadController(DownloadCacheController downloadCache)
        {
            // ServicePointManager settings are static, so this replaces the certificate callback
            // and protocol for the whole process, not just for this instance.
            InitializeSecurity();
            InitializeHttpClients();
            _downloadCache = downloadCache;
            _logging = Global.Logging;
            _networkLogging = Global.NetworkLogging;
        }

        /// <summary>
        /// Has no cache: _downloadCache stays null, so DownloadBinarySaveToCache and
        /// DownloadBinaryUsingCache act like plain downloads.
        /// </summary>
        public DownloadController(ILogging logging, ILogging networkLogging)
        {
            InitializeSecurity();
            InitializeHttpClients();
            _logging = logging;
            _networkLogging = networkLogging;
        }

        /// <summary>
        /// No If-Modified-Since date is sent, so a 304 response would fail EnsureSuccessStatusCode
        /// in ReadUriAsBytes; a returned array is therefore the hash-checked body.
        /// </summary>
        public async Task<byte[]> DownloadBinary(Uri contentUri)
        {
            DownloadWrapper download = await DownloadAsBytes(contentUri);
            return download.Content;
        }

        /// <summary>
        /// Always downloads the full body, computes its payload id and stores the bytes, id and
        /// Last-Modified in the cache, replacing any earlier entry for the URI.
        /// </summary>
        public async Task<byte[]> DownloadBinarySaveToCache(Uri contentUri)
        {
            try
            {
                DownloadWrapper download = await DownloadAsBytes(contentUri);

                var payloadUpdateController = new PayloadUpdateController(Global.Logging, Global.Telemetry);
                string payloadId = await payloadUpdateController.GetPayloadIdAsync(download.Content);

                _downloadCache?.UpdateCache(contentUri, payloadId, download.Content, download.LastModified);

                return download.Content;
            }
            catch (Exception e)
            {
                // NoInternetException passes through unchanged. Anything else, including an
                // invalid URI or a hash mismatch, is wrapped in DownloadBinaryException naming the
                // URI.
                if (e is NoInternetException)
                {
                    throw;
                }

                throw new DownloadBinaryException($"Failed to load {contentUri}", e);
            }
        }

        /// <summary>
        /// Returns the newest usable bytes for contentUri. It prefers the cached bytes when the
        /// server reports no change or when PayloadUpdateController picks the cached copy, and
        /// FromCache tells the caller which copy was used.
        /// </summary>
        public async Task<DownloadWrapper> DownloadBinaryUsingCache(Uri contentUri, bool useLastModified = true)
        {
            try
            {
                var payloadUpdateController = new PayloadUpdateController(Global.Logging, Global.Telemetry);
                DownloadWrapper download = null;

                DownloadCache cached = _downloadCache?.GetBytes(contentUri);
                string payloadId = string.Empty;

                if (cached != null)
                {
                    // With a cached id, the request goes to contentUri followed by a slash and
                    // that id, e.g. id abc turns .../content into .../content/abc; with no id the
                    // URI is left as is.
                    string payloadIdQuery = !string.IsNullOrEmpty(cached.PayloadId) ? $"/{cached.PayloadId}" : string.Empty;
                    // Passing false skips the conditional header, so the server sends a full body
                    // and the payload comparison below decides which copy to keep.
                    if (useLastModified)
                    {
                        download = await DownloadAsBytes(new Uri($"{contentUri}{payloadIdQuery}"), cached.LastModified);
                    }
                    else
                    {
                        download = await DownloadAsBytes(new Uri($"{contentUri}{payloadIdQuery}"));
                    }

                    // 304 means the cached version is still current: only the retrieval time is
                    // refreshed and the cached bytes are returned, because ReadUriAsBytes leaves
                    // Content null for a 304.
                    if (download.Status == HttpStatusCode.NotModified)
                    {
                        _downloadCache?.UpdateCacheLastRetrieved(contentUri);
                        payloadId = cached.PayloadId;
                        download.Content = cached.Content;
                        download.FromCache = true;
                        return download;
                    }
                    else
                    {
                        // Compares the cached id and bytes with the newly downloaded body to
                        // decide which copy to keep.
                        PayloadUpdate payloadUpdate = await payloadUpdateController.GetPayloadUpdate(
                            cached.PayloadId,
                            download.Content,
                            cached.Content);

                        var payloadUpdateType = payloadUpdate.UpdateType;
                        switch (payloadUpdateType)
                        {
                            // For this case and CachedOnly, the cached bytes are kept but the
                            // server's new Last-Modified is stored, so the next conditional
                            // request sends that date.
                            case PayloadUpdateType.UpdateLastModifiedAndRetrieved:
                                _downloadCache?.UpdateCacheLastModifiedAndRetrieved(contentUri, download.LastModified);
                                payloadId = cached.PayloadId;
                                download.Content = cached.Content;
                                download.FromCache = true;
                                return download;
                            // Both cases take the payload id and bytes from the update result and
                            // fall out of the switch to overwrite the cache entry below.
                            case PayloadUpdateType.ServerOnly:
                            case PayloadUpdateType.FullUpdate:
                                payloadId = payloadUpdate.PayloadId;
                                download.Content = payloadUpdate.Content;
                                break;
                            case PayloadUpdateType.CachedOnly:
                                _downloadCache?.UpdateCacheLastModifiedAndRetrieved(contentUri, download.LastModified);
                                payloadId = cached.PayloadId;
                                download.Content = cached.Content;
                                download.FromCache = true;
                                return download;
                            // Keeps the cached bytes without touching the cache entry at all, not
                            // even its timestamps.
                            case PayloadUpdateType.FallBack:
                                payloadId = cached.PayloadId;
                                download.Content = cached.Content;
                                download.FromCache = true;
                                return download;
                        }
                    }
                }
                else
                {
                    // Nothing is cached, so this is a plain download with the payload id derived
                    // from the bytes.
                    download = await DownloadAsBytes(contentUri);
                    payloadId = await payloadUpdateController.GetPayloadIdAsync(download.Content);
                }

                // Reached after a first download or after ServerOnly/FullUpdate. Any update type
                // not listed in the switch also lands here, with the server bytes and an empty
                // payload id.
                _downloadCache?.UpdateCache(contentUri, payloadId, download.Content, download.LastModified);

                return download;
            }
            catch (Exception e)
            {
                if (e is NoInternetException)
                {
                    throw;
                }
                throw new DownloadBinaryException($"Failed to load {contentUri}", e);
            }
        }

        /// <summary>
        /// Writes the hash-checked body of uri to filename and returns its computed hash. The
        /// client fallback works as in DownloadAsBytes, but an invalid URI raises a plain Exception
        /// instead of InvalidUriException.
        /// </summary>
        public async Task<string> DownloadToFile(Uri uri, string filename)
        {
            if (!SecurityController.ValidateUri(uri))
            {
                throw new Exception($"Invalid URL: {uri}");
            }

            ExceptionDispatchInfo lastException = null;
            // Each client is tried once, front to back; e.g. if client 0 hits a proxy error and
            // client 2 succeeds, the list [A,B,C] becomes [C,A,B].
            for (var httpClientIndex = 0; httpClientIndex < _httpClients.Count; httpClientIndex++)
            {
                try
                {
                    string hash = await SaveUriContentsToFile(_httpClients[httpClientIndex].HttpClient, uri, filename);
                    // A network call succeeded. Swap this one to the beginning
                    if (httpClientIndex > 0)
                    {
                        MoveItemAtIndexToFront(_httpClients, httpClientIndex);
                    }
                    return hash;
                }
                catch (HttpRequestException e)
                {
                    // A missing connection ends the loop at once as NoInternetException, with no
                    // other client tried.
                    if (NetworkHelpers.IsNoInternetException(e))
                    {
                        throw new NoInternetException(uri.ToString(), e.InnerException);
                    }
                    else if (NetworkHelpers.IsPossibleProxyError(e))
                    {
                        // StatusCode is present only when a response arrived and
                        // EnsureSuccessStatusCode failed, via NetworkHelpers.AddStatusCode. A 403
                        // is reported as forbidden instead of trying the remaining clients.
                        if (e.Data.Contains("StatusCode"))
                        {
                            int statusCode = (int)e.Data["StatusCode"];
                            if (statusCode == 403)
                            {
                                throw new NetworkRequestForbiddenException("", e);
                            }
                        }
                        _logging.TraceError($"Failed to get a valid response from {uri} with {_httpClients[httpClientIndex].Description}. Trying next HttpClient.", e, GetType(), nameof(DownloadToFile));
                        // Kept so that, if every client fails this way, the last error is rethrown
                        // with its original stack trace.
                        lastException = ExceptionDispatchInfo.Capture(e);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch(Exception e)
                {
                    _logging.TraceError(e, GetType(), nameof(DownloadToFile));
                    throw;
                }
            }
            _logging.TraceError($"All HttpClients failed to get a valid response from {uri}", GetType(), nameof(DownloadToFile));
            // Rethrows the captured exception; the return after it only satisfies the compiler.
            lastException.Throw();
            return null;
        }

        /// <summary>
        /// Sends HEAD through the same client fallback and returns the response headers without
        /// fetching a body.
        /// </summary>
        public async Task<HttpResponseHeaders> GetHeadResponseHeaders(Uri uri)
        {
            if (!SecurityController.ValidateUri(uri))
            {
                throw new Exception($"Invalid URL: {uri}");
            }

            ExceptionDispatchInfo lastException = null;
            for (var httpClientIndex = 0; httpClientIndex < _httpClients.Count; httpClientIndex++)
            {
                try
                {
                    HttpResponseHeaders download = await GetHeadersInternal(_httpClients[httpClientIndex].HttpClient, uri);
                    // A network call succeeded. Swap this one to the beginning
                    if (httpClientIndex > 0)
                    {
                        MoveItemAtIndexToFront(_httpClients, httpClientIndex);
                    }
                    return download;
                }
                catch (HttpRequestException e)
                {
                    if (NetworkHelpers.IsNoInternetException(e))
                    {
                        throw new NoInternetException(uri.ToString(), e.InnerException);
                    }
                    else if (NetworkHelpers.IsPossibleProxyError(e))
                    {
                        if (e.Data.Contains("StatusCode"))
                        {
                            int statusCode = (int)e.Data["StatusCode"];
                            if (statusCode == 403)
                            {
                                throw new NetworkRequestForbiddenException("", e);
                            }
                        }
                        _logging.TraceError($"Failed to get a valid response from {uri} with {_httpClients[httpClientIndex].Description}. Trying next HttpClient.", e, GetType(), nameof(GetHeadResponseHeaders));
                        lastException = ExceptionDispatchInfo.Capture(e);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch(Exception e)
                {
                    _logging.TraceError(e, GetType(), nameof(GetHeadResponseHeaders));
                    throw;
                }
            }
            _logging.TraceError($"All HttpClients failed to get a valid response from {uri}", GetType(), nameof(GetHeadResponseHeaders));
            lastException.Throw();
            return null;
        }

        /// <summary>
        /// Reads the hash header from a HEAD response, so the expected hash is known without
        /// downloading the content.
        /// </summary>
        public async Task<string> GetDsaHashViaHead(Uri uri)
        {
            HttpResponseHeaders responseHeaders = await GetHeadResponseHeaders(uri);
            return NetworkHelpers.GetCustomResponseHeader(responseHeaders, "X-DSA-Hash");
        }

        /// <summary>
        /// Each client is disposed separately so one failure does not stop the rest. The list is
        /// then emptied, leaving no client for later calls.
        /// </summary>
        public void Dispose()
        {
            foreach (HttpClientWrapper httpClientWrapper in _httpClients)
            {
                try
                {
                    httpClientWrapper.HttpClient.Dispose();
                }
                catch(Exception e)
                {
                    _logging.TraceError(e, GetType(), nameof(Dispose));
                }
            }
            _httpClients.Clear();
        }

        /// <summary>
        /// Byte download shared by the public methods. A given lastModified becomes
        /// If-Modified-Since, so the server may answer 304; an invalid URI raises
        /// InvalidUriException before any request is sent.
        /// </summary>
        private async Task<DownloadWrapper> DownloadAsBytes(Uri uri, DateTimeOffset? lastModified = null)
        {
            if (!SecurityController.ValidateUri(uri))
            {
                throw new InvalidUriException(uri.ToString());
            }

            ExceptionDispatchInfo lastException = null;
            for (var httpClientIndex = 0; httpClientIndex < _httpClients.Count; httpClientIndex++)
            {
                try
                {
                    DownloadWrapper wrapper = await ReadUriAsBytes(_httpClients[httpClientIndex].HttpClient, uri, lastModified);
                    // A network call succeeded. Swap this one to the beginning
                    if (httpClientIndex > 0)
                    {
                        MoveItemAtIndexToFront(_httpClients, httpClientIndex);
                    }
                    return wrapper;
                }
                catch (HttpRequestException e)
                {
                    if (NetworkHelpers.IsNoInternetException(e))
                    {
                        throw new NoInternetException(uri.ToString(), e.InnerException);
                    }
                    else if (NetworkHelpers.IsPossibleProxyError(e))
                    {
                        if (e.Data.Contains("StatusCode"))
                        {
                            int statusCode = (int)e.Data["StatusCode"];
                            if (statusCode == 403)
                            {
                                throw new NetworkRequestForbiddenException("", e);
                            }
                        }
                        _logging.TraceError($"Failed to get a valid response from {uri} with {_httpClients[httpClientIndex].Description}. Trying next HttpClient.", e, GetType(), nameof(DownloadAsBytes));
                        lastException = ExceptionDispatchInfo.Capture(e);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch(Exception e)
                {
                    _logging.TraceError( e, GetType(), nameof(DownloadAsBytes));
                    throw;
                }
            }
            _logging.TraceError($"All HttpClients failed to get a valid response from {uri}", GetType(), nameof(DownloadAsBytes));
            lastException.Throw();
            return null;
        }

        /// <summary>
        /// Restricts the protocol to TLS 1.2 and routes certificate checks through this instance's
        /// callback. The properties are static, so the most recently constructed controller's
        /// callback is the one in use.
        /// </summary>
        private void InitializeSecurity()
        {
            ServicePointManager.ServerCertificateValidationCallback = RemoteServerCertificateValidationCallback;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// The order of these calls sets the order in which every download tries the clients, until
        /// a success reorders them.
        /// </summary>
        private void InitializeHttpClients()
        {
            // Create a dynamic http client that targets .pac and takes credentials set by the user
            CreateAndAddDynamicHttpClient(null, "DynamicNoCredentials");

            // Create another dynamic http client that targets .pac and takes default credentials
            CreateAndAddDynamicHttpClient(CredentialCache.DefaultNetworkCredentials, "DynamicDefaultCredentials");

            // If those proxies fail, try out a standard http client without any proxy defined
            CreateAndAddHttpClient();
        }

        /// <summary>
        /// The handler's Credentials are used for the target server, while the proxy always uses
        /// default credentials for PAC access. Passing null leaves the handler without server
        /// credentials.
        /// </summary>
        private void CreateAndAddDynamicHttpClient(ICredentials credentials, string description)
        {
            try
            {
                var dynamicProxy = new DynamicProxy
                {
                    // This is needed for PAC files that require credentials
                    Credentials = CredentialCache.DefaultCredentials,
                };
                var httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    Proxy = dynamicProxy,
                    UseProxy = true,
                };
                if (credentials != null)
                {
                    httpClientHandler.Credentials = credentials;
                }
                var httpClient = new HttpClient(httpClientHandler)
                {
                    Timeout = TimeSpan.FromMilliseconds(RESPONSE_TIMEOUT)
                };

                var httpClientWrapper = new HttpClientWrapper
                {
                    HttpClient = httpClient,
                    Description = description
                };
                _httpClients.Add(httpClientWrapper);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), nameof(CreateAndAddDynamicHttpClient));
            }
        }

        /// <summary>
        /// Same decompression and timeout as the dynamic clients, but no Proxy object or
        /// credentials are assigned.
        /// </summary>
        private void CreateAndAddHttpClient()
        {
            try
            {
                var httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                };
                var httpClient = new HttpClient(httpClientHandler)
                {
                    Timeout = TimeSpan.FromMilliseconds(RESPONSE_TIMEOUT)
                };

                var httpClientWrapper = new HttpClientWrapper
                {
                    HttpClient = httpClient,
                    Description = "Standard"
                };
                _httpClients.Add(httpClientWrapper);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), nameof(CreateAndAddHttpClient));
            }
        }

        /// <summary>
        /// The log strings are built right after the response arrives, so the finally block can log
        /// them whether or not the status check passes.
        /// </summary>
        private async Task<HttpResponseHeaders> GetHeadersInternal(HttpClient httpClient, Uri uri)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Head, uri))
            {
                using (HttpResponseMessage response = await httpClient.SendAsync(request))
                {
                    string requestLogMessage = GetRequestLogMessage(uri, request);
                    string responseLogMessage = GetResponseLogMessage(uri, response);
                    string responseLogData = GetResponseLogData(response);
                    try
                    {
                        response.EnsureSuccessStatusCode();

                        return response.Headers;
                    }
                    catch (HttpRequestException e)
                    {
                        // Attaches the HTTP status so the caller's retry loop can recognise a 403.
                        NetworkHelpers.AddStatusCode(e, (int)response.StatusCode);
                        throw;
                    }
                    finally
                    {
                        _logging.TraceInformation(requestLogMessage, GetType(), nameof(GetHeadersInternal));
                        _logging.TraceInformation(responseLogMessage, GetType(), nameof(GetHeadersInternal));
                        _logging.TraceInformation(responseLogMessage, responseLogData, GetType(), nameof(GetHeadersInternal));
                    }
                }
            }
        }

        /// <summary>
        /// ResponseHeadersRead returns once the headers arrive, so the hash header is checked
        /// before the body is read. The body is still read fully into memory before anything is
        /// written.
        /// </summary>
        private async Task<string> SaveUriContentsToFile(HttpClient httpClient, Uri uri, string filename)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                using (HttpResponseMessage response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                {
                    string requestLogMessage = GetRequestLogMessage(uri, request);
                    string responseLogMessage = GetResponseLogMessage(uri, response);
                    string responseLogData = GetResponseLogData(response);
                    try
                    {
                        response.EnsureSuccessStatusCode();

                        // A missing header and a blank one raise different exceptions, so callers
                        // can tell them apart.
                        var expectedHash = NetworkHelpers.GetCustomResponseHeader(response.Headers, "X-DSA-Hash");
                        if (expectedHash == null)
                        {
                            throw new NoHashException($"{uri} response doesn't have X-DSA-Hash header");
                        }
                        if (string.IsNullOrWhiteSpace(expectedHash))
                        {
                            throw new EmptyHashException($"{uri} response X-DSA-Hash header value is blank");
                        }

                        byte[] contentBytes = await response.Content.ReadAsByteArrayAsync();

                        var downloadedHash = SecurityController.CalculateDsaHash(contentBytes);
                        // The check is an exact, case-sensitive string match between the computed
                        // hash and the header value.
                        if (downloadedHash != expectedHash)
                        {
                            try
                            {
                                // Removes any existing file at the target path before failing, so
                                // no earlier file is left under that name after a mismatch.
                                _fileSystemSafety.SafeFileDelete(filename);
                            }
                            catch
                            {
                                // Oh well. Nothing more we can do if it's not deletable
                            }
                            throw new WrongDownloadHashException($"{uri} response X-DSA-Hash header value does not match file hash");
                        }

                        // Checked only after the hash passes, and any result other than Ok stops
                        // the write. File.WriteAllBytes then creates or overwrites the file.
                        PathSafetyEnum fileSafetyResult = _fileSystemSafety.IsFileSafe(filename, false);
                        if (fileSafetyResult != PathSafetyEnum.Ok)
                        {
                            throw new FileNotSafeException($"{filename} is not safe {fileSafetyResult}");
                        }

                        File.WriteAllBytes(filename, contentBytes);

                        // Returns the computed hash, which equals the header value at this point.
                        return downloadedHash;
                    }
                    catch (HttpRequestException e)
                    {
                        NetworkHelpers.AddStatusCode(e, (int)response.StatusCode);
                        throw;
                    }
                    finally
                    {
                        // Runs on success and failure alike: the network log gets the request
                        // line, and the main log gets the request line plus the response summary
                        // with its status code.
                        _networkLogging.TraceInformation(requestLogMessage, GetType(), nameof(SaveUriContentsToFile));

                        _logging.TraceInformation(requestLogMessage, GetType(), nameof(SaveUriContentsToFile));
                        _logging.TraceInformation(responseLogMessage, responseLogData, GetType(), nameof(SaveUriContentsToFile));
                    }
                }
            }
        }

        /// <summary>
        /// Fills a DownloadWrapper from one request. Content and LastModified are set only for a
        /// non-304 response, while Status is always set.
        /// </summary>
        private async Task<DownloadWrapper> ReadUriAsBytes(HttpClient httpClient, Uri uri, DateTimeOffset? lastModified)
        {
            DownloadWrapper downloadWrapper = new DownloadWrapper();
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                // Assigning null leaves the header off, which is how DownloadBinary and the
                // non-conditional cache path request a full body.
                request.Headers.IfModifiedSince = lastModified;
                using (HttpResponseMessage response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead))
                {
                    string requestLogMessage = GetRequestLogMessage(uri, request);
                    string responseLogMessage = GetResponseLogMessage(uri, response);
                    string responseLogData = GetResponseLogData(response);
                    try
                    {
                        // Without a date, every non-2xx status fails. With a date, 304 is also
                        // accepted, because EnsureSuccessStatusCode would reject it even though it
                        // means the cached copy is current.
                        if (request.Headers.IfModifiedSince == null)
                        {
                            response.EnsureSuccessStatusCode();
                        }
                        else if (response.StatusCode != HttpStatusCode.NotModified)
                        {
                            response.EnsureSuccessStatusCode();
                        }

                        if (response.StatusCode != HttpStatusCode.NotModified)
                        {
                            var expectedHash = NetworkHelpers.GetCustomResponseHeader(response.Headers, "X-DSA-Hash");
                            if (expectedHash == null)
                            {
                                throw new NoHashException($"{uri} response doesn't have X-DSA-Hash header");
                            }
                            if (string.IsNullOrWhiteSpace(expectedHash))
                            {
                                throw new EmptyHashException($"{uri} response X-DSA-Hash header value is blank");
                            }

                            byte[] contentBytes = await response.Content.ReadAsByteArrayAsync();

                            var downloadedHash = SecurityController.CalculateDsaHash(contentBytes);
                            if (downloadedHash != expectedHash)
                            {
                                throw new WrongDownloadHashException($"{uri} response X-DSA-Hash header value does not match file hash");
                            }

                            downloadWrapper.Content = contentBytes;
                            // Falls back to the local clock when the server sends no
                            // Last-Modified, so a later If-Modified-Since sends the download time
                            // instead.
                            downloadWrapper.LastModified = response.Content.Headers?.LastModified ?? DateTimeOffset.Now;
                        }
                        else
                        {
                            _logging.TraceInformation($"{uri} not modified since last request", GetType(), nameof(ReadUriAsBytes));
                        }

                        downloadWrapper.Status = response.StatusCode;

                        return downloadWrapper;
                    }
                    catch (HttpRequestException e)
                    {
                        NetworkHelpers.AddStatusCode(e, (int)response.StatusCode);
                        throw;
                    }
                    finally
                    {
                        _networkLogging.TraceInformation(requestLogMessage, GetType(), nameof(ReadUriAsBytes));

                        _logging.TraceInformation(requestLogMessage, GetType(), nameof(ReadUriAsBytes));
                        _logging.TraceInformation(responseLogMessage, responseLogData, GetType(), nameof(ReadUriAsBytes));
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a certificate only when SslPolicyErrors is None. Any error, such as a name
        /// mismatch or a chain error, returns false after logging the host when the sender reveals
        /// it.
        /// </summary>
        private bool RemoteServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            bool isValid = false;
            switch (sslPolicyErrors)
            {
                case System.Net.Security.SslPolicyErrors.None:
                    isValid = true;
                    break;
            }

            if (!isValid)
            {
                string uriDomain = string.Empty;
                // The host is taken from a string sender or from an HttpWebRequest's URI; any
                // other sender logs an empty host.
                if (sender is string)
                {
                    uriDomain = sender as string;
                }
                else if (sender is HttpWebRequest)
                {
                    uriDomain = ((HttpWebRequest)sender).RequestUri.Host;
                }
                _logging.TraceError($"Server certificate validation failed ({sslPolicyErrors}) for {uriDomain}", typeof(DownloadController), nameof(RemoteServerCertificateValidationCallback));
            }
            return isValid;
        }

        /// <summary>
        /// One-line summary of URL, User-Agent and HTTP verb for the trace logs.
        /// </summary>
        private static string GetRequestLogMessage(Uri uri, HttpRequestMessage request)
        {
            return $"Request - Url: {uri};UserAgent: {request.Headers.UserAgent};" +
                $"Verb: {request.Method}";
        }

        /// <summary>
        /// The ?. chain leaves Last-Modified blank when the response has no content headers.
        /// </summary>
        private static string GetResponseLogMessage(Uri uri, HttpResponseMessage response)
        {
            return $"Response - Url: {uri};Last-Modified: {response.Content?.Headers?.LastModified};" +
                $"X-DSA-Hash: {NetworkHelpers.GetCustomResponseHeaderNoExceptions(response.Headers, "X-DSA-Hash")};" +
                $"X-DSA-Version: {NetworkHelpers.GetCustomResponseHeaderNoExceptions(response.Headers, "X-DSA-Version")}";
        }

        /// <summary>
        /// Only the numeric status, e.g. 304 for NotModified, passed as the data argument of the
        /// response log entry.
        /// </summary>
        private static string GetResponseLogData(HttpResponseMessage response)
        {
            return $"{(int)response.StatusCode}";
        }

        /// <summary>
        /// Removes the item and reinserts it at 0, shifting earlier items back by one: [A,B,C] with
        /// index 1 becomes [B,A,C].
        /// </summary>
        private static void MoveItemAtIndexToFront<T>(List<T> list, int index)
        {
            var item = list[index];
            list.RemoveAt(index);
            list.Insert(0, item);
        }

        /// <summary>
        /// Pairs a client with the label used in the per-client failure log.
        /// </summary>
        private class HttpClientWrapper
        {
            public HttpClient HttpClient { get; set; }
            public string Description { get; set; }
        }
    }
}
