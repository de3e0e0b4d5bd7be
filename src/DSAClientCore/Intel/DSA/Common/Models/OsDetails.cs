using System.Runtime.Serialization;

namespace Intel.DSA.Common.Models
{
    /// <summary>
    /// An operating system as the configuration data knows it. Package components and files name
    /// the systems they apply to by <see cref="DsaId"/>.
    /// </summary>
    [DataContract]
    public class OsDetails
    {
        /// <summary>
        /// The id the configuration data gives this operating system.
        /// </summary>
        [DataMember]
        public string DsaId { get; set; }

        /// <summary>
        /// The operating system's name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The Windows version, major and minor ("10.0"), a computer with this system reports.
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// The first Windows build of this system; systems that share a version (Windows 10 and
        /// 11 both report "10.0") differ in it.
        /// </summary>
        [DataMember]
        public uint MinimumBuild { get; set; }

        /// <summary>
        /// Whether this is the 64-bit edition.
        /// </summary>
        [DataMember]
        public bool Is64Bit { get; set; }

        /// <summary>
        /// Whether this is a server system.
        /// </summary>
        [DataMember]
        public bool IsServer { get; set; }
    }
}
