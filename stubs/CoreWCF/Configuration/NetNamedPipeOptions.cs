// Stand-in for CoreWCF.Configuration.NetNamedPipeOptions and UseNetNamedPipe (README,
// "Stand-ins"; CoreWCF is not served).
using CoreWCF.Channels;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace CoreWCF.Configuration
{
    /// <summary>
    /// The base addresses (net.pipe://localhost/…) a host's named-pipe endpoints are under.
    /// </summary>
    public class NetNamedPipeOptions
    {
        internal List<Uri> BaseAddresses { get; } = new List<Uri>();

        /// <summary>
        /// Listens under <paramref name="uri"/>.
        /// </summary>
        public void Listen(Uri uri)
        {
            BaseAddresses.Add(uri);
        }
    }

    /// <summary>
    /// Named-pipe endpoints for a web host.
    /// </summary>
    public static class NetNamedPipeWebHostBuilderExtensions
    {
        /// <summary>
        /// Gives the host the base addresses <paramref name="configureOptions"/> sets; off Windows,
        /// also the named-pipe transport that works here, for Kestrel's named pipes and the
        /// endpoints' (<see cref="NamedPipeSocketTransportFactory"/>).
        /// </summary>
        public static IWebHostBuilder UseNetNamedPipe(this IWebHostBuilder webHostBuilder, Action<NetNamedPipeOptions> configureOptions)
        {
            var options = new NetNamedPipeOptions();
            configureOptions(options);
            return webHostBuilder.ConfigureServices(services =>
            {
                services.AddSingleton(options);
                if (!OperatingSystem.IsWindows())
                {
                    services.AddSingleton<IConnectionListenerFactory, NamedPipeSocketTransportFactory>();
                }
            });
        }
    }
}
