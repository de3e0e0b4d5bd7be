using System.Runtime.Serialization;
using System.ServiceModel;

namespace DSAExternalServiceProxy
{
    // The client's copies of the data the "external" endpoint returns: same contract names,
    // namespaces and members as the service's types, so that they read what the service writes.

    /// <summary>
    /// Client copy of DSAExternalService.BaseResponse: success, or the failure instead of a fault.
    /// </summary>
    [DataContract(Name = "BaseResponse", Namespace = "http://schemas.datacontract.org/2004/07/DSAExternalService")]
    public class BaseResponse
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public ExceptionDetail Exception { get; set; }

        [DataMember]
        public ExceptionDetail[] AdditionalExceptions { get; set; }
    }

    /// <summary>
    /// Client copy of DSAExternalService.DetectionResult: the devices that have an update.
    /// </summary>
    [DataContract(Name = "DetectionResult", Namespace = "http://schemas.datacontract.org/2004/07/DSAExternalService")]
    public class DetectionResult : BaseResponse
    {
        [DataMember]
        public ulong SessionId { get; set; }

        [DataMember]
        public SystemInventoryNode Inventory { get; set; }

        [DataMember]
        public Device[] Devices { get; set; }
    }

    /// <summary>
    /// Client copy of Intel.DSA.CommonCore.Rules.Models.SystemInventoryNode.
    /// </summary>
    [DataContract(Name = "SystemInventoryNode", Namespace = "http://schemas.datacontract.org/2004/07/Intel.DSA.CommonCore.Rules.Models")]
    public class SystemInventoryNode
    {
        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string ResourceKey { get; set; }

        [DataMember]
        public bool NameOnly { get; set; }

        [DataMember]
        public SystemInventoryNode[] Children { get; set; }
    }

    /// <summary>
    /// Client copy of DSAExternalService.ClientModels.Device: a device with a pending update.
    /// </summary>
    [DataContract(Name = "Device", Namespace = "http://schemas.datacontract.org/2004/07/DSAExternalService.ClientModels")]
    public class Device
    {
        [DataMember]
        public uint Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string CurrentDriverVersion { get; set; }

        [DataMember]
        public string UnmodifiedCurrentDriverVersion { get; set; }

        [DataMember]
        public AvailableUpdate UpdatedDriver { get; set; }
    }

    /// <summary>
    /// Client copy of DSAExternalService.ClientModels.AvailableUpdate: a device's update.
    /// </summary>
    [DataContract(Name = "AvailableUpdate", Namespace = "http://schemas.datacontract.org/2004/07/DSAExternalService.ClientModels")]
    public class AvailableUpdate
    {
        [DataMember]
        public uint Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string UnmodifiedVersion { get; set; }

        [DataMember]
        public string ReleaseDate { get; set; }

        [DataMember]
        public long FileSize { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ExtendedDescription { get; set; }

        [DataMember]
        public bool IsUpdate { get; set; }

        [DataMember]
        public bool UpdateAllowed { get; set; }

        [DataMember]
        public bool Is4Id { get; set; }

        [DataMember]
        public bool IsBlockedByDependency { get; set; }

        [DataMember]
        public bool PreviouslyDownloaded { get; set; }

        [DataMember]
        public bool ShowMessagePreInstall { get; set; }

        [DataMember]
        public string PreInstallMessage { get; set; }

        [DataMember]
        public bool RequirePreInstallOptIn { get; set; }

        [DataMember]
        public uint LearnMoreRecordId { get; set; }

        [DataMember]
        public string DownloadUrl { get; set; }

        [DataMember]
        public string DcRecordUrl { get; set; }
    }

    /// <summary>
    /// Client copy of DSARestService.ClientModels.DownloadStatus: one download's progress.
    /// </summary>
    [DataContract(Name = "DownloadStatus", Namespace = "http://schemas.datacontract.org/2004/07/DSARestService.ClientModels")]
    public class DownloadStatus
    {
        [DataMember]
        public uint Id { get; set; }

        [DataMember]
        public long Size { get; set; }

        [DataMember]
        public long BytesDownloaded { get; set; }

        [DataMember]
        public int Status { get; set; }
    }

    /// <summary>
    /// Client copy of DSARestService.ClientModels.InstallStatus: one install's progress.
    /// </summary>
    [DataContract(Name = "InstallStatus", Namespace = "http://schemas.datacontract.org/2004/07/DSARestService.ClientModels")]
    public class InstallStatus
    {
        [DataMember]
        public uint Id { get; set; }

        [DataMember]
        public int Status { get; set; }
    }

    /// <summary>
    /// Client copy of DSARestService.ClientModels.IsLatestResult.
    /// </summary>
    [DataContract(Name = "IsLatestResult", Namespace = "http://schemas.datacontract.org/2004/07/DSARestService.ClientModels")]
    public class IsLatestResult
    {
        [DataMember]
        public bool IsLatest { get; set; }

        [DataMember]
        public string LatestVersion { get; set; }
    }
}
