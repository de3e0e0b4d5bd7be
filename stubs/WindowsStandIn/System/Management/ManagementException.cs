// Stand-in for System.Management.ManagementException off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// A WMI failure: an invalid namespace or query, an object or property not found.
    /// </summary>
    public class ManagementException : SystemException
    {
        internal ManagementException(string message)
            : base(message)
        {
        }
    }
}
