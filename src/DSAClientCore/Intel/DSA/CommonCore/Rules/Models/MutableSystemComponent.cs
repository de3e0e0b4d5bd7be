using DSAClientCore.Models;

namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// A component shown with the scan results (the computer, an installed program, or a device
    /// as <see cref="MutableDeviceComponent"/>), while it is being built.
    /// </summary>
    public class MutableSystemComponent
    {
        /// <summary>
        /// The package that applies to the component; 0 when none does.
        /// </summary>
        public int UpdateId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Whether the package updates the component; NoUpdate when none applies.
        /// </summary>
        public UpdateStatus UpdateStatus { get; set; }

        public List<MutableComponentAttribute> Attributes { get; } = new List<MutableComponentAttribute>();
    }
}
