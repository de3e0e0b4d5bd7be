using System.Net;
using System.Text;
using Intel.DSA.CommonCore;
using Newtonsoft.Json;

namespace DSARestService
{
    /// <summary>
    /// The service's local REST API: answers http://127.0.0.1:&lt;port&gt;/intel/&lt;version&gt;/&lt;route&gt;
    /// on the first free port of <see cref="HttpBindingPorts"/>, each request through a Dispatcher
    /// of its own (which reads the settings once, when it is made).
    /// </summary>
    public class RestHttpListener
    {
        /// <summary>
        /// The ports the API binds to, in order; the integration bridge looks for the service on
        /// the same list.
        /// </summary>
        public static readonly int[] HttpBindingPorts = { 28380, 28381, 28382, 28383, 28384 };

        private const string RequestBodyParameter = "__requestbody";
        private const string IdentityHeader = "X-Dsa-Identity";
        private const string IntegrationBridgeIdentity = "DsaIntegrationBridge";

        private HttpListener _listener;

        /// <summary>
        /// The port the API listens on; 0 until it listens.
        /// </summary>
        public int HttpPort { get; private set; }

        /// <summary>
        /// Listens on the first port of the list that is free; false when none is.
        /// </summary>
        public bool StartListening()
        {
            foreach (int port in HttpBindingPorts)
            {
                var listener = new HttpListener();
                listener.Prefixes.Add($"http://127.0.0.1:{port}/intel/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException e)
                {
                    Global.Logging?.TraceWarning($"Port {port} is not available", e, GetType());
                    listener.Close();
                    continue;
                }

                _listener = listener;
                HttpPort = port;
                Global.Logging?.TraceInformation($"REST API listening on port {port}", GetType());
                _ = Task.Run(AcceptRequests);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stops answering requests.
        /// </summary>
        public void StopListening()
        {
            _listener?.Close();
            _listener = null;
            HttpPort = 0;
        }

        private async Task AcceptRequests()
        {
            HttpListener listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }

                _ = Task.Run(() => Answer(context));
            }
        }

        private async Task Answer(HttpListenerContext context)
        {
            try
            {
                IDispatcher dispatcher = new Dispatcher();
                ApiResponse response = await dispatcher.Dispatch(ToApiMethod(context.Request));
                object body = response.Data ?? (response.Message == null ? null : new { response.Message });
                byte[] bytes = Encoding.UTF8.GetBytes(body == null ? "" : JsonConvert.SerializeObject(body));
                context.Response.StatusCode = response.StatusCode;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                await context.Response.OutputStream.WriteAsync(bytes);
            }
            catch (Exception e)
            {
                Global.Logging?.TraceError("Failed to answer a REST request", e, GetType());
                context.Response.StatusCode = 500;
            }
            finally
            {
                context.Response.Close();
            }
        }

        /// <summary>
        /// `/intel/&lt;version&gt;/&lt;route&gt;?&lt;query&gt;` and the body become the method the Dispatcher routes.
        /// </summary>
        private static BaseApiMethod ToApiMethod(HttpListenerRequest request)
        {
            // Segments: "/", "intel/", "<version>/", then the route.
            string[] segments = request.Url.Segments;
            var method = new BaseApiMethod
            {
                Version = segments.Length > 2 ? segments[2].TrimEnd('/') : "",
                Method = string.Concat(segments.Skip(3)),
                HttpMethod = request.HttpMethod,
                FromIntegrationBridge = request.Headers[IdentityHeader] == IntegrationBridgeIdentity
            };

            foreach (string key in request.QueryString.AllKeys.Where(k => k != null))
            {
                method.Parameters[key] = request.QueryString[key];
            }

            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                {
                    method.Parameters[RequestBodyParameter] = reader.ReadToEnd();
                }
            }

            return method;
        }
    }
}
