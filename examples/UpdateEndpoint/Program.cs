using System.ServiceModel;
using DSAUpdateCommunicationServiceProxy;
using Intel.DSA.CommonCore.Helpers;

namespace UpdateEndpoint
{
    /// <summary>
    /// Asks the update service, at its endpoint (Common.UPDATE_SERVICE_ENDPOINT), to restart its
    /// logging, which reopens UpdateService.log.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var factory = new ChannelFactory<IUpdate>(new NetNamedPipeBinding(), new EndpointAddress(Common.UPDATE_SERVICE_ENDPOINT));
            factory.CreateChannel().RestartLogging();
            factory.Close();
            Console.WriteLine("The update service restarted its logging.");
        }
    }
}
