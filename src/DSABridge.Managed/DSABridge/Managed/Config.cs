using System.Collections.Generic;
using System.Text.Json;
using DSARestService;

namespace DSABridge.Managed
{
    /// <summary>
    /// Where the bridge looks for the service's REST API and how it reads the service's answers.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The ports the service's REST API binds to, in the order it tries them.
        /// </summary>
        public static IReadOnlyList<int> HttpBindingPorts => RestHttpListener.HttpBindingPorts;

        /// <summary>
        /// Reads the JSON the service writes (Newtonsoft, members as the service's models name
        /// them) as Newtonsoft reads it back: member names match whatever their case.
        /// </summary>
        public static JsonSerializerOptions JsonSerializerOptions { get; } = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };
    }
}
