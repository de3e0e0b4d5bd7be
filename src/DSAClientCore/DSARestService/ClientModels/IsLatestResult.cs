namespace DSARestService.ClientModels
{
    /// <summary>
    /// Whether the installed assistant is the latest version the configuration data names.
    /// </summary>
    public class IsLatestResult
    {
        /// <summary>
        /// True when no newer version is available.
        /// </summary>
        public bool IsLatest { get; set; }

        /// <summary>
        /// The latest version, as a.b.c.d.
        /// </summary>
        public string LatestVersion { get; set; }
    }
}
