using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Rules.Enums;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A message shown with the scan results, from the session or from a rule set.
    /// </summary>
    [DataContract]
    public class Message
    {
        [DataMember]
        public MessageIds Id { get; set; }

        [DataMember]
        public MessageCategories Category { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public MessageTypes Type { get; set; }

        /// <summary>
        /// True when the user may hide the message.
        /// </summary>
        [DataMember]
        public bool CanBeHidden { get; set; }
    }
}
