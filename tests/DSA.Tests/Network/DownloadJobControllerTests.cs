/*
 * Checks that the download job fetches a package from a loopback HTTP server and writes its exact
 * bytes into the downloads folder. The test writes the random package to a file so
 * SecurityController can hash it. It builds an UpdateDownload whose picked file points at the
 * address Serve returns, starts the job, and waits for DownloadStopped to report the final state.
 * Serve starts the shared HttpListener field and answers requests on a background task. Dispose
 * closes that listener before disposing the DSA directory.
 */
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Models;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Rules.Enums;
using Xunit;

namespace DSA.Tests.Network
{
    /// <summary>
    /// The download of an update's package, as the service's download job runs it for a user
    /// (DownloadJobController), from a server on this machine that the test runs, into the
    /// downloads folder of the test's own DSA directory.
    /// </summary>
    [Collection("Registry")]
    public class DownloadJobControllerTests : IDisposable
    {
        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();
        private readonly HttpListener _server = new HttpListener();
        /// <summary>
        /// 256 * 1024 = 262144 random bytes, so a truncated or altered download fails the
        /// byte-for-byte comparison at the end.
        /// </summary>
        private readonly byte[] _package = RandomNumberGenerator.GetBytes(256 * 1024);

        public void Dispose()
        {
            _server.Close();
            _dsaDirectory.Dispose();
        }

        [Fact]
        public async Task DownloadGoesToCompletionWithThePackagesBytes()
        {
            // The folder is created first; the job's file is expected in it under the last segment
            // of the served path.
            string downloads = Directory.CreateDirectory(_dsaDirectory.Settings.GetDownloadsDirectory()).FullName;
            string packageUrl = Serve("/files/gfx_win.exe");
            // The hash helper used here takes a path, so the package is written to a file to get
            // the hash of exactly the bytes the server sends.
            string hashed = Path.Combine(_dsaDirectory.DataFolder, "package");
            File.WriteAllBytes(hashed, _package);
            var configuration = new SoftwareConfiguration
            {
                Id = 4242,
                Name = "Graphics driver",
                PickedFile = new SoftwareConfigurationFile
                {
                    Url = packageUrl,
                    Size = _package.Length,
                    Hash = SecurityController.CalculateDownloadCenterFileHash(hashed)
                }
            };
            var update = new UpdateDownload(configuration, "32.0.101.6987", "32.0.101.6987", string.Empty, false, ComponentCategory.Graphics);

            var job = new DownloadJobController(Global.Logging, Global.Telemetry, false)
            {
                Update = update,
                Priority = DownloadPriorityLevel.UserInitiated
            };
            // TrySetResult keeps a second raise of DownloadStopped from throwing; only the first
            // state is kept.
            var stopped = new TaskCompletionSource<DownloadState>();
            job.DownloadStopped += (sender, e) => stopped.TrySetResult(e.Status);

            job.Start();

            // WaitAsync bounds the wait, so a job that never stops fails with a TimeoutException
            // instead of hanging the run.
            Assert.Equal(DownloadState.COMPLETED, await stopped.Task.WaitAsync(TimeSpan.FromSeconds(30)));
            Assert.Equal(_package, File.ReadAllBytes(Path.Combine(downloads, "gfx_win.exe")));
        }

        /// <summary>
        /// Serves the package at the path, on a free port of 127.0.0.1, and returns its address.
        /// </summary>
        private string Serve(string path)
        {
            // Binding to port 0 makes the OS pick a free port; the probe is stopped at once so the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server.Prefixes.Add($"http://127.0.0.1:{port}/");
            _server.Start();
            Task.Run(() =>
            {
                while (_server.IsListening)
                {
                    HttpListenerContext context = _server.GetContext();
                    // Only the exact served path gets 200; any other path, such as
                    // "/files/other.exe", gets 404 and an empty body.
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == path ? 200 : 404;
                    if (context.Response.StatusCode == 200)
                    {
                        // The length is set before writing, so the 262144 bytes go out with a
                        // Content-Length header.
                        context.Response.ContentLength64 = _package.Length;
                        context.Response.OutputStream.Write(_package);
                    }
                    context.Response.Close();
                }
            });
            return $"http://127.0.0.1:{port}{path}";
        }
    }
}
