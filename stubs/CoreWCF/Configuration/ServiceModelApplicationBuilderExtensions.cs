// Stand-in for CoreWCF.Configuration.ServiceModelApplicationBuilderExtensions (README,
// "Stand-ins"; CoreWCF is not served).
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace CoreWCF.Configuration
{
    /// <summary>
    /// WCF services in a web application.
    /// </summary>
    public static class ServiceModelApplicationBuilderExtensions
    {
        /// <summary>
        /// Runs <paramref name="configureServices"/> on the host's service builder, which records
        /// the services and endpoints it declares.
        /// </summary>
        /// <exception cref="InvalidOperationException">AddServiceModelServices was not called.</exception>
        public static IApplicationBuilder UseServiceModel(this IApplicationBuilder app, Action<IServiceBuilder> configureServices)
        {
            configureServices(app.ApplicationServices.GetRequiredService<ServiceBuilder>());
            return app;
        }
    }
}
