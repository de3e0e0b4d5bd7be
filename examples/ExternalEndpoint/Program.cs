using System.ServiceModel;
using System.Text.Json;
using DSAExternalServiceProxy;

namespace ExternalEndpoint
{
    /// <summary>
    /// Calls the service's "external" endpoint (net.pipe://localhost/dsa/external) and prints its
    /// answer as JSON:
    /// <c>detect [language country]</c>, <c>download id…</c> (then the downloads' progress),
    /// <c>downloadprogress</c>, <c>install id…</c> (then the installs' progress),
    /// <c>installprogress</c>, <c>islatest</c>.
    /// </summary>
    public static class Program
    {
        private const string Address = "net.pipe://localhost/dsa/external";

        /// <summary>
        /// The endpoint ignores the session id.
        /// </summary>
        private const ulong SessionId = 0;

        public static int Main(string[] args)
        {
            var factory = new ChannelFactory<IExternal>(new NetNamedPipeBinding(), new EndpointAddress(Address));
            IExternal external = factory.CreateChannel();
            object answer;
            try
            {
                answer = Call(external, args);
            }
            catch (FaultException fault)
            {
                Console.Error.WriteLine($"The service answered with a fault: {fault.Message}");
                return 1;
            }
            if (answer == null)
            {
                Console.Error.WriteLine("ExternalEndpoint detect [language country] | download id... | downloadprogress | install id... | installprogress | islatest");
                return 2;
            }
            Console.WriteLine(JsonSerializer.Serialize(answer, answer.GetType(), new JsonSerializerOptions { WriteIndented = true }));
            factory.Close();
            return 0;
        }

        /// <summary>
        /// The endpoint's answer to the command <paramref name="args"/> names, or null for no
        /// command.
        /// </summary>
        private static object Call(IExternal external, string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case "detect":
                    return external.GetProductsAndDownloads(args.ElementAtOrDefault(1) ?? "en", args.ElementAtOrDefault(2) ?? "us");
                case "download":
                    external.StartDownload(SessionId, Ids(args));
                    return external.DownloadProgress(SessionId);
                case "downloadprogress":
                    return external.DownloadProgress(SessionId);
                case "install":
                    external.StartInstall(SessionId, Ids(args));
                    return external.InstallProgress(SessionId);
                case "installprogress":
                    return external.InstallProgress(SessionId);
                case "islatest":
                    return external.IsLatest();
                default:
                    return null;
            }
        }

        private static uint[] Ids(string[] args)
        {
            return args.Skip(1).Select(uint.Parse).ToArray();
        }
    }
}
