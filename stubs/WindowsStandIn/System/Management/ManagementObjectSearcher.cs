// Stand-in for System.Management.ManagementObjectSearcher off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// Runs a WQL query against the machine description's "Wmi" section: SELECT * or SELECT
    /// properties FROM a class, with at most one WHERE property = value, and ASSOCIATORS OF
    /// {path} WHERE AssocClass = class.
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private const string DEFAULT_NAMESPACE = @"root\CIMV2";

        private readonly ManagementScope _scope;
        private readonly ObjectQuery _query;

        /// <summary>
        /// A query in root\CIMV2.
        /// </summary>
        public ManagementObjectSearcher(string queryString)
            : this(new ManagementScope(DEFAULT_NAMESPACE), new ObjectQuery(queryString), null)
        {
        }

        /// <summary>
        /// A query in <paramref name="scope"/>.
        /// </summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query, EnumerationOptions options)
        {
            _scope = scope;
            _query = query;
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <exception cref="ManagementException">The namespace is not described or the query is not of a shape above.</exception>
        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(WmiRepository.Query(_scope.Path, _query.QueryString));
        }

        /// <summary>
        /// Holds no handle here: nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
