/*
 * Wraps one HttpClient for calls to the local service over loopback. The constructor blocks while
 * FindServicePort pings the configured ports in turn. It creates RequestBuilder only for a port
 * that answers; otherwise ServicePort and RequestBuilder stay null. The synchronous wrappers block
 * on their tasks, so failures reach callers wrapped in AggregateException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DSABridge.Managed.Models;
using Intel.DSA.CommonCore.Enums;
using Result = DSABridge.Managed.Models.Result;

namespace DSABridge.Managed
{
    public class RestClient
    {
        private HttpClient _httpClient;

        public int? ServicePort { get; private set; } = null;

        public RestClientRequestBuilder RequestBuilder { get; private set; } = null;

        private string UserAgent => (Assembly.GetExecutingAssembly()?.GetName()?.Name + " (" + AppDomain.CurrentDomain?.FriendlyName + ")");

        public RestClient()
        {
             InitHttpClient();
             // A port that accepts the connection but never replies stalls this for the 100-second
             // timeout before the next port is tried.
             if (FindServicePort().Result)
             {
                 RequestBuilder = new RestClientRequestBuilder((int)ServicePort);
             }
        }

        ~RestClient()
        {
             if (_httpClient != null)
             {
                 _httpClient.Dispose();
                 _httpClient = null;
             }
        }

        /// <summary>
        /// The token cancels after 10 milliseconds, so the request is abandoned almost at once; the
        /// response is discarded, only cancellation is swallowed, and other exceptions propagate.
        /// </summary>
        public void Get(Uri uri)
        {
             try
             {
                  // This is called to wake/stay awake the service
                  _httpClient.GetAsync(uri, (new CancellationTokenSource(10)).Token).Wait();
             }
             catch (TaskCanceledException) { }
             catch (AggregateException exception) when (exception.InnerException is TaskCanceledException) { }
        }

        public string GetResponseFromService(Uri uri)
        {
             return GetUriAsString(uri).Result;
        }

        public string PostResponseFromService(Uri uri, string requestBody)
        {
             return PostUriAsString(uri, requestBody).Result;
        }

        private void InitHttpClient()
        {
             // Do not recreate the HttpClient because it is expensive
             if (_httpClient == null)
             {
                  // Accepts gzip and deflate bodies and uses the system default proxy, if there is
                  // one, with the current user's credentials.
                  HttpClientHandler handler = new HttpClientHandler {AutomaticDecompression = (DecompressionMethods.GZip | DecompressionMethods.Deflate)};
                  IWebProxy proxy = WebRequest.DefaultWebProxy;
                  if (proxy != null)
                  {
                      proxy.Credentials = CredentialCache.DefaultCredentials;
                      handler.Proxy = proxy;
                      handler.UseProxy = true;
                  }

                  // 100000 ms is 100 seconds for every call; the headers below are sent with every
                  // request.
                  _httpClient = new HttpClient(handler) {Timeout = TimeSpan.FromMilliseconds(100000)};
                  _httpClient.DefaultRequestHeaders.Add("Origin", "https://www.vendor.example/");
                  _httpClient.DefaultRequestHeaders.UserAgent.ParseAdd(UserAgent);
                  _httpClient.DefaultRequestHeaders.Add("X-Dsa-Identity", "DsaIntegrationBridge");
             }
        }

        private async Task<bool> FindServicePort()
        {
             // Ports are tried in Config.HttpBindingPorts order; connection errors, non-success
             // statuses and unparsable replies are swallowed and the next port is tried.
             foreach (int port in Config.HttpBindingPorts)
             {
                 RestClientRequestBuilder requestBuilder = new RestClientRequestBuilder(port);
                 try
                 {
                     string response = await GetUriAsString(requestBuilder.GetPingRequest());
                     PingResponse pingResponse = PingResponse.FromJson(response);
                     // Only a reply id of 200 claims the port; a null or whitespace reply parses
                     // to null and fails this test.
                     if (pingResponse?.id == 200)
                     {
                          ServicePort = port;
                          return true;
                     }
                 }
                 catch { }
             }

             // No port answered, so ServicePort stays null and Session reports NoServicePort.
             return false;
        }

        private async Task<string> GetUriAsString(Uri uri)
        {
             string responseJson;
             using (HttpResponseMessage response = await _httpClient.GetAsync(uri))
             {
                  responseJson = await response.Content.ReadAsStringAsync();
                  // The body is read first, but a non-success status still throws and the body is
                  // dropped.
                  response.EnsureSuccessStatusCode();
             }

             return responseJson;
        }

        private async Task<string> PostUriAsString(Uri uri, string requestBody)
        {
             StringContent content = new StringContent(requestBody, Encoding.UTF8, "application/json");

             string responseJson;
             using (HttpResponseMessage response = await _httpClient.PostAsync(uri, content))
             {
                  responseJson = await response.Content.ReadAsStringAsync();
                  response.EnsureSuccessStatusCode();
             }

             return responseJson;
        }
    }
}
