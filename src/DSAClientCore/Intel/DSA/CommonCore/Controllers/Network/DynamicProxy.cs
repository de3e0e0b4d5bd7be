using System.Net;
using System.Net.Http;

namespace Intel.DSA.CommonCore.Controllers.Network
{
    /// <summary>
    /// The system proxy, looked up for every request (on Windows the Internet Options settings,
    /// with automatic detection and PAC scripts), so a client keeps following the system's choice
    /// for as long as it lives. The proxy is sent the credentials set here.
    /// </summary>
    public class DynamicProxy : IWebProxy
    {
        /// <summary>
        /// The credentials given to a proxy that asks for them.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        /// The proxy the system uses for <paramref name="destination"/>.
        /// </summary>
        public Uri GetProxy(Uri destination)
        {
            return HttpClient.DefaultProxy.GetProxy(destination);
        }

        /// <summary>
        /// True when the system reaches <paramref name="host"/> without a proxy.
        /// </summary>
        public bool IsBypassed(Uri host)
        {
            return HttpClient.DefaultProxy.IsBypassed(host);
        }
    }
}
