// Stand-in for CoreWCF.Configuration.IServiceBuilder (README, "Stand-ins"; CoreWCF is not served).
using CoreWCF.Channels;

namespace CoreWCF.Configuration
{
    /// <summary>
    /// Declares the services a host offers and their endpoints.
    /// </summary>
    public interface IServiceBuilder
    {
        /// <summary>
        /// Offers the service <typeparamref name="TService"/>.
        /// </summary>
        IServiceBuilder AddService<TService>() where TService : class;

        /// <summary>
        /// Offers the contract <typeparamref name="TContract"/> of the service at
        /// <paramref name="address"/>, relative to the host's base address for the binding.
        /// </summary>
        IServiceBuilder AddServiceEndpoint<TService, TContract>(Binding binding, string address) where TService : class;
    }
}
