using System;
using System.Text.Json.Serialization;
using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// One install of an update, as the install history keeps it across restarts.
    /// </summary>
    public class PersistentInstallHistoryEntry
    {
        /// <summary>
        /// Gets or sets the update id.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version installed (display mask applied).
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the outcome, or the state of an install whose outcome is not known yet.
        /// </summary>
        public InstallationStatus Status { get; set; }

        /// <summary>
        /// Gets or sets when the install started (UTC).
        /// </summary>
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// Gets or sets the install date as the user's language writes it; set when a page of the
        /// history is read, and not kept in the history's file.
        /// </summary>
        [JsonIgnore]
        public string LocalizedInstallDate { get; set; }

        /// <summary>
        /// Gets or sets the installer's exit code (0 when it succeeded or has not ended).
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the page that explains the error code, from the configuration data.
        /// </summary>
        public string ErrorCodeLink { get; set; }
    }
}
