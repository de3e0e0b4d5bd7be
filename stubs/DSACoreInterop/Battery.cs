// Stand-in for DSACoreInterop.Battery (README, "Stand-ins"): reads the machine description's
// "Battery" section.
namespace DSACoreInterop
{
    /// <summary>
    /// The system battery query.
    /// </summary>
    public class Battery
    {
        /// <summary>
        /// Returns whether the machine has a battery; a machine without a "Battery" section has
        /// none.
        /// </summary>
        public bool DoesSystemHaveBattery()
        {
            var section = Machine.Section("Battery");
            return section != null && section.Value.GetProperty("Present").GetBoolean();
        }
    }
}
