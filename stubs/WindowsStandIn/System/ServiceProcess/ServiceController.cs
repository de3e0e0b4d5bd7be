// Stand-in for System.ServiceProcess.ServiceController off Windows (README, "Stand-ins"): the
// state of a service, and starting and stopping it, from the registration the ServiceBase stand-in
// writes when the service runs (ServiceRegistration). A service is installed once it has run here.
namespace System.ServiceProcess
{
    /// <summary>
    /// A service of this machine, by name.
    /// </summary>
    public class ServiceController : IDisposable
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

        private readonly string _serviceName;

        public ServiceController(string name)
        {
            _serviceName = name;
        }

        /// <summary>
        /// The service's state now.
        /// </summary>
        /// <exception cref="InvalidOperationException">The service is not installed.</exception>
        public ServiceControllerStatus Status => Registration().CurrentStatus();

        /// <summary>
        /// Starts the stopped service: runs the command it was last started with, from the same
        /// folder, with this process's environment.
        /// </summary>
        /// <exception cref="InvalidOperationException">The service is not installed or not stopped.</exception>
        public void Start()
        {
            ServiceRegistration registration = Registration();
            if (registration.CurrentStatus() != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException($"Cannot start service {_serviceName}: an instance of the service is already running.");
            }
            var startInfo = new Diagnostics.ProcessStartInfo(registration.CommandLine[0], registration.CommandLine.Skip(1))
            {
                WorkingDirectory = registration.WorkingDirectory,
                UseShellExecute = false
            };
            Diagnostics.Process.Start(startInfo).Dispose();
        }

        /// <summary>
        /// Asks the running service to stop.
        /// </summary>
        /// <exception cref="InvalidOperationException">The service is not installed or not running.</exception>
        public void Stop()
        {
            ServiceRegistration registration = Registration();
            if (registration.CurrentStatus() == ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException($"Cannot stop service {_serviceName}: the service has not been started.");
            }
            registration.RequestStop();
        }

        /// <summary>
        /// Continues a paused service. Nothing pauses a service here, so it is never paused.
        /// </summary>
        /// <exception cref="InvalidOperationException">The service is not installed or not paused.</exception>
        public void Continue()
        {
            ServiceControllerStatus status = Status;
            throw new InvalidOperationException($"Cannot continue service {_serviceName}: it is {status}, not paused.");
        }

        /// <summary>
        /// Waits until the service is in <paramref name="desiredStatus"/>.
        /// </summary>
        /// <exception cref="TimeoutException">It was not, within <paramref name="timeout"/>.</exception>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow >= end)
                {
                    throw new TimeoutException($"Time out has expired and the operation has not been completed.");
                }
                Thread.Sleep(PollInterval);
            }
        }

        /// <summary>
        /// Holds nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }

        private ServiceRegistration Registration()
        {
            return ServiceRegistration.Find(_serviceName)
                ?? throw new InvalidOperationException($"Service {_serviceName} was not found on computer '.'.");
        }
    }
}
