using System.Runtime.Serialization;

namespace DSAUpdateCommunicationService
{
    /// <summary>
    /// The outcome of a self-update, as the update service answers it.
    /// </summary>
    [DataContract]
    public enum SelfUpdateResult
    {
        [EnumMember]
        Success = 0,

        [EnumMember]
        NoUpdateNeeded = 1,

        [EnumMember]
        FailedToGetServerVersion = 2,

        [EnumMember]
        FailedToDownloadFile = 3,

        [EnumMember]
        FailedToStartInstaller = 4,

        [EnumMember]
        WrongInstallerVersion = 5,

        [EnumMember]
        WcfFailure = 6,

        /// <summary>
        /// The installer was started but the service was still running after the installer's
        /// time; the service was started again.
        /// </summary>
        [EnumMember]
        FailedProcessTookTooLong = 7
    }
}
