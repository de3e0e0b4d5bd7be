// Stand-in for System.ServiceProcess.ServiceBase off Windows (README, "Stand-ins"): runs a service
// in its own process as the service control manager would: OnStart with the arguments, then, on
// SIGTERM or Ctrl+C (SIGINT), OnStop. While it runs, the service is registered
// (ServiceRegistration) so that ServiceController sees its state.
using System.Runtime.InteropServices;

namespace System.ServiceProcess
{
    /// <summary>
    /// The base of a service.
    /// </summary>
    public class ServiceBase : IDisposable
    {
        /// <summary>
        /// The name the service is known by.
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// Whether the service can be paused and continued. Nothing pauses a service here.
        /// </summary>
        public bool CanPauseAndContinue { get; set; }

        /// <summary>
        /// Whether the service wants to hear of the system shutting down. Here the shutdown stops
        /// it (SIGTERM).
        /// </summary>
        public bool CanShutdown { get; set; }

        /// <summary>
        /// Whether the service wants to hear of logon session changes. There are none here.
        /// </summary>
        public bool CanHandleSessionChangeEvent { get; set; }

        /// <summary>
        /// Runs the service until it is asked to stop (SIGTERM or Ctrl+C): OnStart with the
        /// program's arguments, then OnStop. Returns when OnStop has returned.
        /// </summary>
        /// <exception cref="InvalidOperationException">The service already runs in another
        /// process; as with the service control manager, a service runs once.</exception>
        public static void Run(ServiceBase service)
        {
            ServiceRegistration running = ServiceRegistration.Find(service.ServiceName);
            if (running != null && running.CurrentStatus() != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException($"An instance of the service {service.ServiceName} is already running (process {running.ProcessId}).");
            }

            ServiceRegistration registration = ServiceRegistration.OfThisProcess();
            registration.Save(service.ServiceName, ServiceControllerStatus.StartPending);

            using (var stopRequested = new ManualResetEventSlim())
            {
                Action<PosixSignalContext> requestStop = context =>
                {
                    // The process stays up until OnStop has run.
                    context.Cancel = true;
                    stopRequested.Set();
                };
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, requestStop))
                using (PosixSignalRegistration.Create(PosixSignal.SIGINT, requestStop))
                {
                    service.OnStart(Environment.GetCommandLineArgs().Skip(1).ToArray());
                    registration.Save(service.ServiceName, ServiceControllerStatus.Running);
                    stopRequested.Wait();
                }
            }

            registration.Save(service.ServiceName, ServiceControllerStatus.StopPending);
            service.OnStop();
            registration.Save(service.ServiceName, ServiceControllerStatus.Stopped);
        }

        /// <summary>
        /// Starts the service's work; must return soon.
        /// </summary>
        protected virtual void OnStart(string[] args)
        {
        }

        /// <summary>
        /// Stops the service's work.
        /// </summary>
        protected virtual void OnStop()
        {
        }

        /// <summary>
        /// Pauses the service's work.
        /// </summary>
        protected virtual void OnPause()
        {
        }

        /// <summary>
        /// Continues the paused service's work.
        /// </summary>
        protected virtual void OnContinue()
        {
        }

        /// <summary>
        /// Holds nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
