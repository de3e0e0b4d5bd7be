using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Models;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace DSAClientCore.Controllers.Flow
{
    /// <summary>
    /// The session's installs: they run one after another on a background task. An update whose
    /// file is not downloaded yet is downloaded first; then DSAServiceHelper, started as the
    /// logged-in user, runs its installer ("install &lt;id&gt;") and exits with the installer's
    /// process id, and the installer's exit code gives the outcome. Each install is written to the
    /// install history. The progress shows the current batch: a request made while no install is
    /// waiting or running starts a new one.
    /// </summary>
    public class InstallFlowController
    {
        // Installer exit codes (Windows Installer's, which installers commonly follow).
        private const int ERROR_SUCCESS_REBOOT_INITIATED = 1641;
        private const int ERROR_SUCCESS_REBOOT_REQUIRED = 3010;
        private const int ERROR_INSTALL_USEREXIT = 1602;
        private const int ERROR_CANCELLED = 1223;

        // What ProcessController answers for a process it could not wait on (-1) or killed after
        // it hung (-2): the outcome is left to the next scan.
        private const int PROCESS_NOT_WAITED_ON = -1;
        private const int PROCESS_KILLED_AFTER_HANG = -2;

        private const int DOWNLOAD_POLL_MS = 500;

        private readonly object _lock = new object();
        private readonly Queue<UpdateInstall> _queue = new Queue<UpdateInstall>();
        private readonly ISettingsRead _readOnlySettings;
        private Task _installTask;

        public InstallFlowController()
        {
            _readOnlySettings = new SettingsReadController();
        }

        /// <summary>
        /// Gets the progress of the current batch by update id; null before the first install.
        /// A change replaces the dictionary, so a reader's copy is never changed under it.
        /// </summary>
        public Dictionary<int, InstallStatus> InstallProgressById { get; private set; }

        /// <summary>
        /// Adds the updates to the progress as not started, and returns their ids; those waiting
        /// or installing already are left as they are and out of the list.
        /// </summary>
        public List<int> InitializeInstallProgress(IReadOnlyCollection<int> ids)
        {
            var unstartedIds = new List<int>();
            lock (_lock)
            {
                Dictionary<int, InstallStatus> progress = InstallProgressById == null || !InstallProgressById.Values.Any(s => IsInProgress(s.Status))
                    ? new Dictionary<int, InstallStatus>()
                    : new Dictionary<int, InstallStatus>(InstallProgressById);
                foreach (int id in ids)
                {
                    if (progress.TryGetValue(id, out InstallStatus status) && IsInProgress(status.Status))
                    {
                        continue;
                    }

                    progress[id] = new InstallStatus { Id = id, Status = InstallationStatus.Unstarted };
                    unstartedIds.Add(id);
                }

                InstallProgressById = progress;
            }

            return unstartedIds;
        }

        /// <summary>
        /// Marks the updates canceled, except those waiting or installing.
        /// </summary>
        public void SetInstallsToCanceled(List<int> ids)
        {
            lock (_lock)
            {
                var progress = InstallProgressById == null ? new Dictionary<int, InstallStatus>() : new Dictionary<int, InstallStatus>(InstallProgressById);
                foreach (int id in ids.Where(i => !(progress.TryGetValue(i, out InstallStatus status) && IsInProgress(status.Status))))
                {
                    progress[id] = new InstallStatus { Id = id, Status = InstallationStatus.Canceled };
                }

                InstallProgressById = progress;
            }
        }

        /// <summary>
        /// Queues the installs. An update installed since the computer last started, which waits
        /// for a restart, is not installed again: its progress says Processing.
        /// </summary>
        public void AddUpdatesToInstallQueue(ReadOnlyCollection<UpdateInstall> updatesToInstall)
        {
            lock (_lock)
            {
                foreach (UpdateInstall update in updatesToInstall)
                {
                    if (DsaApp.InstallHistory?.IsAwaitingReboot(update.Id, update.Version) == true)
                    {
                        Global.Logging.TraceInformation($"{update.Id} ({update.Version}) waits for a restart", GetType());
                        SetProgress(update.Id, InstallationStatus.Processing);
                        continue;
                    }

                    _queue.Enqueue(update);
                }

                if (_installTask == null && _queue.Count > 0)
                {
                    _installTask = Task.Run(InstallQueued);
                }
            }
        }

        /// <summary>
        /// Takes the update, or every update when the id is null, out of the queue. An installer
        /// that runs already is not stopped.
        /// </summary>
        public void CancelInstall(int? id)
        {
            lock (_lock)
            {
                List<UpdateInstall> queued = _queue.ToList();
                _queue.Clear();
                foreach (UpdateInstall update in queued)
                {
                    if (id == null || update.Id == id)
                    {
                        update.InstallationStatus = InstallationStatus.Canceled;
                        SetProgress(update.Id, InstallationStatus.Canceled);
                    }
                    else
                    {
                        _queue.Enqueue(update);
                    }
                }
            }
        }

        private void InstallQueued()
        {
            while (true)
            {
                UpdateInstall update;
                lock (_lock)
                {
                    if (_queue.Count == 0)
                    {
                        _installTask = null;
                        return;
                    }

                    update = _queue.Dequeue();
                }

                Install(update);
            }
        }

        private void Install(UpdateInstall update)
        {
            bool fromIntegrationBridge = update.TelemetryInstallAction == TelemetryEventUpdateAction.FromIntegrationBridge;
            int exitCode = 0;
            InstallationStatus outcome;
            SetOutcome(update, InstallationStatus.Installing, exitCode);
            try
            {
                outcome = Download(update, fromIntegrationBridge);
                if (outcome == InstallationStatus.Installing)
                {
                    int helperProcessId = DsaApp.ServiceHelper.Install(update.Id);
                    int installerProcessId = ProcessController.GetInstance().WaitForProcess(helperProcessId);
                    if (installerProcessId <= 0)
                    {
                        Global.Telemetry.RecordException(new InstallStartFailedException($"{update.Id}"), GetType(), fromIntegrationBridge);
                        exitCode = installerProcessId;
                        outcome = InstallationStatus.Failed;
                    }
                    else
                    {
                        exitCode = ProcessController.GetInstance().WaitForProcessWithTimeout(installerProcessId, update.Id);
                        ProcessController.GetInstance().WaitForChildProcessesWithTimeout(installerProcessId, update.Id);
                        outcome = GetOutcome(exitCode, update.ForceReboot);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError($"Failed to install {update.Id}", ex, GetType());
                Global.Telemetry.RecordException(ex, GetType(), fromIntegrationBridge);
                outcome = InstallationStatus.Failed;
            }

            SetOutcome(update, outcome, exitCode);
        }

        /// <summary>
        /// Downloads the update's file if it is not whole in the downloads directory yet, and
        /// waits for the download. Installing means the file is there; a download paused or
        /// cancelled cancels the install, one that fails fails it.
        /// </summary>
        private InstallationStatus Download(UpdateInstall update, bool fromIntegrationBridge)
        {
            DownloadManager downloadManager = DownloadManager.GetInstance();
            if (downloadManager.IsUpdateAlreadyDownloaded(update.Id, update.FileName, update.Size, update.Hash, _readOnlySettings.GetDownloadsDirectory(), fromIntegrationBridge))
            {
                return InstallationStatus.Installing;
            }

            downloadManager.StartDownloads(new ReadOnlyCollection<UpdateDownload>(new List<UpdateDownload> { update }), fromIntegrationBridge);
            while (true)
            {
                Task.Delay(DOWNLOAD_POLL_MS).Wait();
                switch (downloadManager.GetDownloadProgress()[update.Id].Status)
                {
                    case DownloadState.Unstarted:
                    case DownloadState.Downloading:
                        continue;
                    case DownloadState.COMPLETED:
                        return InstallationStatus.Installing;
                    case DownloadState.PAUSED:
                    case DownloadState.Cancelled:
                        return InstallationStatus.Canceled;
                    default:
                        return InstallationStatus.Failed;
                }
            }
        }

        /// <summary>
        /// Shows the status in the progress and writes it to the install history. An update
        /// installed (a restart may be due) then no longer needs installing in the session.
        /// </summary>
        private void SetOutcome(UpdateInstall update, InstallationStatus status, int exitCode)
        {
            lock (_lock)
            {
                SetProgress(update.Id, status);
            }

            update.InstallationStatus = status;
            DsaApp.InstallHistory?.AddOrUpdatePendingStatusInstallHistoryEntry(update, exitCode);
            if (status == InstallationStatus.Success || status == InstallationStatus.AwaitingReboot || status == InstallationStatus.ImmediateReboot)
            {
                update.InstallationStatus = InstallationStatus.NotApplicable;
            }
        }

        private void SetProgress(int id, InstallationStatus status)
        {
            var progress = InstallProgressById == null ? new Dictionary<int, InstallStatus>() : new Dictionary<int, InstallStatus>(InstallProgressById);
            progress[id] = new InstallStatus { Id = id, Status = status };
            InstallProgressById = progress;
        }

        internal static InstallationStatus GetOutcome(int exitCode, bool forceReboot)
        {
            switch (exitCode)
            {
                case 0:
                    return forceReboot ? InstallationStatus.AwaitingReboot : InstallationStatus.Success;
                case ERROR_SUCCESS_REBOOT_REQUIRED:
                    return InstallationStatus.AwaitingReboot;
                case ERROR_SUCCESS_REBOOT_INITIATED:
                    return InstallationStatus.ImmediateReboot;
                case ERROR_INSTALL_USEREXIT:
                case ERROR_CANCELLED:
                    return InstallationStatus.Canceled;
                case PROCESS_NOT_WAITED_ON:
                case PROCESS_KILLED_AFTER_HANG:
                    return InstallationStatus.PendingResult;
                default:
                    return InstallationStatus.Failed;
            }
        }

        private static bool IsInProgress(InstallationStatus status)
        {
            return status == InstallationStatus.Unstarted || status == InstallationStatus.Installing;
        }
    }
}
