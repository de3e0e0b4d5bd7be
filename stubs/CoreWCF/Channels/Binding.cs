// Stand-in for CoreWCF.Channels.Binding (README, "Stand-ins"; CoreWCF is not served).
namespace CoreWCF.Channels
{
    /// <summary>
    /// How an endpoint's messages travel.
    /// </summary>
    public abstract class Binding
    {
    }
}
