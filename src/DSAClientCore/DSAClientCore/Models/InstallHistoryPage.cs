using System.Collections.Generic;
using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// One page of the install history, newest install first.
    /// </summary>
    public class InstallHistoryPage
    {
        /// <summary>
        /// Gets or sets why the page could not be read, or NoError.
        /// </summary>
        public GetInstallHistoryErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the index of the page, from 0.
        /// </summary>
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the number of entries in the whole history.
        /// </summary>
        public int TotalEntries { get; set; }

        public List<PersistentInstallHistoryEntry> Entries { get; set; }
    }
}
