namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// The current time.
    /// </summary>
    public interface ITime
    {
        DateTime UtcNow { get; }
    }
}
