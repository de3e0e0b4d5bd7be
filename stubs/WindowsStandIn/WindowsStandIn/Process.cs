// Stand-in (README, "Stand-ins"): a process as Windows keeps it. Windows keeps the whole exit code
// of a process (32 bits) for any process that opens it; Linux keeps 8 bits, for the parent alone,
// and .NET there gives no exit code of a process it did not start. Each program into which
// libmachineos.so is preloaded records the code it exits with in the run folder's "Processes"
// folder; this class reads it there, and is .NET's Process otherwise. Windows starts a program
// shell-executed with the verb "runas" elevated, which .NET off Windows refuses (it knows "open"
// alone): this class starts it without the verb, as the run folder, open to all users, stands in
// for elevation. The non-Windows build of DSAClientCore uses it for Process (a global alias): only
// the members that project calls.
using System.Diagnostics;

namespace WindowsStandIn
{
    /// <summary>
    /// A process started here or found by its id, with the exit code Windows would give.
    /// </summary>
    public sealed class Process : IDisposable
    {
        private readonly System.Diagnostics.Process _process;

        /// <summary>
        /// A process to start with <see cref="StartInfo"/>.
        /// </summary>
        public Process() : this(new System.Diagnostics.Process())
        {
        }

        private Process(System.Diagnostics.Process process)
        {
            _process = process;
        }

        public ProcessStartInfo StartInfo
        {
            get => _process.StartInfo;
            set => _process.StartInfo = value;
        }

        public int Id => _process.Id;

        public string ProcessName => _process.ProcessName;

        public bool EnableRaisingEvents
        {
            get => _process.EnableRaisingEvents;
            set => _process.EnableRaisingEvents = value;
        }

        public bool HasExited => _process.HasExited;

        public TimeSpan TotalProcessorTime => _process.TotalProcessorTime;

        public StreamReader StandardOutput => _process.StandardOutput;

        /// <summary>
        /// The code the process exited with, as it recorded it; for a process started here that
        /// recorded none, what .NET knows of it.
        /// </summary>
        /// <exception cref="InvalidOperationException">The process has not exited, or was not
        /// started here and recorded no exit code.</exception>
        public int ExitCode
        {
            get
            {
                if (!_process.HasExited)
                {
                    throw new InvalidOperationException($"Process {Id} has not exited.");
                }
                string recorded = Path.Combine(RunFolder.PathOf("Processes"), Id.ToString());
                return File.Exists(recorded) && int.TryParse(File.ReadAllText(recorded), out int exitCode)
                    ? exitCode
                    : _process.ExitCode;
            }
        }

        public static Process Start(ProcessStartInfo startInfo)
        {
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(Elevated(startInfo));
            return process == null ? null : new Process(process);
        }

        public static Process Start(string fileName, string arguments)
        {
            return Start(new ProcessStartInfo(fileName, arguments));
        }

        /// <exception cref="ArgumentException">No process has the id.</exception>
        public static Process GetProcessById(int processId)
        {
            return new Process(System.Diagnostics.Process.GetProcessById(processId));
        }

        public static Process[] GetProcesses()
        {
            return System.Diagnostics.Process.GetProcesses().Select(p => new Process(p)).ToArray();
        }

        public bool Start()
        {
            Elevated(_process.StartInfo);
            return _process.Start();
        }

        /// <summary>
        /// The start info without the verb "runas" of a shell-executed start, which Windows would
        /// start elevated.
        /// </summary>
        private static ProcessStartInfo Elevated(ProcessStartInfo startInfo)
        {
            if (startInfo.UseShellExecute && string.Equals(startInfo.Verb, "runas", StringComparison.OrdinalIgnoreCase))
            {
                startInfo.Verb = null;
            }
            return startInfo;
        }

        public void WaitForExit()
        {
            _process.WaitForExit();
        }

        public bool WaitForExit(int milliseconds)
        {
            return _process.WaitForExit(milliseconds);
        }

        public void Kill()
        {
            _process.Kill();
        }

        public void Dispose()
        {
            _process.Dispose();
        }
    }
}
