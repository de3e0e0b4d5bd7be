using System.Diagnostics;
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.Flow;
using Intel.DSA.CommonCore.Enums;
using Xunit;

namespace DSA.Tests.Flow
{
    /// <summary>
    /// An install's outcome from its installer's exit code, as the install flow reads it: the
    /// helper starts the installer, so the service waits on a process it did not start
    /// (ProcessController) and gets the whole code Windows keeps, which libmachineos.so records
    /// here for a program it is preloaded into. The run folder is the test's own (beside its
    /// registry file).
    /// </summary>
    [Collection("Registry")]
    public class InstallFlowTests : IDisposable
    {
        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();

        public void Dispose()
        {
            _dsaDirectory.Dispose();
        }

        [Fact]
        public void InstallersExitCodeGivesTheOutcome()
        {
            Assert.Equal(InstallationStatus.Success, OutcomeOfInstallerExitingWith(0));
            Assert.Equal(InstallationStatus.AwaitingReboot, OutcomeOfInstallerExitingWith(3010));
            Assert.Equal(InstallationStatus.Failed, OutcomeOfInstallerExitingWith(1603));
        }

        /// <summary>
        /// Runs an installer that exits with the code after a moment, in a process of a process
        /// of the test's, and gives the outcome the install flow makes of what it reads.
        /// </summary>
        private static InstallationStatus OutcomeOfInstallerExitingWith(int exitCode)
        {
            var start = new ProcessStartInfo("/bin/sh") { RedirectStandardOutput = true };
            start.ArgumentList.Add("-c");
            start.ArgumentList.Add($"(sleep 1; exit {exitCode}) & echo $!");
            start.Environment["LD_PRELOAD"] = Path.Combine(AppContext.BaseDirectory, "libmachineos.so");
            int installerProcessId;
            using (var starter = Process.Start(start))
            {
                installerProcessId = int.Parse(starter.StandardOutput.ReadLine());
                starter.WaitForExit();
            }

            int readExitCode = ProcessController.GetInstance().WaitForProcessWithTimeout(installerProcessId, 1);
            return InstallFlowController.GetOutcome(readExitCode, false);
        }
    }
}
