// Stand-in for System.ServiceModel.NetNamedPipeBinding (README, "Stand-ins"; the package
// System.ServiceModel.NetNamedPipe is not served): a binding whose channels reach a host of this
// machine over its named pipe (stubs/CoreWCF), the messages in WCF's binary encoding.
using System.ServiceModel.Channels;

namespace System.ServiceModel
{
    /// <summary>
    /// Messages travel over a named pipe of this machine (net.pipe://localhost/…): off Windows a
    /// Unix domain socket in the run folder, named from the pipe's address.
    /// </summary>
    public class NetNamedPipeBinding : Binding
    {
        public NetNamedPipeBinding()
        {
        }

        /// <inheritdoc />
        public override string Scheme => NamedPipeTransport.Scheme;

        /// <inheritdoc />
        public override BindingElementCollection CreateBindingElements()
        {
            return new BindingElementCollection
            {
                new BinaryMessageEncodingBindingElement(),
                new NamedPipeTransportBindingElement(),
            };
        }
    }
}
