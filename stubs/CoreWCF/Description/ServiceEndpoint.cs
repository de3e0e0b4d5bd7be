// Stand-in for CoreWCF.Description.ServiceEndpoint (README, "Stand-ins"; CoreWCF is not served).
using CoreWCF.Channels;

namespace CoreWCF.Description
{
    /// <summary>
    /// An endpoint of a service: the contract it answers, at which address, over which binding.
    /// </summary>
    public class ServiceEndpoint
    {
        public ServiceEndpoint(Type serviceType, Type contractType, Binding binding, Uri address)
        {
            ServiceType = serviceType;
            ContractType = contractType;
            Binding = binding;
            Address = address;
        }

        /// <summary>
        /// The class that implements the contract.
        /// </summary>
        public Type ServiceType { get; }

        /// <summary>
        /// The service contract (an interface marked [ServiceContract]).
        /// </summary>
        public Type ContractType { get; }

        public Binding Binding { get; }

        /// <summary>
        /// The full address: the base address the host listens on, then the endpoint's own.
        /// </summary>
        public Uri Address { get; }
    }
}
