using System.Runtime.Serialization;
using Intel.DSA.CommonCore.Rules.Enums;

namespace Intel.DSA.CommonCore.Rules.Models {
    /// <summary>
    /// The Notification object returned by Notification.xml
    /// </summary>
    [DataContract]
    public class Notification {
        #region Constructor

        /// <summary>
        /// The constructor does nothing.
        /// </summary>
        public Notification() {
        }
        #endregion

        #region Properties

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public string PrimaryButtonText { get; set; }

        /// <summary>
        /// The address the primary button opens.
        /// </summary>
        [DataMember]
        public string PrimaryButtonLink { get; set; }

        [DataMember]
        public string SecondaryButtonText { get; set; }

        /// <summary>
        /// The address the secondary button opens.
        /// </summary>
        [DataMember]
        public string SecondaryButtonLink { get; set; }

        /// <summary>
        /// The message the notification was made for; None when it was not made for one.
        /// </summary>
        [DataMember]
        public MessageIds TriggeredByMessageId { get; set; }

        /// <summary>
        /// True when an event, such as a failed automatic update, raised the notification.
        /// </summary>
        [DataMember]
        public bool TriggeredByEvent { get; set; }
        #endregion
    }
}
