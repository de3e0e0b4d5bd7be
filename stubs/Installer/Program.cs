// Stand-in for the product's installer (README, "Trying a self-update"): run by the update service
// as `-install -q -norestart <telemetry arguments>`, it installs nothing; it records its arguments
// in the run folder (Installer.log, one line a run) and starts DSAService again through the
// ServiceController stand-in, as the real installer leaves the service running.
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.ServiceProcess;
using WindowsStandIn;

namespace Installer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The downloaded file has no folder of its own: the stand-in comes from inside it.
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                Stream carried = typeof(Program).Assembly.GetManifestResourceStream(name.Name + ".dll");
                return carried == null ? null : context.LoadFromStream(carried);
            };
            Install(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Install(string[] args)
        {
            File.AppendAllText(RunFolder.PathOf("Installer.log"), $"{DateTime.Now:O} {string.Join(" ", args)}{Environment.NewLine}");
            using (var service = new ServiceController("DSAService"))
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
            }
        }
    }
}
