using System;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// A message the user has hidden, and for how long.
    /// </summary>
    public class HiddenMessageConfig
    {
        public MessageIds Id { get; set; }

        public HiddenMessageDurations Duration { get; set; }

        /// <summary>
        /// Gets or sets when the message shows again (UTC); null when hidden forever.
        /// </summary>
        public DateTime? HiddenUntil { get; set; }
    }
}
