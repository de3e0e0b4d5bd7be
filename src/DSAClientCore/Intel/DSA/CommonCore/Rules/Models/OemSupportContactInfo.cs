namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// Where the maker of a computer that is not an Intel system offers support and software.
    /// </summary>
    public class OemSupportContactInfo
    {
        /// <summary>
        /// The maker's name.
        /// </summary>
        public string Name { get; set; }

        public Uri SupportUri { get; set; }

        public Uri SoftwareUri { get; set; }
    }
}
