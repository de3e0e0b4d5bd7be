// Stand-in (README, "Stand-ins"; CoreWCF is not served): Kestrel's named-pipe transport off
// Windows, where Kestrel's own throws PlatformNotSupportedException. UseNetNamedPipe registers it.
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Channels;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Server.Kestrel.Transport.Sockets;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace CoreWCF.Channels
{
    /// <summary>
    /// Binds a named pipe (<see cref="NamedPipeEndPoint"/>) as the Unix domain socket named from
    /// the pipe's name in the run folder, through Kestrel's socket transport, open to all users.
    /// </summary>
    internal sealed class NamedPipeSocketTransportFactory : IConnectionListenerFactory, IConnectionListenerFactorySelector
    {
        private readonly SocketTransportFactory _sockets;

        public NamedPipeSocketTransportFactory(IOptions<SocketTransportOptions> options, ILoggerFactory loggerFactory)
        {
            _sockets = new SocketTransportFactory(options, loggerFactory);
        }

        public bool CanBind(EndPoint endpoint)
        {
            return endpoint is NamedPipeEndPoint;
        }

        public async ValueTask<IConnectionListener> BindAsync(EndPoint endpoint, CancellationToken cancellationToken = default)
        {
            string path = NamedPipeTransport.SocketPath(((NamedPipeEndPoint)endpoint).PipeName);
            // A socket file that a host left when it ended.
            File.Delete(path);
            IConnectionListener listener = await _sockets.BindAsync(new UnixDomainSocketEndPoint(path), cancellationToken);
            NamedPipeTransport.OpenToAllUsers(path);
            return listener;
        }
    }
}
