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
    }
}
