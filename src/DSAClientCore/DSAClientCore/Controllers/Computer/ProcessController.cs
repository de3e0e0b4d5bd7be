using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Management;
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Interop;
using System.Threading.Tasks;
using Intel.DSA.CommonCore.Models.Telemetry;
using System.IO;
using System.Collections.Concurrent;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Singleton that blocks the calling thread while installer processes and their child trees
    /// run, optionally killing trees that hang past a timeout.
    /// </summary>
    public class ProcessController
    {
        // We synchronously wait for completion of the process here; it is not async so
        // I think using a timeout is reasonable to prevent eternal hangs
        private const int WAIT_FOR_EXIT_TIMEOUT_MS = 600000; // 10 minutes

        // Inactivity timeout to consider a process dead
        private const int WAIT_FOR_EXIT_PROCESS_HANG_MS = 10000;

        private static readonly ProcessController _instance;

        static ProcessController()
        {
            _instance = new ProcessController();
        }

        private ProcessController()
        {
        }

        public static ProcessController GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Waits with no time limit and returns the exit code, or -1 if the process could not be
        /// found or waited on.
        /// </summary>
        public int WaitForProcess(int processId)
        {
            return WaitForProcessInternal(processId, false);
        }

        /// <summary>
        /// Same as WaitForProcess, but a tree that stays idle past the timeout is killed and -2 is
        /// returned; updateId only tags the telemetry.
        /// </summary>
        public int WaitForProcessWithTimeout(int processId, int updateId)
        {
            return WaitForProcessInternal(processId, true, updateId);
        }

        public void WaitForChildProcesses(int parentProcessId)
        {
            WaitForChildProcessesInternal(parentProcessId, false);
        }

        public void WaitForChildProcessesWithTimeout(int parentProcessId, int updateId)
        {
            WaitForChildProcessesInternal(parentProcessId, true, updateId);
        }

        /// <summary>
        /// Polls every 100 ms until no running process has an image path under processDirectory. A
        /// null, blank or missing directory returns at once, and errors end the wait early instead
        /// of propagating.
        /// </summary>
        public void WaitForDirectoryProcesses(string processDirectory)
        {
            Logging.TraceInformation("processDirectory: " + processDirectory, GetType(), nameof(WaitForDirectoryProcesses));

            try
            {
                if (!String.IsNullOrWhiteSpace(processDirectory))
                {
                    if (Directory.Exists(processDirectory))
                    {
                        while (FindProcessesInDirectory(processDirectory))
                        {
                            Task.Delay(100).Wait();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.TraceError(e, GetType(), nameof(WaitForDirectoryProcesses));
            }
        }

        /// <summary>
        /// Finds any processes running within or spawned from within a specified directory.
        /// </summary>
        /// <param name="processDirectory">Directory to search</param>
        /// <returns>True if processes found, false otherwise.</returns>
        public bool FindProcessesInDirectory(string processDirectory)
        {
            // Any failure while enumerating, such as a process that exits mid-scan, aborts the
            // scan and reports false, so a caller can treat an error as "nothing running".
            try
            {
                Kernel32Controller kernel32Controller = new Kernel32Controller();
                Process[] processes = Process.GetProcesses();

                // The match is a case-insensitive substring match on the full path, so "C:\Temp\A"
                // also matches processes under "C:\Temp\AB".
                processDirectory = processDirectory.ToLowerInvariant();
                foreach (Process process in processes)
                {
                    string filenamePath = kernel32Controller.GetProcessFilename(process);

                    if (filenamePath.ToLowerInvariant().Contains(processDirectory))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.TraceError(e, GetType(), nameof(FindProcessesInDirectory));
            }

            return false;
        }

        /// <summary>
        /// Returns the exit code, -2 when the tree was killed after a timeout, or -1 on failure.
        /// When the process is already gone, it waits on its first WMI child instead and returns
        /// that child's result.
        /// </summary>
        private int WaitForProcessInternal(int processId, bool enforceTimeout, int? updateId = null)
        {
            Logging.TraceInformation($"processId: {processId}", GetType(), nameof(WaitForProcessInternal));

            int result = -1;
            try
            {
                var process = Process.GetProcessById(processId);
                // Set before reading HasExited or ExitCode so that the exit state is tracked for
                // this handle.
                process.EnableRaisingEvents = true;

                bool processExited = true;
                if (!process.HasExited)
                {
                    if (enforceTimeout)
                    {
                        processExited = WaitForExitAndHandleTimeout(process, updateId);
                    }
                    else
                    {
                        process.WaitForExit();
                    }
                }

                // ExitCode is read only when the process really exited; reading it on a killed or
                // running process would throw and lose the -2.
                result = processExited ? process.ExitCode : -2;
            }
            catch (ArgumentException ae)
            {
                // This can be thrown in one of the two following scenarios:
                // - process ID of a process that has already exited
                // - process ID of a process that is a child of an UpdateManager
                //   The DU launches other processes that don't always return proper Windows exit codes
                //   It's difficult reliably identify the child process for waiting because the current directory
                //   is not always consistent, so we query WMI for children instead
                try
                {
                    Logging.TraceInformation($"Unable to find process {processId}, checking for children", GetType(), nameof(WaitForProcessInternal));
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher($"Select * From Win32_Process Where ParentProcessID={processId}"))
                    {
                        var processes = searcher.Get();
                        if (processes != null)
                        {
                            // Only the first child is waited on, even when the parent left several.
                            var childProcess = processes.OfType<ManagementObject>().FirstOrDefault();
                            if (childProcess != null)
                            {
                                result = WaitForProcessInternal(Convert.ToInt32(childProcess["ProcessID"]), enforceTimeout, updateId);
                            }
                            else
                            {
                                Logging.TraceInformation("No children found", GetType(), nameof(WaitForProcessInternal));
                                Logging.TraceError("Original ArgumentException", ae, GetType(), nameof(WaitForProcessInternal));
                            }
                        }
                        else
                        {
                            Logging.TraceInformation("Query to get children failed", GetType(), nameof(WaitForProcessInternal));
                            Logging.TraceError("Original ArgumentException", ae, GetType(), nameof(WaitForProcessInternal));
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.TraceError("Exception while handling ArgumentException", e, GetType(), nameof(WaitForProcessInternal));
                    Logging.TraceError("Original ArgumentException", ae, GetType(), nameof(WaitForProcessInternal));
                }
            }
            catch (Exception e)
            {
                Logging.TraceError(e, GetType(), nameof(WaitForProcessInternal));
            }

            return result;
        }

        /// <summary>
        /// Takes a snapshot of the direct children only. Processes started after the WMI query, and
        /// grandchildren, are not waited on, except that the timeout path inspects and kills whole
        /// trees.
        /// </summary>
        private void WaitForChildProcessesInternal(int parentProcessId, bool enforceTimeout, int? updateId = null)
        {
            Logging.TraceInformation($"parentProcessId: {parentProcessId}", GetType(), nameof(WaitForChildProcessesInternal));

            try
            {
                List<Process> processList = new List<Process>();
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher($"Select * From Win32_Process Where ParentProcessID={parentProcessId}"))
                {
                    var processes = searcher.Get();
                    foreach (var child in processes)
                    {
                        try
                        {
                            // A child may exit between the WMI query and this lookup, so
                            // GetProcessById can throw. That child is logged and skipped, and the
                            // other children are still collected.
                            Process process = Process.GetProcessById(Convert.ToInt32(child["ProcessID"]));
                            process.EnableRaisingEvents = true;
                            processList.Add(process);
                        }
                        catch (Exception e)
                        {
                            Logging.TraceError(e, GetType(), nameof(WaitForChildProcessesInternal));
                        }
                    }
                }

                // Children are waited on one after another, so the total wait is the sum of each
                // child's remaining runtime, and each child's timeout starts only when its turn
                // comes.
                foreach (Process process in processList)
                {
                    if (!process.HasExited)
                    {
                        if (enforceTimeout)
                        {
                            WaitForExitAndHandleTimeout(process, updateId, parentProcessId);
                        }
                        else
                        {
                            process.WaitForExit();
                        }
                    }
                }

                Logging.TraceInformation($"All {processList.Count} child process(es) have exited.", GetType(), nameof(WaitForChildProcessesInternal));
            }
            catch (Exception e)
            {
                Logging.TraceError(e, GetType(), nameof(WaitForChildProcessesInternal));
            }
        }

        /// <summary>
        /// Waits for a process to exit, killing its process tree if it times out while inactive.
        /// </summary>
        /// <param name="process">The process to wait on</param>
        /// <param name="updateId">The update id</param>
        /// <param name="parentProcessId">The parent process ID</param>
        /// <returns>True if process exited, false otherwise</returns>
        private bool WaitForExitAndHandleTimeout(Process process, int? updateId, int? parentProcessId = null)
        {
            // The tree is killed only when it is both past the 10-minute limit and idle. A busy
            // tree restarts the full wait, so a process that keeps using CPU is waited on without
            // limit.
            bool processExited = process.WaitForExit(WAIT_FOR_EXIT_TIMEOUT_MS);

            if (!processExited)
            {
                if (!IsProcessTreeActive(process))
                {
                    Logging.TraceError($"Timed out waiting for {process.Id}{(parentProcessId.HasValue ? $" parent: {parentProcessId.Value}" : string.Empty)} to exit and process is inactive, aborting and killing process tree", GetType(), nameof(WaitForExitAndHandleTimeout));
                    Telemetry.RecordException(new WaitForChildProcessExitTimeoutException($"{updateId}"), GetType(), false, nameof(WaitForExitAndHandleTimeout));

                    try
                    {
                        // A kill failure is logged and recorded but never rethrown, so the caller
                        // always gets false here whether or not the tree died.
                        KillProcessTree(process.Id);
                    }
                    catch (AggregateException exceptions)
                    {
                        foreach (Exception e in exceptions.InnerExceptions)
                        {
                            Logging.TraceError($"Error killing process tree process id: {process.Id}, update id: {updateId}", e, GetType(), nameof(WaitForExitAndHandleTimeout));
                        }
                        Telemetry.RecordException(new WaitForChildProcessExitFailedToKillException($"{updateId}"), GetType(), false, nameof(WaitForExitAndHandleTimeout));
                    }
                    catch (Exception e)
                    {
                        Logging.TraceError($"Failed to kill process tree for process id: {process.Id}, update id: {updateId} (parent: {parentProcessId})", e, GetType(), nameof(WaitForExitAndHandleTimeout));
                        Telemetry.RecordException(new WaitForChildProcessExitFailedToKillException($"{updateId}"), GetType(), false, nameof(WaitForExitAndHandleTimeout));
                    }

                    return false;
                }
                else
                {
                    Logging.TraceError($"Timed out waiting for {process.Id}{(parentProcessId.HasValue ? $" parent: {parentProcessId.Value}" : string.Empty)} to exit. Process tree remains active, timeout reset", GetType(), nameof(WaitForExitAndHandleTimeout));
                    // The recursion adds one stack frame per 10-minute period, so a tree that
                    // stays active for a very long time deepens the stack each period.
                    return WaitForExitAndHandleTimeout(process, updateId, parentProcessId);
                }
            }

            return true;
        }

        /// <summary>
        /// Check if a process is active by comparing its total processor time after a short wait.
        /// </summary>
        /// <param name="process">The process to check.</param>
        /// <returns>True if the process is active, false otherwise.</returns>
        private bool IsProcessActive(Process process)
        {
            // A process counts as idle only if its CPU time does not change over 10 s. One that
            // finishes during the window counts as active, so the caller goes back to waiting and
            // sees the exit.
            TimeSpan initialProcessorTime = process.TotalProcessorTime;

            process.WaitForExit(WAIT_FOR_EXIT_PROCESS_HANG_MS);

            if (!process.HasExited && process.TotalProcessorTime == initialProcessorTime)
            {
                Logging.TraceInformation($"Process {process.Id} is not active", GetType(), nameof(IsProcessActive));
                return false;
            }

            Logging.TraceInformation($"Process {process.Id} is active", GetType(), nameof(IsProcessActive));
            return true;
        }

        /// <summary>
        /// Check if any process in a process tree is active.
        /// </summary>
        /// <param name="topLevelProcess">The top-level process of the tree.</param>
        /// <returns>True if any process in the tree is active, false otherwise.</returns>
        private bool IsProcessTreeActive(Process topLevelProcess)
        {
            // Get the top-level process and its children
            var allProcesses = GetAllProcessesInTree(topLevelProcess);

            // Check each process's active status in parallel
            ConcurrentBag<bool> activeStatuses = new ConcurrentBag<bool>();
            // All processes are sampled in parallel, so checking a tree costs about one 10 s
            // window instead of 10 s per process.
            Parallel.ForEach(allProcesses, process => {
                activeStatuses.Add(IsProcessActive(process));
            });

            // Return true if any process is active
            return activeStatuses.Any(isActive => isActive);
        }

        /// <summary>
        /// Children are killed depth-first before their parent, so the walk can still find them
        /// through ParentProcessID. Child failures are collected so that the parent is still
        /// killed, then rethrown together as an AggregateException.
        /// </summary>
        private static void KillProcessTree(int processId)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher($"Select * From Win32_Process Where ParentProcessID={processId}");
            ManagementObjectCollection moc = searcher.Get();
            List<Exception> exceptions = new List<Exception>();

            foreach (ManagementObject managementObject in moc)
            {
                try
                {
                    KillProcessTree(Convert.ToInt32(managementObject["ProcessID"]));
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }
            }

            // If the parent itself cannot be found or killed, that exception escapes directly, and
            // any child errors collected so far are lost.
            Process proc = Process.GetProcessById(processId);
            proc.Kill();

            if (exceptions.Count > 0)
            {
                throw new AggregateException(exceptions);
            }
        }

        /// <summary>
        /// Returns the top process followed by its descendants in depth-first order. Children that
        /// vanish during the walk are logged and left out.
        /// </summary>
        private List<Process> GetAllProcessesInTree(Process topLevelProcess)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher($"Select * From Win32_Process Where ParentProcessID={topLevelProcess.Id}");
            ManagementObjectCollection moc = searcher.Get();
            List<Process> processes = new List<Process>() { topLevelProcess };

            foreach (ManagementObject managementObject in moc)
            {
                try
                {
                    int childProcessId = Convert.ToInt32(managementObject["ProcessID"]);
                    Process childProcess = Process.GetProcessById(childProcessId);
                    processes.AddRange(GetAllProcessesInTree(childProcess));
                }
                catch (Exception e)
                {
                    Logging.TraceError(e, GetType(), nameof(GetAllProcessesInTree));
                }
            }

            return processes;
        }

    }
}
