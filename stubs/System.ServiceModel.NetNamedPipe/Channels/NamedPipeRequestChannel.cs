// Stand-in (README, "Stand-ins"; System.ServiceModel.NetNamedPipe is not served): the request
// channel of NetNamedPipeBinding.
namespace System.ServiceModel.Channels
{
    /// <summary>
    /// Sends each request over a connection of its own to the pipe of the channel's address and
    /// returns the host's reply.
    /// </summary>
    internal class NamedPipeRequestChannel : ChannelBase, IRequestChannel
    {
        public NamedPipeRequestChannel(ChannelManagerBase factory, EndpointAddress remoteAddress, Uri via) : base(factory)
        {
            RemoteAddress = remoteAddress;
            Via = via;
        }

        public EndpointAddress RemoteAddress { get; }

        public Uri Via { get; }

        public Message Request(Message message)
        {
            return Request(message, DefaultSendTimeout);
        }

        public Message Request(Message message, TimeSpan timeout)
        {
            return RequestAsync(message, timeout).GetAwaiter().GetResult();
        }

        public IAsyncResult BeginRequest(Message message, AsyncCallback callback, object state)
        {
            return BeginRequest(message, DefaultSendTimeout, callback, state);
        }

        public IAsyncResult BeginRequest(Message message, TimeSpan timeout, AsyncCallback callback, object state)
        {
            return RequestAsync(message, timeout).ToApm(callback, state);
        }

        public Message EndRequest(IAsyncResult result)
        {
            return ((Task<Message>)result).GetAwaiter().GetResult();
        }

        /// <exception cref="TimeoutException">No reply within <paramref name="timeout"/>.</exception>
        /// <exception cref="CommunicationException">The host closed the pipe without a reply.</exception>
        private async Task<Message> RequestAsync(Message message, TimeSpan timeout)
        {
            ThrowIfDisposedOrNotOpen();
            using var cancellation = new CancellationTokenSource(timeout);
            // Each request opens its own pipe and frames the message with only a 4-byte length,
            // where WCF's net.pipe transport reuses pooled connections and speaks the .NET Message
            // Framing protocol, preamble included.
            try
            {
                using Stream pipe = await NamedPipeTransport.ConnectAsync(Via, cancellation.Token).ConfigureAwait(false);
                await NamedPipeTransport.WriteMessageAsync(pipe, message, cancellation.Token).ConfigureAwait(false);
                return await NamedPipeTransport.ReadMessageAsync(pipe, cancellation.Token).ConfigureAwait(false)
                    ?? throw new CommunicationException($"{Via} closed the pipe without a reply.");
            }
            catch (OperationCanceledException e) when (cancellation.IsCancellationRequested)
            {
                throw new TimeoutException($"The request to {Via} had no reply within {timeout}.", e);
            }
        }

        protected override void OnAbort()
        {
        }

        protected override void OnClose(TimeSpan timeout)
        {
        }

        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Task.FromResult(true).ToApm(callback, state);
        }

        protected override void OnEndClose(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        protected override void OnOpen(TimeSpan timeout)
        {
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Task.FromResult(true).ToApm(callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }
    }
}
