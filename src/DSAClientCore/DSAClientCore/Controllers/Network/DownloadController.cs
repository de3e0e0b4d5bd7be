/*
 * Downloads content through an ordered list of HttpClients that differ in proxy and credential
 * setup. A request moves on to the next client only when it fails in a way that looks like a proxy
 * problem. Every GET rejects a response whose body doesn't match its X-DSA-Hash header.
 * DownloadAsBytes, DownloadToFile and GetHeadResponseHeaders share the same fallback loop. The
 * byte downloads feed an optional DownloadCacheController and use If-Modified-Since and payload
 * comparison to return cached bytes when nothing new arrived. The client list and the User-Agent
 * set on it are shared by all calls until Dispose empties the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Threading.Tasks;
using System.IO;
using Intel.DSA.Common.Helpers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Exceptions;
using Intel.DSA.CommonCore.Models.Network;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Models;
using Intel.DSA.CommonCore;

namespace DSAClientCore.Controllers.Network
{
    public class DownloadController : IDisposable
    {
        /// <summary>
        /// Per-request timeout in milliseconds given to each HttpClient: 100000 ms is 100 seconds.
        /// </summary>
        public const int RESPONSE_TIMEOUT = 100000;
        private UserAgent _dsaUserAgent;
        private readonly ILogging _logging;
        private readonly ILogging _networkLogging;
        private readonly DownloadCacheController _downloadCache;
        /// <summary>
        /// Fallback chain tried in order by every request method; a client that succeeds is moved
        /// to the front, so the order changes at run time and later calls start with the last
        /// working client.
        /// </summary>
        private List<HttpClientWrapper> _httpClients = new List<HttpClientWrapper>();
        private readonly IFileSystemSafety _fileSystemSafety = new FileSystemSafetyController(new FileSystemController());

        public UserAgent DsaUserAgent
        {
            get { return _dsaUserAgent; }
            // Adds a product entry (name and version) and a comment entry to the default
            // User-Agent of every client currently in the list, so all later requests from those
            // clients carry them.
            set
            {
                _dsaUserAgent = value;
                foreach (var httpClient in _httpClients)
                {
                    ProductInfoHeaderValue productHeader = new ProductInfoHeaderValue(value.ProgramName, value.ProgramVersion);
                    ProductInfoHeaderValue commentHeader = new ProductInfoHeaderValue(value.Comment);
                    httpClient.HttpClient.DefaultRequestHeaders.UserAgent.Add(productHeader);
                    httpClient.HttpClient.DefaultRequestHeaders.UserAgent.Add(commentHeader);
                }
            }
        }

        /// <summary>
        /// Uses the global loggers and keeps the cache, so the cache-aware download methods can
        /// read and write it.
        /// </summary>
        public DownloadController(DownloadCacheController downloadCache)
        {
            InitializeSecurity();
            InitializeHttpClients();
            _downloadCache = downloadCache;
            _logging = Global.Logging;
            _networkLogging = Global.NetworkLogging;
        }
        /// <summary>
        /// Leaves the cache null; every cache call goes through ?., so cached downloads then always
        /// fetch from the network and store nothing.
        /// </summary>
        public DownloadController(ILogging logging, ILogging networkLogging)
        {
            InitializeSecurity();
            InitializeHttpClients();
            _logging = logging;
            _networkLogging = networkLogging;
        }

        /// <summary>
        /// Plain download through the client chain with the hash check; no cache read or write.
        /// </summary>
        public async Task<byte[]> DownloadBinary(Uri contentUri)
        {
            var download = await DownloadAsBytes(contentUri);
            return download.Content;
        }

        public async Task<byte[]> DownloadBinarySaveToCache(Uri contentUri)
        {
            try
            {
                // Always fetches the full content without If-Modified-Since, derives a payload id
                // from the bytes, then stores the id, bytes and Last-Modified in the cache.
                var download = await DownloadAsBytes(contentUri);

                PayloadUpdateController payloadUpdateController = new PayloadUpdateController(Global.Logging, Global.Telemetry);
                string payloadId = await payloadUpdateController.GetPayloadIdAsync(download.Content);
                _downloadCache?.UpdateCache(contentUri, payloadId, download.Content, download.LastModified);

                return download.Content;
            }
            catch (Exception ex)
            {
                // NoInternetException passes through unchanged; every other failure is wrapped in
                // DownloadBinaryException naming the URI.
                if (ex is NoInternetException)
                {
                    throw;
                }

                throw new DownloadBinaryException($"Failed to load {contentUri}", ex);
            }
        }

        /// <summary>
        /// Returns cached bytes when the server or the payload comparison shows nothing new,
        /// otherwise the new content, and keeps the cache entry in step with what is returned.
        /// </summary>
        public async Task<DownloadWrapper> DownloadBinaryUsingCache(Uri contentUri, bool useLastModified = true)
        {
            try
            {
                PayloadUpdateController payloadUpdateController = new PayloadUpdateController(Global.Logging, Global.Telemetry);

                // A null cache controller and a URI with no entry both take the miss branch below.
                DownloadCache cache = _downloadCache?.GetBytes(contentUri);
                string payloadId = string.Empty;
                DownloadWrapper download;
                if (cache != null)
                {
                    // The request goes to the URI plus the cached payload id, e.g. .../data/en
                    // with id p1 becomes .../data/en/p1; with no id the URI is used unchanged.
                    string idSuffix = !string.IsNullOrEmpty(cache.PayloadId) ? $"/{cache.PayloadId}" : string.Empty;
                    // With useLastModified the cached Last-Modified is sent as If-Modified-Since,
                    // which lets the server answer 304 with no body.
                    if(useLastModified)
                    {
                        download = await DownloadAsBytes(new Uri($"{contentUri}{idSuffix}"), cache.LastModified);
                    }
                    else
                    {
                        download = await DownloadAsBytes(new Uri($"{contentUri}{idSuffix}"));
                    }

                    // ReadUriAsBytes returns 304 only for a conditional request, and leaves
                    // Content null in that case, so the cached bytes are put in its place.
                    if (download.Status == HttpStatusCode.NotModified)
                    {
                        _downloadCache?.UpdateCacheLastRetrieved(contentUri);
                        payloadId = cache.PayloadId;
                        download.Content = cache.Content;
                        download.FromCache = true;
                        return download;
                    }

                    // Compares the new response with the cached payload; the update type decides
                    // whether the cached bytes stay or are replaced.
                    var payloadUpdate = await payloadUpdateController.GetPayloadUpdate(cache.PayloadId, download.Content, cache.Content);
                    switch (payloadUpdate.UpdateType)
                    {
                        // None and Invalid both keep the cached bytes but record the server's new
                        // Last-Modified, so the next conditional request sends the newer date.
                        case PayloadUpdateType.None:
                            _downloadCache?.UpdateCacheLastModifiedAndRetrieved(contentUri, download.LastModified);
                            payloadId = cache.PayloadId;
                            download.Content = cache.Content;
                            download.FromCache = true;
                            return download;
                        // Full and Patch fall out of the switch to the shared UpdateCache call,
                        // using the id and content from the update result.
                        case PayloadUpdateType.Full:
                        case PayloadUpdateType.Patch:
                            payloadId = payloadUpdate.PayloadId;
                            download.Content = payloadUpdate.Content;
                            break;
                        case PayloadUpdateType.Invalid:
                            _downloadCache?.UpdateCacheLastModifiedAndRetrieved(contentUri, download.LastModified);
                            payloadId = cache.PayloadId;
                            download.Content = cache.Content;
                            download.FromCache = true;
                            return download;
                        // Error keeps the cached bytes and leaves the cache timestamps untouched,
                        // so the same comparison happens again on the next call.
                        case PayloadUpdateType.Error:
                            payloadId = cache.PayloadId;
                            download.Content = cache.Content;
                            download.FromCache = true;
                            return download;
                    }
                }
                else
                {
                    // Cache miss: unconditional download, with the payload id derived from the new
                    // bytes.
                    download = await DownloadAsBytes(contentUri);
                    payloadId = await payloadUpdateController.GetPayloadIdAsync(download.Content);
                }

                // Reached only by the miss path and by Full or Patch updates.
                _downloadCache?.UpdateCache(contentUri, payloadId, download.Content, download.LastModified);

                return download;
            }
            catch (Exception ex)
            {
                if (ex is NoInternetException)
                {
                    throw;
                }

                throw new DownloadBinaryException($"Failed to load {contentUri}", ex);
            }
        }

        /// <summary>
        /// Writes verified content to a file using the same client fallback as DownloadAsBytes and
        /// returns the hash; a URI that fails validation here raises a plain Exception, not
        /// InvalidUriException.
        /// </summary>
        public async Task<string> DownloadToFile(Uri uri, string filename)
        {
            if (!SecurityController.ValidateUri(uri))
            {
                throw new Exception($"Invalid URL: {uri}");
            }

            ExceptionDispatchInfo lastException = null;
            int index = 0;

            // Same loop as DownloadAsBytes: clients are tried in order, a working client moves to
            // the front, and only possible proxy errors lead to the next client.
            while (index < _httpClients.Count)
            {
                try
                {
                    var hash = await SaveUriContentsToFile(_httpClients[index].HttpClient, uri, filename);

                    if (index > 0)
                    {
                        MoveItemAtIndexToFront(_httpClients, index);
                    }

                    return hash;
                }
                catch (HttpRequestException ex)
                {
                    if (NetworkHelpers.IsNoInternetException(ex))
                    {
                        throw new NoInternetException(uri.ToString(), ex.InnerException);
                    }
                    else if (NetworkHelpers.IsPossibleProxyError(ex))
                    {
                        if (ex.Data.Contains("StatusCode"))
                        {
                            int statusCode = (int)ex.Data["StatusCode"];
                            if (statusCode == (int)System.Net.HttpStatusCode.Forbidden)
                            {
                                throw new NetworkRequestForbiddenException("", ex);
                            }
                        }
                        _logging.TraceError($"Failed to get a valid response from {uri} with {_httpClients[index].Description}. Trying next HttpClient.", ex, GetType(), nameof(DownloadToFile));
                        lastException = ExceptionDispatchInfo.Capture(ex);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    _logging.TraceError(ex, GetType(), nameof(DownloadToFile));
                    throw;
                }
                index++;
            }

            _logging.TraceError($"All HttpClients failed to get a valid response from {uri}", GetType(), nameof(DownloadToFile));
            lastException.Throw();
            return null;
        }

        /// <summary>
        /// HEAD request through the fallback chain; returns the headers from the first client that
        /// gets a success status.
        /// </summary>
        public async Task<HttpResponseHeaders> GetHeadResponseHeaders(Uri uri)
        {
            if (!SecurityController.ValidateUri(uri))
            {
                throw new Exception($"Invalid URL: {uri}");
            }

            ExceptionDispatchInfo lastException = null;
            int index = 0;

            // Same fallback loop as DownloadAsBytes, with GetHeadersInternal doing the request.
            while (index < _httpClients.Count)
            {
                try
                {
                    var responseHeaders = await GetHeadersInternal(_httpClients[index].HttpClient, uri);

                    if (index > 0)
                    {
                        MoveItemAtIndexToFront(_httpClients, index);
                    }

                    return responseHeaders;
                }
                catch (HttpRequestException ex)
                {
                    if (NetworkHelpers.IsNoInternetException(ex))
                    {
                        throw new NoInternetException(uri.ToString(), ex.InnerException);
                    }
                    else if (NetworkHelpers.IsPossibleProxyError(ex))
                    {
                        if (ex.Data.Contains("StatusCode"))
                        {
                            int statusCode = (int)ex.Data["StatusCode"];
                            if (statusCode == (int)System.Net.HttpStatusCode.Forbidden)
                            {
                                throw new NetworkRequestForbiddenException("", ex);
                            }
                        }
                        _logging.TraceError($"Failed to get a valid response from {uri} with {_httpClients[index].Description}. Trying next HttpClient.", ex, GetType(), nameof(GetHeadResponseHeaders));
                        lastException = ExceptionDispatchInfo.Capture(ex);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    _logging.TraceError(ex, GetType(), nameof(GetHeadResponseHeaders));
                    throw;
                }
                index++;
            }

            _logging.TraceError($"All HttpClients failed to get a valid response from {uri}", GetType(), nameof(GetHeadResponseHeaders));
            lastException.Throw();
            return null;
        }

        /// <summary>
        /// Reads the X-DSA-Hash header from a HEAD response without downloading the body.
        /// </summary>
        public async Task<string> GetDsaHashViaHead(Uri uri)
        {
            var responseHeaders = await GetHeadResponseHeaders(uri);

            return NetworkHelpers.GetCustomResponseHeader(responseHeaders, "X-DSA-Hash");
        }

        public void Dispose()
        {
            // Each client is disposed in its own try, so one failure is logged and the rest are
            // still disposed before the list is emptied.
            foreach(var httpClient in _httpClients)
            {
                try
                {
                    httpClient.HttpClient.Dispose();
                }
                catch (Exception ex) 
                {
                    _logging.TraceError(ex, GetType(), nameof(Dispose));
                }
            }
            _httpClients.Clear();
        }

        /// <summary>
        /// Tries each client in list order. A possible proxy error moves on to the next client. No
        /// connectivity, a 403, any other HttpRequestException and any non-HTTP exception all end
        /// the loop at once. With a null lastModified the request is unconditional.
        /// </summary>
        private async Task<DownloadWrapper> DownloadAsBytes(Uri uri, DateTimeOffset? lastModified = null)
        {
            if (!SecurityController.ValidateUri(uri))
            {
                throw new InvalidUriException(uri.ToString());
            }

            ExceptionDispatchInfo lastException = null;
            int index = 0;

            while (index < _httpClients.Count)
            {
                try
                {
                    var downloadWrapper = await ReadUriAsBytes(_httpClients[index].HttpClient, uri, lastModified);

                    // Promotes the working client: success on index 2 of [A, B, C] leaves [C, A,
                    // B], so the next request starts with C.
                    if (index > 0)
                    {
                        MoveItemAtIndexToFront(_httpClients, index);
                    }

                    return downloadWrapper;
                }
                catch (HttpRequestException ex)
                {
                    // Lost connectivity stops at once without trying the remaining clients.
                    if (NetworkHelpers.IsNoInternetException(ex))
                    {
                        throw new NoInternetException(uri.ToString(), ex.InnerException);
                    }
                    else if (NetworkHelpers.IsPossibleProxyError(ex))
                    {
                        // A status is present only when a response arrived, because the request
                        // methods attach it after SendAsync returns; a 403 is final and is not
                        // retried.
                        if (ex.Data.Contains("StatusCode"))
                        {
                            int statusCode = (int)ex.Data["StatusCode"];
                            if (statusCode == (int)System.Net.HttpStatusCode.Forbidden)
                            {
                                throw new NetworkRequestForbiddenException("", ex);
                            }
                        }
                        _logging.TraceError($"Failed to get a valid response from {uri} with {_httpClients[index].Description}. Trying next HttpClient.", ex, GetType(), nameof(DownloadAsBytes));
                        // Other proxy-like failures are logged and kept; ExceptionDispatchInfo
                        // preserves the original stack trace for the final rethrow.
                        lastException = ExceptionDispatchInfo.Capture(ex);
                    }
                    else
                    {
                        // Any other HttpRequestException is rethrown without trying further
                        // clients.
                        throw;

                    }
                }
                catch (Exception ex)
                {
                    // Exceptions that are not HttpRequestException, including the hash exceptions
                    // from ReadUriAsBytes, are logged and rethrown without trying further clients.
                    _logging.TraceError(ex, GetType(), nameof(DownloadAsBytes));
                    throw;
                }
                index++;
            }
            // Reached only when every client hit a possible proxy error; the last one is rethrown
            // with its original stack.
            _logging.TraceError($"All HttpClients failed to get a valid response from {uri}", GetType(), nameof(DownloadAsBytes));
            lastException.Throw();
            return null;
        }

        /// <summary>
        /// Sets process-wide ServicePointManager state on each construction: TLS 1.2 as the only
        /// protocol, plus the certificate callback below.
        /// </summary>
        private void InitializeSecurity()
        {
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteServerCertificateValidationCallback);
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// The call order fixes the initial fallback order: dynamic proxy without handler
        /// credentials, dynamic proxy with the default network credentials, then a handler with
        /// default settings.
        /// </summary>
        private void InitializeHttpClients()
        {
            CreateAndAddDynamicHttpClient(null, "DynamicNoCredentials");
            CreateAndAddDynamicHttpClient(CredentialCache.DefaultNetworkCredentials, "DynamicDefaultCredentials");
            CreateAndAddHttpClient();
        }

        /// <summary>
        /// If building one client fails, the error is logged and that client is left out, so the
        /// chain can hold fewer than three entries.
        /// </summary>
        private void CreateAndAddDynamicHttpClient(ICredentials credentials, string description)
        {
            try
            {
                // The proxy always carries the default credentials; the credentials argument only
                // sets server authentication on the handler.
                var proxy = new DynamicProxy
                {
                    Credentials = CredentialCache.DefaultCredentials
                };

                // The handler decompresses GZip and Deflate responses, so hashes are computed over
                // the decompressed bytes.
                var httpClientHandler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    Proxy = proxy,
                    UseProxy = true
                };

                if (credentials != null)
                {
                    httpClientHandler.Credentials = credentials;
                }

                var wrapper = new HttpClientWrapper()
                {
                    HttpClient = new HttpClient(httpClientHandler)
                    {
                        Timeout = TimeSpan.FromMilliseconds(RESPONSE_TIMEOUT)
                    },
                    Description = description
                };

                _httpClients.Add(wrapper);
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(CreateAndAddDynamicHttpClient));
                return;
            }
        }

        private void CreateAndAddHttpClient()
        {
            try
            {
                // No Proxy is set, so the handler's default proxy behaviour applies.
                var httpClientHandler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                };

                var wrapper = new HttpClientWrapper()
                {
                    HttpClient = new HttpClient(httpClientHandler)
                    {
                        Timeout = TimeSpan.FromMilliseconds(RESPONSE_TIMEOUT)
                    },
                    Description = "Standard"
                };

                _httpClients.Add(wrapper);
            }
            catch (Exception ex)
            {
                _logging.TraceError(ex, GetType(), nameof(CreateAndAddHttpClient));
                return;
            }
        }

        private async Task<HttpResponseHeaders> GetHeadersInternal(HttpClient httpClient, Uri uri)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Head, uri))
            using (var response = await httpClient.SendAsync(request))
            {
                // The log strings are built before the try, so the finally block can write them
                // whether the status check passes or fails.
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
                    // Records the status on the exception so the caller's fallback loop can
                    // recognise a 403.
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

        private async Task<string> SaveUriContentsToFile(HttpClient httpClient, Uri uri, string filename)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
            {
                string requestLogMessage = GetRequestLogMessage(uri, request);
                string responseLogMessage = GetResponseLogMessage(uri, response);
                string responseLogData = GetResponseLogData(response);

                try
                {
                    response.EnsureSuccessStatusCode();

                    // A missing header (null) and a blank one raise different exceptions; in both
                    // cases nothing is written.
                    var expectedHash = NetworkHelpers.GetCustomResponseHeader(response.Headers, "X-DSA-Hash");
                    if (expectedHash is null)
                    {
                        throw new NoHashException($"{uri} response doesn't have X-DSA-Hash header");
                    }
                    else if (string.IsNullOrWhiteSpace(expectedHash))
                    {
                        throw new EmptyHashException($"{uri} response X-DSA-Hash header value is blank");
                    }

                    byte[] contentBytes = await response.Content.ReadAsByteArrayAsync();
                    
                    // The hash is computed over the full body and must equal the header value
                    // exactly as a string.
                    string downloadedHash = SecurityController.CalculateDsaHash(contentBytes);

                    if (downloadedHash != expectedHash)
                    {
                        // On mismatch any file already at the target path is deleted, and delete
                        // errors are ignored so the hash exception is the one reported.
                        try
                        {
                            _fileSystemSafety.SafeFileDelete(filename);
                        }
                        catch
                        {

                        }
                        
                        throw new WrongDownloadHashException($"{uri} response X-DSA-Hash header value does not match file hash");
                    }
                    
                    // The path check runs only after the hash matches and must return
                    // PathSafetyEnum.SafeFile before anything is written.
                    var fileSafetyResult = _fileSystemSafety.IsFileSafe(filename, false);
                    if (fileSafetyResult != PathSafetyEnum.SafeFile)
                    {
                        throw new FileNotSafeException($"{filename} is not safe {fileSafetyResult}");
                    }

                    // Overwrites any existing file with the verified bytes.
                    File.WriteAllBytes(filename, contentBytes);

                    return downloadedHash;
                }
                catch (HttpRequestException e)
                {
                    NetworkHelpers.AddStatusCode(e, (int)response.StatusCode);
                    throw;
                }
                finally
                {
                    // The request line goes to both the network log and the main log; the response
                    // line with its status code goes to the main log only.
                    _networkLogging.TraceInformation(requestLogMessage, GetType(), nameof(SaveUriContentsToFile));
                    _logging.TraceInformation(requestLogMessage, GetType(), nameof(SaveUriContentsToFile));
                    _logging.TraceInformation(responseLogMessage, responseLogData, GetType(), nameof(SaveUriContentsToFile));
                }
            }
        }

        private async Task<DownloadWrapper> ReadUriAsBytes(HttpClient httpClient, Uri uri, DateTimeOffset? lastModified)
        {
            var downloadWrapper = new DownloadWrapper();

            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                // A null lastModified sends no If-Modified-Since header.
                request.Headers.IfModifiedSince = lastModified;
                using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead))
                {
                    string requestLogMessage = GetRequestLogMessage(uri, request);
                    string responseLogMessage = GetResponseLogMessage(uri, response);
                    string responseLogData = GetResponseLogData(response);

                    try
                    {
                        // Only a conditional request may receive 304 without error: with
                        // If-Modified-Since set, a 304 skips the check; with no header, a 304
                        // throws because it is not a success code; 200 passes and 404 throws
                        // either way.
                        if (request.Headers.IfModifiedSince == null || response.StatusCode != HttpStatusCode.NotModified)
                        {
                            response.EnsureSuccessStatusCode();
                        }

                        // A 304 leaves Content and LastModified unset, so callers must supply the
                        // cached bytes.
                        if (response.StatusCode != HttpStatusCode.NotModified)
                        {
                            var expectedHash = NetworkHelpers.GetCustomResponseHeader(response.Headers, "X-DSA-Hash");
                            if (expectedHash is null)
                            {
                                throw new NoHashException($"{uri} response doesn't have X-DSA-Hash header");
                            }
                            else if (string.IsNullOrWhiteSpace(expectedHash))
                            {
                                throw new EmptyHashException($"{uri} response X-DSA-Hash header value is blank");
                            }


                            byte[] contentBytes = await response.Content.ReadAsByteArrayAsync();
                            string downloadedHash = SecurityController.CalculateDsaHash(contentBytes);
                            if (downloadedHash != expectedHash)
                            {
                                throw new WrongDownloadHashException($"{uri} response X-DSA-Hash header value does not match file hash");
                            }
                            
                            downloadWrapper.Content = contentBytes;
                            // Falls back to the current local time when the server sends no
                            // Last-Modified; this is the value later sent as If-Modified-Since.
                            downloadWrapper.LastModified = response.Content.Headers?.LastModified ?? DateTimeOffset.Now;
                        }
                        else
                        {
                            _logging.TraceInformation($"{uri} not modified since last request", GetType(), nameof(ReadUriAsBytes));
                        }
                        
                        // Status is set on both the 200 and the 304 path, so callers can tell them
                        // apart.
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
        /// Accepts the certificate when the platform reported no policy errors; otherwise it logs
        /// the failure with the host, taken from the sender when that is a string or an
        /// HttpWebRequest.
        /// </summary>
        private bool RemoteServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool isValid = false;
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                isValid = true;
            }

            if (!isValid)
            {
                string sourceHostname = string.Empty;
                if (sender is string uri)
                {
                    sourceHostname = uri;
                }
                else if (sender is HttpWebRequest webRequest)
                {
                    sourceHostname = webRequest.RequestUri.Host;
                }

                _logging.TraceError($"Server certificate validation failed ({sslPolicyErrors}) for {sourceHostname}", typeof(DownloadController), nameof(RemoteServerCertificateValidationCallback));

                ISettingsRead settingsRead = new SettingsReadController();
                if (settingsRead.GetSourceEnvironment() == SourceEnvironment.Dev)
                {
                    return true;
                }
            }

            return isValid;
        }

        private static string GetRequestLogMessage(Uri uri, HttpRequestMessage request)
        {
            return $"Request - Url: {uri};UserAgent: {request.Headers.UserAgent};" +
                $"Verb: {request.Method}";
        }

        private static string GetResponseLogMessage(Uri uri, HttpResponseMessage response)
        {
            // Includes Last-Modified, X-DSA-Hash and X-DSA-Version for tracing hash and caching
            // behaviour; Content and its headers are read with null-conditional access.
            return $"Response - Url: {uri};Last-Modified: {response.Content?.Headers?.LastModified};" +
                $"X-DSA-Hash: {NetworkHelpers.GetCustomResponseHeaderNoExceptions(response.Headers, "X-DSA-Hash")};" +
                $"X-DSA-Version: {NetworkHelpers.GetCustomResponseHeaderNoExceptions(response.Headers, "X-DSA-Version")}";
        }

        private static string GetResponseLogData(HttpResponseMessage response)
        {
            // Numeric status only, e.g. NotModified becomes "304".
            return ((int)response.StatusCode).ToString();
        }

        /// <summary>
        /// Rotates one element to the front and keeps the others in order, e.g. [A, B, C] with
        /// index 1 becomes [B, A, C].
        /// </summary>
        private static void MoveItemAtIndexToFront<T>(List<T> list, int index)
        {
            var item = list[index];
            list.RemoveAt(index);
            list.Insert(0, item);
        }

        /// <summary>
        /// Pairs a client with a short label used in the fallback log messages.
        /// </summary>
        private class HttpClientWrapper
        {
            public HttpClient HttpClient { get; set; }
            public string Description { get; set; }
        }
    }
}
