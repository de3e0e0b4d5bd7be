using System.Runtime.Serialization;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// The system inventory: a tree whose top-level nodes are the report's categories (Computer,
    /// OperatingSystem, Processor, Storage…) and whose lower nodes are devices and their
    /// properties.
    /// </summary>
    [DataContract]
    public class SystemInventory
    {
        [DataMember]
        public SystemInventoryNode RootNode { get; set; }
    }
}
