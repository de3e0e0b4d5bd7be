using System.Collections.Generic;
using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.WcfModels
{
    /// <summary>
    /// Only [DataMember] properties are serialized. Notifications has no initializer, so it is null
    /// unless set.
    /// </summary>
    [DataContract]
    public class AutoDetectDetails
    {
        [DataMember]
        public int AvailableUpdates { get; set; }

        /// <summary>
        /// Comma separated update ids. Each id would be wrapped in double quotes.
        /// </summary>
        [DataMember]
        public string AllUpdateIds { get; set; }

        /// <summary>
        /// Comma separated update ids. Each id would be wrapped in double quotes.
        /// </summary>
        [DataMember]
        public string NotHiddenUpdateIds { get; set; }
        [DataMember]
        public List<Notification> Notifications { get; set; }
        
        /// <summary>
        /// The initializer equals the bool default, so a payload without this member also reads
        /// false.
        /// </summary>
        [DataMember]
        public bool IsWin11 { get; set; } = false;
    }
}
