// Stand-in for the named-pipe transport binding element of System.ServiceModel.NetNamedPipe
// (README, "Stand-ins"; the package is not served): it builds the request channels of
// NetNamedPipeBinding.
namespace System.ServiceModel.Channels
{
    /// <summary>
    /// The transport of <see cref="NetNamedPipeBinding"/>: request channels over a named pipe of
    /// this machine.
    /// </summary>
    internal class NamedPipeTransportBindingElement : TransportBindingElement
    {
        public NamedPipeTransportBindingElement()
        {
        }

        private NamedPipeTransportBindingElement(NamedPipeTransportBindingElement other) : base(other)
        {
        }

        public override string Scheme => NamedPipeTransport.Scheme;

        public override BindingElement Clone()
        {
            return new NamedPipeTransportBindingElement(this);
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IRequestChannel);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            if (!CanBuildChannelFactory<TChannel>(context))
            {
                throw new ArgumentException($"The named-pipe transport has no {typeof(TChannel).Name} channels.", nameof(TChannel));
            }
            return (IChannelFactory<TChannel>)(object)new NamedPipeChannelFactory(context.Binding);
        }
    }
}
