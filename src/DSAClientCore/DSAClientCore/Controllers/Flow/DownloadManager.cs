using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Controllers.Flow
{
    /// <summary>
    /// The service's one download manager: a download job per update, and the progress of each.
    /// Downloads the user asks for start at once; automatic downloads run only while no download
    /// of the user's runs and the session is not being repopulated, and are suspended (their
    /// partial file kept) when one of the user's starts. A job leaves the managed downloads when
    /// it ends, is cancelled or fails; its last progress stays.
    /// </summary>
    internal class DownloadManager : IDownloadManager
    {
        private static readonly DownloadManager _instance = new DownloadManager();

        private readonly object _lock = new object();
        private readonly Dictionary<int, IDownloadJob> _jobs = new Dictionary<int, IDownloadJob>();
        private readonly HashSet<int> _running = new HashSet<int>();
        private readonly HashSet<int> _cancelRequested = new HashSet<int>();
        private readonly Dictionary<int, DownloadStatus> _progress = new Dictionary<int, DownloadStatus>();
        private readonly IFileSystemSafety _fileSystemSafety;
        private bool _waitForPopulate;

        static DownloadManager()
        {
        }

        private DownloadManager()
        {
            _fileSystemSafety = new FileSystemSafetyController(new FileSystemController());
        }

        internal static DownloadManager GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Set while the session is repopulated: automatic downloads wait, and start when it is
        /// cleared.
        /// </summary>
        internal bool WaitForPopulate
        {
            get
            {
                lock (_lock)
                {
                    return _waitForPopulate;
                }
            }
            set
            {
                lock (_lock)
                {
                    _waitForPopulate = value;
                    StartWaitingDownloads();
                }
            }
        }

        /// <summary>
        /// Starts the user's downloads of the updates. An update downloading already goes on (an
        /// automatic download of it becomes the user's); running automatic downloads are
        /// suspended.
        /// </summary>
        public void StartDownloads(ReadOnlyCollection<UpdateDownload> updatesToDownload, bool fromIntegrationBridge)
        {
            lock (_lock)
            {
                foreach (UpdateDownload update in updatesToDownload)
                {
                    if (!_jobs.TryGetValue(update.Id, out IDownloadJob job))
                    {
                        job = AddJob(update, DownloadPriorityLevel.UserInitiated, fromIntegrationBridge);
                    }

                    job.Priority = DownloadPriorityLevel.UserInitiated;
                    if (!_running.Contains(update.Id))
                    {
                        StartJob(job);
                    }
                }

                foreach (IDownloadJob automaticJob in _jobs.Values.Where(j => j.Priority == DownloadPriorityLevel.Automatic && _running.Contains(j.Update.Id)).ToList())
                {
                    Global.Logging.TraceInformation($"Suspending the automatic download of {automaticJob.Update.Id}", GetType());
                    automaticJob.Stop();
                }
            }
        }

        /// <summary>
        /// Downloads the update when nothing else has priority (see the class).
        /// </summary>
        public void StartAutomaticDownload(UpdateDownload update)
        {
            lock (_lock)
            {
                if (_jobs.ContainsKey(update.Id))
                {
                    return;
                }

                AddJob(update, DownloadPriorityLevel.Automatic, false);
                StartWaitingDownloads();
            }
        }

        /// <summary>
        /// Cancels the update's download, or every download when the id is null. A running job is
        /// asked to stop and leaves the managed downloads when it has stopped; a waiting one leaves
        /// at once.
        /// </summary>
        public void CancelDownload(int? updateId)
        {
            lock (_lock)
            {
                foreach (IDownloadJob job in _jobs.Values.Where(j => updateId == null || j.Update.Id == updateId).ToList())
                {
                    int id = job.Update.Id;
                    if (_running.Contains(id))
                    {
                        _cancelRequested.Add(id);
                        job.Stop();
                    }
                    else
                    {
                        RemoveJob(job);
                        _progress[id].Status = DownloadState.Cancelled;
                    }
                }
            }
        }

        /// <summary>
        /// A copy of the progress of every download, keyed by update id.
        /// </summary>
        public ReadOnlyDictionary<int, DownloadStatus> GetDownloadProgress()
        {
            lock (_lock)
            {
                return new ReadOnlyDictionary<int, DownloadStatus>(_progress.ToDictionary(p => p.Key, p => new DownloadStatus
                {
                    Id = p.Value.Id,
                    Size = p.Value.Size,
                    BytesDownloaded = p.Value.BytesDownloaded,
                    Status = p.Value.Status
                }));
            }
        }

        /// <summary>
        /// The downloads running or waiting, keyed by update id.
        /// </summary>
        internal ReadOnlyDictionary<int, IDownloadJob> GetManagedDownloads()
        {
            lock (_lock)
            {
                return new ReadOnlyDictionary<int, IDownloadJob>(new Dictionary<int, IDownloadJob>(_jobs));
            }
        }

        public bool IsDownloading()
        {
            lock (_lock)
            {
                return _running.Count > 0;
            }
        }

        /// <summary>
        /// Whether the file is whole in the downloads directory: present, safe, of its size and
        /// with its hash. A null file is not downloaded.
        /// </summary>
        public bool IsUpdateAlreadyDownloaded(int updateId, SoftwareConfigurationFile file, string downloadDirectory, bool fromIntegrationBridge)
        {
            if (file == null)
            {
                return false;
            }

            return IsUpdateAlreadyDownloaded(updateId, file.Name, file.Size, file.Hash, downloadDirectory, fromIntegrationBridge);
        }

        /// <inheritdoc cref="IsUpdateAlreadyDownloaded(int, SoftwareConfigurationFile, string, bool)"/>
        /// <remarks>The file of an update that is downloading now is not whole yet.</remarks>
        public bool IsUpdateAlreadyDownloaded(int updateId, string fileName, long fileSize, string fileHash, string downloadDirectory, bool fromIntegrationBridge)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(downloadDirectory))
                {
                    return false;
                }

                lock (_lock)
                {
                    if (_running.Contains(updateId))
                    {
                        return false;
                    }
                }

                string path = Path.Combine(downloadDirectory, fileName);
                PathSafetyEnum pathSafety = _fileSystemSafety.IsFileSafe(path);
                if (pathSafety != PathSafetyEnum.SafeFile || !File.Exists(path))
                {
                    return false;
                }

                if (new FileInfo(path).Length != fileSize)
                {
                    Global.Logging.TraceInformation($"{fileName} of {updateId} is not {fileSize} bytes", GetType());
                    return false;
                }

                return string.Equals(SecurityController.CalculateDownloadCenterFileHash(path), fileHash, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError($"Failed to check the download of {updateId} ({fileName})", ex, GetType());
                Global.Telemetry.RecordException(ex, GetType(), fromIntegrationBridge);
                return false;
            }
        }

        private IDownloadJob AddJob(UpdateDownload update, DownloadPriorityLevel priority, bool fromIntegrationBridge)
        {
            var job = new DownloadJobController(Global.Logging, Global.Telemetry, fromIntegrationBridge)
            {
                Update = update,
                Priority = priority
            };
            job.DownloadProgress += OnDownloadProgress;
            job.DownloadStopped += OnDownloadStopped;
            _jobs[update.Id] = job;
            _progress[update.Id] = new DownloadStatus { Id = update.Id, Size = update.Size, Status = DownloadState.Unstarted };
            return job;
        }

        private void RemoveJob(IDownloadJob job)
        {
            job.DownloadProgress -= OnDownloadProgress;
            job.DownloadStopped -= OnDownloadStopped;
            _jobs.Remove(job.Update.Id);
            _running.Remove(job.Update.Id);
            _cancelRequested.Remove(job.Update.Id);
        }

        /// <summary>
        /// Starts the job. A job that cannot start fails and leaves the managed downloads; one
        /// that ends at once (a file left whole by an earlier run) reports that while it starts.
        /// </summary>
        private void StartJob(IDownloadJob job)
        {
            int id = job.Update.Id;
            _running.Add(id);
            _progress[id].Status = DownloadState.Downloading;
            try
            {
                job.Start();
            }
            catch (Exception ex)
            {
                Global.Logging.TraceError($"Failed to start the download of {id}", ex, GetType());
                Global.Telemetry.RecordException(ex, GetType());
                RemoveJob(job);
                _progress[id].Status = DownloadState.FAILED;
            }
        }

        /// <summary>
        /// Starts the waiting automatic downloads, unless the session is being repopulated or a
        /// download of the user's runs. The job that is reporting its stop is left to the next
        /// start: it has not finished stopping yet.
        /// </summary>
        private void StartWaitingDownloads(IDownloadJob stoppingJob = null)
        {
            if (_waitForPopulate || _jobs.Values.Any(j => j.Priority == DownloadPriorityLevel.UserInitiated && _running.Contains(j.Update.Id)))
            {
                return;
            }

            foreach (IDownloadJob job in _jobs.Values.Where(j => j != stoppingJob && !_running.Contains(j.Update.Id)).ToList())
            {
                // A job that stopped at once may have started others, or ended, meanwhile.
                if (_jobs.ContainsValue(job) && !_running.Contains(job.Update.Id))
                {
                    StartJob(job);
                }
            }
        }

        private void OnDownloadProgress(object sender, DownloadDataReceivedEventArgs e)
        {
            lock (_lock)
            {
                if (_progress.TryGetValue(e.UpdateId, out DownloadStatus status))
                {
                    status.BytesDownloaded = e.BytesReceived;
                    status.Size = e.TotalSize;
                }
            }
        }

        /// <summary>
        /// A suspended automatic download waits to go on (with the next start of waiting
        /// downloads); any other stop (done, paused or cancelled, failed) ends the job.
        /// </summary>
        private void OnDownloadStopped(object sender, DownloadStoppedEventArgs e)
        {
            lock (_lock)
            {
                Global.Logging.TraceInformation($"Download of {e.UpdateId} stopped: {e.Status}", GetType());
                var job = (IDownloadJob)sender;
                DownloadStatus status = _progress[e.UpdateId];
                status.Status = e.Status;
                if (e.Status == DownloadState.COMPLETED)
                {
                    status.BytesDownloaded = status.Size;
                }

                if (e.Status == DownloadState.SUSPENDED && !_cancelRequested.Contains(e.UpdateId))
                {
                    _running.Remove(e.UpdateId);
                }
                else
                {
                    RemoveJob(job);
                }

                StartWaitingDownloads(job);
            }
        }
    }
}
