// Stand-in for CoreWCF.Configuration.ServiceModelServiceCollectionExtensions (README,
// "Stand-ins"; CoreWCF is not served).
using Microsoft.Extensions.DependencyInjection;

namespace CoreWCF.Configuration
{
    /// <summary>
    /// The host's services that WCF endpoints need.
    /// </summary>
    public static class ServiceModelServiceCollectionExtensions
    {
        /// <summary>
        /// Adds the service builder that <see cref="ServiceModelApplicationBuilderExtensions.UseServiceModel"/>
        /// configures.
        /// </summary>
        public static IServiceCollection AddServiceModelServices(this IServiceCollection services)
        {
            services.AddSingleton<ServiceBuilder>();
            return services;
        }
    }
}
