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
            uint[] ids = args.Skip(1).Select(uint.Parse).ToArray();
            object answer;
            switch (args.FirstOrDefault())
            {
                case "detect":
                    answer = external.GetProductsAndDownloads(args.ElementAtOrDefault(1) ?? "en", args.ElementAtOrDefault(2) ?? "us");
                    break;
                case "download":
                    external.StartDownload(SessionId, ids);
                    answer = external.DownloadProgress(SessionId);
                    break;
                case "downloadprogress":
                    answer = external.DownloadProgress(SessionId);
                    break;
                case "install":
                    external.StartInstall(SessionId, ids);
                    answer = external.InstallProgress(SessionId);
                    break;
                case "installprogress":
                    answer = external.InstallProgress(SessionId);
                    break;
                case "islatest":
                    answer = external.IsLatest();
                    break;
                default:
                    Console.Error.WriteLine("ExternalEndpoint detect [language country] | download id... | downloadprogress | install id... | installprogress | islatest");
                    return 2;
            }
            Console.WriteLine(JsonSerializer.Serialize(answer, answer.GetType(), new JsonSerializerOptions { WriteIndented = true }));
            factory.Close();
            return 0;
        }
    }
}
