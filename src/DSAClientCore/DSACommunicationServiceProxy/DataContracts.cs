using System.Runtime.Serialization;

namespace DSACommunicationServiceProxy
{
    // The client's copies of the data the "dsa" endpoint returns: same contract names, namespaces
    // and members as the service's types, so that they read what the service writes.

    /// <summary>
    /// Client copy of Intel.DSA.CommonCore.WcfModels.InstallDetail: what the service helper needs
    /// to install a downloaded update.
    /// </summary>
    [DataContract(Name = "InstallDetail", Namespace = "http://schemas.datacontract.org/2004/07/Intel.DSA.CommonCore.WcfModels")]
    public class InstallDetail
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public long FileSize { get; set; }

        [DataMember]
        public string FileHash { get; set; }

        [DataMember]
        public string FileUrl { get; set; }

        [DataMember]
        public string InstallOptions { get; set; }

        [DataMember]
        public bool FromIntegrationBridge { get; set; }

        [DataMember]
        public string FirstHardwareId { get; set; }
    }

    /// <summary>
    /// Client copy of DSAClientCore.WcfModels.AutoDetectDetails: the last automatic scan's
    /// update count and ids, and the notifications to show.
    /// </summary>
    [DataContract(Name = "AutoDetectDetails", Namespace = "http://schemas.datacontract.org/2004/07/DSAClientCore.WcfModels")]
    public class AutoDetectDetails
    {
        [DataMember]
        public int AvailableUpdates { get; set; }

        [DataMember]
        public string AllUpdateIds { get; set; }

        [DataMember]
        public string NotHiddenUpdateIds { get; set; }

        [DataMember]
        public Notification[] Notifications { get; set; }

        [DataMember]
        public bool IsWin11 { get; set; }
    }

    /// <summary>
    /// Client copy of Intel.DSA.CommonCore.Rules.Models.Notification: a toast's text and buttons.
    /// </summary>
    [DataContract(Name = "Notification", Namespace = "http://schemas.datacontract.org/2004/07/Intel.DSA.CommonCore.Rules.Models")]
    public class Notification
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public string PrimaryButtonText { get; set; }

        [DataMember]
        public string PrimaryButtonLink { get; set; }

        [DataMember]
        public string SecondaryButtonText { get; set; }

        [DataMember]
        public string SecondaryButtonLink { get; set; }

        [DataMember]
        public MessageIds TriggeredByMessageId { get; set; }

        [DataMember]
        public bool TriggeredByEvent { get; set; }
    }
}
