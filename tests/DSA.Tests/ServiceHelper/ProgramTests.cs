using CoreWCF.Configuration;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using SydeNexCommunicationServiceProxy;
using Xunit;

namespace DSA.Tests.ServiceHelper
{
    /// <summary>
    /// DSAServiceHelper's Main, as the service starts it with a command: the tray's commands go
    /// to the tray's endpoint (net.pipe://localhost/sydenex/tray, hosted here by a tray of the
    /// test's own, in the pipes folder beside the test's registry file), and a command it can't do
    /// exits with -1, which the service reads as a failure.
    /// </summary>
    [Collection("Registry")]
    public class ProgramTests : IDisposable
    {
        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();

        public void Dispose()
        {
            _dsaDirectory.Dispose();
        }

        [Fact]
        public async Task MainRelaysTheTraysCommandsAndFailsWhatItCannotDo()
        {
            Assert.Equal(-1, DSAServiceHelper.Program.Main(new[] { "reboot" }));
            Assert.Equal(-1, DSAServiceHelper.Program.Main(new[] { "install", "graphics" }));
            Assert.Equal(-1, DSAServiceHelper.Program.Main(new[] { "updatetraylanguage" }));

            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseNetNamedPipe(options => options.Listen(new Uri("net.pipe://localhost/sydenex")));
            builder.Services.AddServiceModelServices();
            WebApplication host = builder.Build();
            host.UseServiceModel(services =>
            {
                services.AddService<Tray>();
                services.AddServiceEndpoint<Tray, ITray>(new CoreWCF.NetNamedPipeBinding(), "/tray");
            });
            host.Start();
            try
            {
                Assert.Equal(7, DSAServiceHelper.Program.Main(new[] { "updatetraylanguage" }));
                Assert.Equal(0, DSAServiceHelper.Program.Main(new[] { "stoptray" }));
                Assert.True(Tray.Stopped);
            }
            finally
            {
                await host.StopAsync();
                await host.DisposeAsync();
            }
        }

        /// <summary>
        /// A tray whose language is the user language 7, and which notes that it was stopped.
        /// </summary>
        private class Tray : ITray
        {
            public static bool Stopped { get; private set; }

            public void Stop() => Stopped = true;

            public Task StopAsync() => Task.Run(Stop);

            public void OpenFolderDialog()
            {
            }

            public Task OpenFolderDialogAsync() => Task.CompletedTask;

            public int UpdateLanguage() => 7;

            public Task<int> UpdateLanguageAsync() => Task.FromResult(UpdateLanguage());

            public void RestartLogging()
            {
            }

            public Task RestartLoggingAsync() => Task.CompletedTask;
        }
    }
}
