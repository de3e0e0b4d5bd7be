// Stand-in for System.Management.ManagementScope off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// The WMI namespace a query or an object is in; only root\CIMV2 is described.
    /// </summary>
    public class ManagementScope
    {
        /// <summary>
        /// Names the namespace, e.g. root\CIMV2 (also as \\.\root\cimv2).
        /// </summary>
        public ManagementScope(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }
}
