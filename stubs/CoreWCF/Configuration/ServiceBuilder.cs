// Stand-in (README, "Stand-ins"; CoreWCF is not served): the record of the services and endpoints a
// host declares, which UseServiceModel hosts.
using CoreWCF.Channels;
using CoreWCF.Description;

namespace CoreWCF.Configuration
{
    /// <summary>
    /// The services and endpoints declared through <see cref="IServiceBuilder"/>.
    /// </summary>
    public class ServiceBuilder : IServiceBuilder
    {
        private readonly IEnumerable<NetNamedPipeOptions> _pipeOptions;

        public ServiceBuilder(IEnumerable<NetNamedPipeOptions> pipeOptions)
        {
            _pipeOptions = pipeOptions;
        }

        /// <summary>
        /// The services offered.
        /// </summary>
        public List<Type> Services { get; } = new List<Type>();

        /// <summary>
        /// The endpoints offered, at their full addresses.
        /// </summary>
        public List<ServiceEndpoint> Endpoints { get; } = new List<ServiceEndpoint>();

        /// <inheritdoc />
        public IServiceBuilder AddService<TService>() where TService : class
        {
            Services.Add(typeof(TService));
            return this;
        }

        /// <inheritdoc />
        /// <exception cref="InvalidOperationException">The service was not added, or the host
        /// listens on no base address for the binding.</exception>
        public IServiceBuilder AddServiceEndpoint<TService, TContract>(Binding binding, string address) where TService : class
        {
            if (!Services.Contains(typeof(TService)))
            {
                throw new InvalidOperationException($"Service {typeof(TService)} was not added before its endpoint.");
            }
            if (binding is not NetNamedPipeBinding)
            {
                throw new InvalidOperationException($"No base address for {binding.GetType().Name}.");
            }
            Uri baseAddress = _pipeOptions.SelectMany(o => o.BaseAddresses).FirstOrDefault()
                ?? throw new InvalidOperationException("The host listens on no net.pipe base address (UseNetNamedPipe).");
            var fullAddress = new Uri(baseAddress.AbsoluteUri.TrimEnd('/') + "/" + address.TrimStart('/'));
            Endpoints.Add(new ServiceEndpoint(typeof(TService), typeof(TContract), binding, fullAddress));
            return this;
        }
    }
}
