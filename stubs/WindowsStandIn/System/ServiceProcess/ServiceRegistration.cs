// Stand-in (README, "Stand-ins"): what the service control manager knows of a service, as the
// ServiceBase and ServiceController stand-ins share it: the file Services/<name>.json of the run
// folder (beside the registry file).
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using WindowsStandIn;

namespace System.ServiceProcess
{
    /// <summary>
    /// A service that has run here: the process it runs in, its state and the command that
    /// starts it. ServiceBase.Run writes it; the service stays installed once it has run.
    /// </summary>
    internal class ServiceRegistration
    {
        private const int SIGTERM = 15;
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            Converters = { new JsonStringEnumConverter() }
        };

        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int signal);

        public int ProcessId { get; set; }

        public ServiceControllerStatus Status { get; set; }

        /// <summary>
        /// The program and its arguments, as the process was started.
        /// </summary>
        public string[] CommandLine { get; set; }

        public string WorkingDirectory { get; set; }

        /// <summary>
        /// The registration of the running process, starting.
        /// </summary>
        internal static ServiceRegistration OfThisProcess()
        {
            // /proc/self/cmdline holds the arguments as the process got them, each ended by NUL.
            string commandLine = File.ReadAllText("/proc/self/cmdline");
            return new ServiceRegistration
            {
                ProcessId = Environment.ProcessId,
                Status = ServiceControllerStatus.StartPending,
                CommandLine = commandLine.Split('\0', StringSplitOptions.RemoveEmptyEntries),
                WorkingDirectory = Environment.CurrentDirectory
            };
        }

        /// <summary>
        /// The registration of the service, or null when it has never run here.
        /// </summary>
        internal static ServiceRegistration Find(string serviceName)
        {
            string path = PathOf(serviceName);
            return File.Exists(path) ? JsonSerializer.Deserialize<ServiceRegistration>(File.ReadAllText(path), _options) : null;
        }

        /// <summary>
        /// The state, Stopped when the process that registered it has ended.
        /// </summary>
        internal ServiceControllerStatus CurrentStatus()
        {
            if (Status == ServiceControllerStatus.Stopped)
            {
                return Status;
            }
            try
            {
                using (var process = Diagnostics.Process.GetProcessById(ProcessId))
                {
                    return process.HasExited ? ServiceControllerStatus.Stopped : Status;
                }
            }
            catch (ArgumentException)
            {
                return ServiceControllerStatus.Stopped;
            }
        }

        /// <summary>
        /// Saves the registration in the new state, replacing the file at once.
        /// </summary>
        internal void Save(string serviceName, ServiceControllerStatus status)
        {
            Status = status;
            string path = PathOf(serviceName);
            string written = path + "." + Environment.ProcessId;
            File.WriteAllText(written, JsonSerializer.Serialize(this, _options));
            File.Move(written, path, true);
        }

        /// <summary>
        /// Asks the service's process to stop (SIGTERM), as the service control manager's stop
        /// request does.
        /// </summary>
        internal void RequestStop()
        {
            if (kill(ProcessId, SIGTERM) != 0)
            {
                throw new InvalidOperationException($"Cannot stop the service's process {ProcessId}: error {Marshal.GetLastPInvokeError()}.");
            }
        }

        private static string PathOf(string serviceName)
        {
            string folder = RunFolder.PathOf("Services");
            Directory.CreateDirectory(folder);
            // Service names are not case-sensitive.
            return Path.Combine(folder, serviceName.ToLowerInvariant() + ".json");
        }
    }
}
