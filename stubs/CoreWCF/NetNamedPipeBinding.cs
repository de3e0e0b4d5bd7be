// Stand-in for CoreWCF.NetNamedPipeBinding (README, "Stand-ins"; CoreWCF is not served).
using CoreWCF.Channels;

namespace CoreWCF
{
    /// <summary>
    /// Messages travel over a named pipe of this machine (net.pipe://localhost/…).
    /// </summary>
    public class NetNamedPipeBinding : Binding
    {
    }
}
