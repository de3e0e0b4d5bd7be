using System.Runtime.Serialization;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Rules.Models {
    /// <summary>
    /// One change a registry update makes: one line of its .drg file.
    /// </summary>
    [DataContract]
    public class RegistryChange {
        #region Constructor

        /// <summary>
        /// The constructor does nothing.
        /// </summary>
        public RegistryChange() {
            // Default, no-op Constructor
        }
        #endregion

        #region Properties

        [DataMember]
        public RegistryChangeAction Action { get; set; }

        [DataMember]
        public RegistryHive Hive { get; set; }

        /// <summary>
        /// The key's path under <see cref="Hive"/>.
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// The kind of the value that SetValue writes.
        /// </summary>
        [DataMember]
        public RegistryValueKind ValueKind { get; set; }

        /// <summary>
        /// The value's name, for SetValue and DeleteValue.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The data that SetValue writes: an int for DWord, a long for QWord.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
        #endregion
    }
}
