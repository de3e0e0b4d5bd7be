// Stand-in for System.Management.ObjectQuery off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// A WQL query.
    /// </summary>
    public class ObjectQuery
    {
        /// <summary>
        /// Holds the query's text.
        /// </summary>
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        /// <summary>
        /// The query's text.
        /// </summary>
        public string QueryString { get; }
    }
}
