/*
 * Drives one Session through a fixed sequence: three availability queries whose results are only
 * printed, then a download of the package followed by its install. The same result variable
 * carries each call's Result into the next step. Each poll loop runs only while the last call
 * returned Success and the task is not yet complete.
 */
using DSABridge.Managed;
using DSABridge.Managed.Models;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Enums;

namespace BridgeExample
{
    /// <summary>
    /// Asks the running service, through a bridge session, whether the update package (or group)
    /// given as the first argument is available, and whether a graphics driver update and an
    /// IGCC update are; then downloads the package and installs it, checking each second how
    /// far they are.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // args[0] must be present and fit a uint: with no argument this throws
            // IndexOutOfRangeException, and text such as "-1" or "abc" throws from uint.Parse
            // before any session is made.
            uint packageId = uint.Parse(args[0]);
            var session = new Session();

            var result = session.IsUpdateAvailable(packageId, out bool available, out AvailableUpdate update, LanguageSetting.SystemDefault);
            Console.WriteLine($"IsUpdateAvailable({packageId}): {result}, {available}, {Describe(update)}");

            var graphicsUpdates = new List<AvailableUpdate>();
            result = session.IsGraphicsDriverUpdateAvailable(out available, graphicsUpdates, LanguageSetting.SystemDefault);
            Console.WriteLine($"IsGraphicsDriverUpdateAvailable: {result}, {available}, {string.Join("; ", graphicsUpdates.Select(Describe))}");

            result = session.IsIgccUpdateAvailable(out available, out update, LanguageSetting.SystemDefault);
            Console.WriteLine($"IsIgccUpdateAvailable: {result}, {available}, {Describe(update)}");

            result = session.StartDownloadingUpdate(packageId);
            Console.WriteLine($"StartDownloadingUpdate({packageId}): {result}");
            bool complete = false;
            // Skipped entirely when the start call did not return Success; otherwise the first
            // progress check comes one second after the start.
            while (result == Result.Success && !complete)
            {
                Thread.Sleep(1000);
                result = session.CheckDownloadProgress(packageId, out complete, out uint percentComplete);
                Console.WriteLine($"CheckDownloadProgress({packageId}): {result}, {percentComplete}%");
            }

            result = session.StartInstallingUpdate(packageId);
            Console.WriteLine($"StartInstallingUpdate({packageId}): {result}");
            // Reset because the download loop exits with complete set to true, which would
            // otherwise skip the install polling.
            complete = false;
            while (result == Result.Success && !complete)
            {
                Thread.Sleep(1000);
                result = session.CheckInstallProgress(packageId, out complete);
                Console.WriteLine($"CheckInstallProgress({packageId}): {result}, complete: {complete}");
            }
        }

        private static string Describe(AvailableUpdate update)
        {
            return update == null ? "no update" : $"{update.Id} {update.Name} {update.Version} ({update.ReleaseDate})";
        }
    }
}
