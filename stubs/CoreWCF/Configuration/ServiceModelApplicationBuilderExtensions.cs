// Stand-in for CoreWCF.Configuration.ServiceModelApplicationBuilderExtensions (README,
// "Stand-ins"; CoreWCF is not served).
using System.ServiceModel.Channels;
using CoreWCF.Description;
using CoreWCF.Dispatcher;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace CoreWCF.Configuration
{
    /// <summary>
    /// WCF services in a web application.
    /// </summary>
    public static class ServiceModelApplicationBuilderExtensions
    {
        /// <summary>
        /// Runs <paramref name="configureServices"/> on the host's service builder, then has the
        /// host's server listen on the named pipe of each endpoint it declared, where each
        /// connection's requests go to the endpoint's service.
        /// </summary>
        /// <exception cref="InvalidOperationException">AddServiceModelServices was not called.</exception>
        public static IApplicationBuilder UseServiceModel(this IApplicationBuilder app, Action<IServiceBuilder> configureServices)
        {
            var builder = app.ApplicationServices.GetRequiredService<ServiceBuilder>();
            configureServices(builder);
            KestrelServerOptions server = app.ApplicationServices.GetRequiredService<IOptions<KestrelServerOptions>>().Value;
            foreach (ServiceEndpoint endpoint in builder.Endpoints)
            {
                var dispatcher = new EndpointDispatcher(endpoint, app.ApplicationServices);
                server.ListenNamedPipe(NamedPipeTransport.PipeName(endpoint.Address), listen => listen.Run(dispatcher.HandleConnectionAsync));
            }
            return app;
        }
    }
}
