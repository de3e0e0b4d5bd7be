namespace DSARestService
{
    /// <summary>
    /// The REST API versions the service answers.
    /// </summary>
    public class VersionController
    {
        private static readonly string[] SupportedVersions = { "v1.0" };

        /// <summary>
        /// True when the service answers requests of this version.
        /// </summary>
        public bool ValidVersion(string version)
        {
            return SupportedVersions.Contains(version);
        }
    }
}
