using System.Runtime.Serialization;

namespace Intel.DSA.CommonCore.WcfModels
{
    /// <summary>
    /// What the service helper needs to install a downloaded update: the file, the size and hash
    /// it must have, and the installer's options.
    /// </summary>
    [DataContract]
    public class InstallDetail
    {
        /// <summary>
        /// The file's name in the downloads directory.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// The size in bytes the file must have.
        /// </summary>
        [DataMember]
        public long FileSize { get; set; }

        /// <summary>
        /// The hash the file must have.
        /// </summary>
        [DataMember]
        public string FileHash { get; set; }

        /// <summary>
        /// Where the file was downloaded from.
        /// </summary>
        [DataMember]
        public string FileUrl { get; set; }

        /// <summary>
        /// The arguments passed to the installer.
        /// </summary>
        [DataMember]
        public string InstallOptions { get; set; }

        /// <summary>
        /// True when the integration bridge asked for the install.
        /// </summary>
        [DataMember]
        public bool FromIntegrationBridge { get; set; }

        /// <summary>
        /// The device's first hardware id, which picks the inf among several in a package.
        /// </summary>
        [DataMember]
        public string FirstHardwareId { get; set; }
    }
}
