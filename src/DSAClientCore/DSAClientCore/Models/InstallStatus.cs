using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// The progress of one update's install, as the install flow keeps it.
    /// </summary>
    public class InstallStatus
    {
        /// <summary>
        /// Gets or sets the update id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the state of the install.
        /// </summary>
        public InstallationStatus Status { get; set; }
    }
}
