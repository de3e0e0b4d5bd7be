namespace DSARestService
{
    /// <summary>
    /// A REST API request, from `/intel/&lt;Version&gt;/&lt;Method&gt;?&lt;query&gt;`.
    /// </summary>
    public class BaseApiMethod
    {
        /// <summary>
        /// The API version of the path, e.g. "v1.0".
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The route after the version, e.g. "settings/get".
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// The HTTP verb, upper case.
        /// </summary>
        public string HttpMethod { get; set; }

        /// <summary>
        /// The query parameters; a request body is under "__requestbody".
        /// </summary>
        public IDictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// True when the integration bridge sent the request.
        /// </summary>
        public bool FromIntegrationBridge { get; set; }
    }
}
