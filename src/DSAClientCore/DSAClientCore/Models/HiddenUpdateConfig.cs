using System;
using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// An update the user has hidden, and for how long.
    /// </summary>
    public class HiddenUpdateConfig
    {
        /// <summary>
        /// Gets or sets the update id.
        /// </summary>
        public string Id { get; set; }

        public HiddenUpdateDurations Duration { get; set; }

        /// <summary>
        /// Gets or sets when the update shows again (UTC); null when hidden forever.
        /// </summary>
        public DateTime? HiddenUntil { get; set; }
    }
}
