namespace Intel.DSA.CommonCore.Models {
    public class RegistryChange {
        #region Constructor

        /// <summary>
        /// The constructor does nothing.
        /// </summary>
        public RegistryChange() {
            // Default, no-op Constructor
        }
        #endregion
    }
}
