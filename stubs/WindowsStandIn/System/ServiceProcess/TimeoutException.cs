// Stand-in for System.ServiceProcess.TimeoutException off Windows (README, "Stand-ins").
namespace System.ServiceProcess
{
    /// <summary>
    /// A service did not reach the awaited state in time.
    /// </summary>
    public class TimeoutException : SystemException
    {
        public TimeoutException(string message)
            : base(message)
        {
        }
    }
}
