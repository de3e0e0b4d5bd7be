// Stand-in (README, "Stand-ins"; CoreWCF is not served): an operation of a service contract as
// WCF describes and serializes it.
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace CoreWCF.Dispatcher
{
    /// <summary>
    /// An [OperationContract] method and its messages, as WCF makes them: the action
    /// "namespace/contract/operation" (the operation of a Task-returning "XAsync" is "X"), the
    /// request body an element named after the operation, holding one element per parameter by
    /// its name, the reply body "operationResponse", holding "operationResult"; all in the
    /// contract's namespace (http://tempuri.org/ unless it names one), the values written by the
    /// DataContractSerializer.
    /// </summary>
    internal sealed class ServiceOperation
    {
        private const string DefaultNamespace = "http://tempuri.org/";

        private readonly MethodInfo _method;
        private readonly string _name;
        private readonly string _namespace;
        private readonly Type _resultType;

        public ServiceOperation(Type contract, ServiceContractAttribute contractAttribute, MethodInfo method, OperationContractAttribute operationAttribute)
        {
            _method = method;
            bool isTask = typeof(Task).IsAssignableFrom(method.ReturnType);
            _name = operationAttribute.Name
                ?? (isTask && method.Name.EndsWith("Async", StringComparison.Ordinal) ? method.Name[..^"Async".Length] : method.Name);
            _namespace = contractAttribute.Namespace ?? DefaultNamespace;
            _resultType = !isTask ? method.ReturnType
                : method.ReturnType.IsGenericType ? method.ReturnType.GetGenericArguments()[0] : typeof(void);
            Action = operationAttribute.Action ?? $"{_namespace.TrimEnd('/')}/{contractAttribute.Name ?? contract.Name}/{_name}";
            ReplyAction = operationAttribute.ReplyAction ?? Action + "Response";
        }

        /// <summary>
        /// The action of the operation's requests.
        /// </summary>
        public string Action { get; }

        /// <summary>
        /// The action of its replies.
        /// </summary>
        public string ReplyAction { get; }

        /// <summary>
        /// Calls the operation on <paramref name="service"/> with the parameters of
        /// <paramref name="request"/> (a parameter the request leaves out is its type's default),
        /// and waits for it when it returns a task.
        /// </summary>
        /// <returns>The operation's result (null when it has none).</returns>
        public async Task<object> InvokeAsync(object service, Message request)
        {
            ParameterInfo[] parameters = _method.GetParameters();
            object[] arguments = parameters.Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            if (!request.IsEmpty)
            {
                using XmlDictionaryReader reader = request.GetReaderAtBodyContents();
                bool hasParameters = !reader.IsEmptyElement;
                reader.ReadStartElement(_name, _namespace);
                for (int i = 0; hasParameters && i < parameters.Length; i++)
                {
                    if (reader.IsStartElement(parameters[i].Name, _namespace))
                    {
                        arguments[i] = new DataContractSerializer(parameters[i].ParameterType, parameters[i].Name, _namespace).ReadObject(reader, true);
                    }
                }
            }
            object result = _method.Invoke(service, arguments);
            if (result is Task task)
            {
                await task;
                result = _resultType == typeof(void) ? null : task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task);
            }
            return result;
        }

        /// <summary>
        /// The reply body that carries <paramref name="result"/>.
        /// </summary>
        public BodyWriter CreateReplyBody(object result)
        {
            return new ReplyBodyWriter(this, result);
        }

        private sealed class ReplyBodyWriter : BodyWriter
        {
            private readonly ServiceOperation _operation;
            private readonly object _result;

            public ReplyBodyWriter(ServiceOperation operation, object result) : base(true)
            {
                _operation = operation;
                _result = result;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(_operation._name + "Response", _operation._namespace);
                if (_operation._resultType != typeof(void))
                {
                    new DataContractSerializer(_operation._resultType, _operation._name + "Result", _operation._namespace).WriteObject(writer, _result);
                }
                writer.WriteEndElement();
            }
        }
    }
}
