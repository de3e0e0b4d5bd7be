// Stand-in (README, "Stand-ins"; System.ServiceModel.NetNamedPipe is not served): the channel
// factory of NetNamedPipeBinding.
namespace System.ServiceModel.Channels
{
    /// <summary>
    /// Makes the request channels to named-pipe addresses.
    /// </summary>
    internal class NamedPipeChannelFactory : ChannelFactoryBase<IRequestChannel>
    {
        public NamedPipeChannelFactory(IDefaultCommunicationTimeouts timeouts) : base(timeouts)
        {
        }

        protected override IRequestChannel OnCreateChannel(EndpointAddress address, Uri via)
        {
            return new NamedPipeRequestChannel(this, address, via);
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
