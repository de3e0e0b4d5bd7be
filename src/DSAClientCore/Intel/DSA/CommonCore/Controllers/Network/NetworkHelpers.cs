using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;

namespace Intel.DSA.CommonCore.Controllers.Network
{
    /// <summary>
    /// Sorts failed requests (offline, or possibly the proxy's doing) and reads response headers.
    /// </summary>
    public static class NetworkHelpers
    {
        /// <summary>
        /// The key of <see cref="Exception.Data"/> under which <see cref="AddStatusCode"/> keeps
        /// the response's status code (an int).
        /// </summary>
        private const string STATUS_CODE_KEY = "StatusCode";

        /// <summary>
        /// True when the request failed because this machine has no connection: the host name
        /// could not be resolved, or the network is down or unreachable.
        /// </summary>
        public static bool IsNoInternetException(HttpRequestException exception)
        {
            if (exception.HttpRequestError == HttpRequestError.NameResolutionError)
            {
                return true;
            }

            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                if (inner is SocketException socketException)
                {
                    return socketException.SocketErrorCode is SocketError.HostNotFound or SocketError.TryAgain or SocketError.NoData
                        or SocketError.NetworkDown or SocketError.NetworkUnreachable;
                }
            }

            return false;
        }

        /// <summary>
        /// True when a proxy may be what failed the request, so another way of connecting is
        /// worth a try: no response came (the connection, its tunnel or its TLS failed), or the
        /// response was one a proxy gives (403 Forbidden, 407 Proxy Authentication Required, 502
        /// Bad Gateway, 504 Gateway Timeout).
        /// </summary>
        public static bool IsPossibleProxyError(HttpRequestException exception)
        {
            if (exception.Data[STATUS_CODE_KEY] is int statusCode)
            {
                return statusCode is (int)HttpStatusCode.Forbidden or (int)HttpStatusCode.ProxyAuthenticationRequired
                    or (int)HttpStatusCode.BadGateway or (int)HttpStatusCode.GatewayTimeout;
            }

            return true;
        }

        /// <summary>
        /// Keeps the response's status code with the exception that it caused.
        /// </summary>
        public static void AddStatusCode(HttpRequestException exception, int statusCode)
        {
            exception.Data[STATUS_CODE_KEY] = statusCode;
        }

        /// <summary>
        /// The value of the header <paramref name="name"/> (its values joined with commas when it
        /// came more than once), or null when the response has none.
        /// </summary>
        public static string GetCustomResponseHeader(HttpResponseHeaders headers, string name)
        {
            return headers.TryGetValues(name, out IEnumerable<string> values) ? string.Join(",", values) : null;
        }

        /// <summary>
        /// <see cref="GetCustomResponseHeader"/> for log lines: null where it would throw.
        /// </summary>
        public static string GetCustomResponseHeaderNoExceptions(HttpResponseHeaders headers, string name)
        {
            try
            {
                return GetCustomResponseHeader(headers, name);
            }
            catch
            {
                return null;
            }
        }
    }
}
