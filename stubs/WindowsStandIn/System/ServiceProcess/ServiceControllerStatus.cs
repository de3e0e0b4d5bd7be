// Stand-in for System.ServiceProcess.ServiceControllerStatus off Windows (README, "Stand-ins").
namespace System.ServiceProcess
{
    /// <summary>
    /// The state of a service, with the values of the service control manager.
    /// </summary>
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }
}
