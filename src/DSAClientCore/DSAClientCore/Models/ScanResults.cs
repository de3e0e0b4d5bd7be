using System;
using System.Collections.Generic;
using Intel.DSA.CommonCore.Rules.Models;
using Newtonsoft.Json;

namespace DSAClientCore.Models
{
    /// <summary>
    /// The results of a scan as the REST API and the WCF service hand them out: the updates, the
    /// computer, its devices by category and the software found, the session's messages, the
    /// progress of downloads and installs and the latest install history. The integration bridge
    /// reads the same JSON back with <see cref="FromJson"/>.
    /// </summary>
    public class ScanResults
    {
        /// <summary>
        /// Gets or sets the updates found, hidden ones included.
        /// </summary>
        public List<AvailableUpdate> AvailableUpdates { get; set; }

        /// <summary>
        /// Gets or sets the computer itself (board, BIOS, operating system).
        /// </summary>
        public ComponentDetails Computer { get; set; }

        /// <summary>
        /// Gets or sets the devices, by category.
        /// </summary>
        public DevicesAndDrivers DevicesAndDrivers { get; set; }

        /// <summary>
        /// Gets or sets the programs found.
        /// </summary>
        public List<IntelSoftware> IntelSoftware { get; set; }

        /// <summary>
        /// Gets or sets the session's messages, hidden ones left out.
        /// </summary>
        public List<Message> Messages { get; set; }

        /// <summary>
        /// Gets or sets the progress of the downloads.
        /// </summary>
        public List<DownloadStatus> Downloads { get; set; }

        /// <summary>
        /// Gets or sets the progress of the installs of the current batch.
        /// </summary>
        public List<InstallStatus> Installs { get; set; }

        /// <summary>
        /// Gets or sets the first page of the install history.
        /// </summary>
        public InstallHistoryPage InstallHistory { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer of a computer that is not the vendor's own.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer's support page.
        /// </summary>
        public Uri ManufacturerSupportUri { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer's software page.
        /// </summary>
        public Uri ManufacturerSoftwareUri { get; set; }

        /// <summary>
        /// Gets or sets whether any package of the configuration data applies to this computer.
        /// </summary>
        public bool AnyApplicableSoftware { get; set; }

        /// <summary>
        /// Gets or sets whether the client should start installing <see cref="AutoStartUpdateIds"/>
        /// on its own.
        /// </summary>
        public bool AutoStartInstall { get; set; }

        /// <summary>
        /// Gets or sets the updates to install on their own.
        /// </summary>
        public List<int> AutoStartUpdateIds { get; set; }

        /// <summary>
        /// Gets or sets when the session's data was last updated (local time).
        /// </summary>
        public DateTime LastUpdatedDate { get; set; }

        /// <summary>
        /// Gets or sets whether the program is updating itself.
        /// </summary>
        public bool IsSelfUpdating { get; set; }

        /// <summary>
        /// Gets or sets whether installs wait for the computer to restart.
        /// </summary>
        public bool IsWaitingForReboot { get; set; }

        /// <summary>
        /// Gets or sets whether the results are the session's stored ones rather than a new scan.
        /// </summary>
        public bool FromCache { get; set; }

        /// <summary>
        /// Reads the JSON the REST API writes. Whitespace or empty input returns null.
        /// </summary>
        public static ScanResults FromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<ScanResults>(json);
        }
    }
}
