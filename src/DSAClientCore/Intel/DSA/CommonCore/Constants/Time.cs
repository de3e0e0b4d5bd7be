using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Constants
{
    /// <summary>
    /// The system clock.
    /// </summary>
    public class Time : ITime
    {
        /// <inheritdoc />
        public DateTime UtcNow => DateTime.UtcNow;
    }
}
