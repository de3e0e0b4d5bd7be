// Stand-in (README, "Stand-ins"; CoreWCF is not served): what CoreWCF's dispatcher does for an
// endpoint of the host: each request to an operation of the contract, its answer or fault back.
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using CoreWCF.Description;
using Microsoft.AspNetCore.Connections;
using Microsoft.Extensions.DependencyInjection;

namespace CoreWCF.Dispatcher
{
    /// <summary>
    /// Answers the requests that come over an endpoint's pipe: each goes, by its action, to the
    /// contract's operation ([OperationContract], synchronous or Task-returning) on a new
    /// instance of the service, and the result or the service's exception (as a fault) goes back.
    /// </summary>
    internal sealed class EndpointDispatcher
    {
        /// <summary>
        /// The action of a fault, SOAP 1.2 with WS-Addressing 1.0.
        /// </summary>
        private const string FaultAction = "http://www.w3.org/2005/08/addressing/soap/fault";

        /// <summary>
        /// The namespace of WCF's dispatcher faults.
        /// </summary>
        private const string DispatcherNamespace = "http://schemas.microsoft.com/net/2005/12/windowscommunicationfoundation/dispatcher";

        private readonly ServiceEndpoint _endpoint;
        private readonly IServiceProvider _services;
        private readonly Dictionary<string, ServiceOperation> _operations = new Dictionary<string, ServiceOperation>();

        public EndpointDispatcher(ServiceEndpoint endpoint, IServiceProvider services)
        {
            _endpoint = endpoint;
            _services = services;
            foreach (Type contract in endpoint.ContractType.GetInterfaces().Prepend(endpoint.ContractType))
            {
                ServiceContractAttribute contractAttribute = contract.GetCustomAttribute<ServiceContractAttribute>();
                if (contractAttribute == null)
                {
                    continue;
                }
                foreach (MethodInfo method in contract.GetMethods())
                {
                    OperationContractAttribute operationAttribute = method.GetCustomAttribute<OperationContractAttribute>();
                    if (operationAttribute != null)
                    {
                        var operation = new ServiceOperation(contract, contractAttribute, method, operationAttribute);
                        _operations[operation.Action] = operation;
                    }
                }
            }
        }

        /// <summary>
        /// Answers the requests of one connection, one after another, until the client closes it.
        /// </summary>
        public async Task HandleConnectionAsync(ConnectionContext connection)
        {
            Stream input = connection.Transport.Input.AsStream();
            Stream output = connection.Transport.Output.AsStream();
            Message request;
            while ((request = await NamedPipeTransport.ReadMessageAsync(input, connection.ConnectionClosed)) != null)
            {
                using (request)
                {
                    Message reply = await DispatchAsync(request);
                    await NamedPipeTransport.WriteMessageAsync(output, reply, connection.ConnectionClosed);
                }
            }
        }

        /// <summary>
        /// The reply to <paramref name="request"/>: the operation's result, or a fault. The
        /// service's exception gives the fault of an internal error, without its details, as WCF's
        /// default is.
        /// </summary>
        private async Task<Message> DispatchAsync(Message request)
        {
            if (!_operations.TryGetValue(request.Headers.Action ?? string.Empty, out ServiceOperation operation))
            {
                return CreateFault(request, "Sender", "ActionNotSupported",
                    $"The endpoint {_endpoint.Address} has no operation for the action '{request.Headers.Action}'.");
            }
            try
            {
                object service = ActivatorUtilities.GetServiceOrCreateInstance(_services, _endpoint.ServiceType);
                Message reply = Message.CreateMessage(request.Version, operation.ReplyAction,
                    operation.CreateReplyBody(await operation.InvokeAsync(service, request)));
                reply.Headers.RelatesTo = request.Headers.MessageId;
                // The result is serialized here, so that a failure to is a fault too.
                return reply.CreateBufferedCopy(int.MaxValue).CreateMessage();
            }
            catch (Exception)
            {
                return CreateFault(request, "Receiver", "InternalServiceFault", $"The service failed to process the request to {_endpoint.Address}.");
            }
        }

        /// <summary>
        /// The fault that answers <paramref name="request"/>: SOAP's <paramref name="code"/>
        /// ("Sender" or "Receiver") with WCF's <paramref name="subCode"/>.
        /// </summary>
        private static Message CreateFault(Message request, string code, string subCode, string reason)
        {
            Message reply = Message.CreateMessage(request.Version, new FaultCode(code, new FaultCode(subCode, DispatcherNamespace)), reason, FaultAction);
            reply.Headers.RelatesTo = request.Headers.MessageId;
            return reply;
        }
    }
}
