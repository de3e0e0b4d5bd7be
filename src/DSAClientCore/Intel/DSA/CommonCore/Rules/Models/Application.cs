using System.Runtime.Serialization;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// An installed program that a package matched, as reported to telemetry.
    /// </summary>
    [DataContract]
    public class Application
    {
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The program's installer GUID; <see cref="System.Guid.Empty"/> when unknown.
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// The install date as the system reports it; null when unknown.
        /// </summary>
        [DataMember]
        public string InstallDate { get; set; }

        /// <summary>
        /// The installed version.
        /// </summary>
        [DataMember]
        public string Version { get; set; }
    }
}
