namespace Intel.DSA.CommonCore.Models {
    /// <summary>
    /// The Notification object returned by Notification.xml
    /// </summary>
    public class Notification {
        #region Constructor

        /// <summary>
        /// The constructor does nothing.
        /// </summary>
        public Notification() {
        }
        #endregion
    }
}
