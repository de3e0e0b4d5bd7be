// Stand-in for the vendor's data and download server (README, "The data server stand-in").
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.AspNetCore.Http.Features;

namespace DataServer
{
    /// <summary>
    /// Serves a data set (stubs/data) over https on this machine, as the vendor's server serves
    /// the program: the configuration data package of each language, the update packages' files
    /// and the self-update installers. Its options, on the command line (--name value) or as
    /// environment variables: Port, Certificate and CertificateKey (PEM files), Data (the data
    /// set's folder, stubs/data of the working directory by default), Rate (bytes a second at
    /// which it sends a package's file, as over a slow connection; as fast as it can without).
    /// </summary>
    public static class Program
    {
        private const string HASH_HEADER = "X-DSA-Hash";
        private const string DATA_HOST_PLACEHOLDER = "{DataHost}";
        private const string RULES_ENTRY_NAME = "rules.dll";

        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            int port = builder.Configuration.GetValue<int>("Port");
            string dataFolder = Path.GetFullPath(builder.Configuration["Data"] ?? Path.Combine("stubs", "data"));
            X509Certificate2 certificate = X509Certificate2.CreateFromPemFile(builder.Configuration["Certificate"], builder.Configuration["CertificateKey"]);
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(port, listen => listen.UseHttps(certificate)));
            WebApplication app = builder.Build();

            // The packages are made once, at the start: a changed data set is served after a
            // restart, with a new Last-Modified.
            DateTimeOffset lastModified = DateTimeOffset.FromUnixTimeSeconds(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Dictionary<string, byte[]> packages = MakePackages(Path.Combine(dataFolder, "packages"), $"localhost:{port}");
            app.Logger.LogInformation("Serving {Folder}: packages {Languages}", dataFolder, string.Join(", ", packages.Keys));

            int rate = builder.Configuration.GetValue<int>("Rate");
            if (rate > 0)
            {
                app.Use(async (context, next) =>
                {
                    if (context.Request.Path.StartsWithSegments("/files"))
                    {
                        Stream body = context.Features.Get<IHttpResponseBodyFeature>().Stream;
                        context.Features.Set<IHttpResponseBodyFeature>(new StreamResponseBodyFeature(new SlowStream(body, rate)));
                    }
                    await next();
                });
            }

            string[] getAndHead = { HttpMethods.Get, HttpMethods.Head };
            // A client that holds a package asks for /data/<language>/<its payload id>: it gets
            // the whole current package (a real server may send a patch instead).
            app.MapMethods("/data/{language}/{payloadId?}", getAndHead, (HttpContext context, string language) =>
            {
                if (!packages.TryGetValue(language, out byte[] package))
                {
                    return Results.NotFound();
                }
                context.Response.Headers[HASH_HEADER] = Hash(package);
                return Results.File(package, "application/zip", lastModified: lastModified);
            });
            app.MapMethods("/files/{fileName}", getAndHead, (string fileName) =>
            {
                string path = Path.Combine(dataFolder, "files", fileName);
                return Path.GetFileName(fileName) == fileName && File.Exists(path)
                    ? Results.File(path, "application/octet-stream", enableRangeProcessing: true)
                    : Results.NotFound();
            });
            // The installer that updates the given version to the latest one, with the hash the
            // data set gives beside it (<version>.hash), else its own.
            app.MapMethods("/installer/{version}", getAndHead, (HttpContext context, string version) =>
            {
                string path = Path.Combine(dataFolder, "installer", version);
                if (!Version.TryParse(version, out _) || !File.Exists(path))
                {
                    return Results.NotFound();
                }
                byte[] installer = File.ReadAllBytes(path);
                context.Response.Headers[HASH_HEADER] = File.Exists(path + ".hash") ? File.ReadAllText(path + ".hash").Trim() : Hash(installer);
                return Results.File(installer, "application/octet-stream");
            });

            app.Run();
        }

        /// <summary>
        /// One zip package per language folder, named by the folder: its files as entries (in
        /// UTF-8, the addresses of this server put for {DataHost}) and the rules assembly.
        /// </summary>
        private static Dictionary<string, byte[]> MakePackages(string packagesFolder, string dataHost)
        {
            byte[] rules = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Rules.dll"));
            var packages = new Dictionary<string, byte[]>();
            foreach (string languageFolder in Directory.GetDirectories(packagesFolder))
            {
                var package = new MemoryStream();
                using (var zip = new ZipArchive(package, ZipArchiveMode.Create, true))
                {
                    foreach (string file in Directory.GetFiles(languageFolder, "*", SearchOption.AllDirectories).Order())
                    {
                        string text = File.ReadAllText(file).Replace(DATA_HOST_PLACEHOLDER, dataHost);
                        AddEntry(zip, Path.GetRelativePath(languageFolder, file).Replace('\\', '/'), Encoding.UTF8.GetBytes(text));
                    }
                    AddEntry(zip, RULES_ENTRY_NAME, rules);
                }
                packages[Path.GetFileName(languageFolder)] = package.ToArray();
            }
            return packages;
        }

        private static void AddEntry(ZipArchive zip, string name, byte[] content)
        {
            using (Stream entry = zip.CreateEntry(name).Open())
            {
                entry.Write(content);
            }
        }

        /// <summary>
        /// Writes what it is given to the response a tenth of the rate each tenth of a second.
        /// </summary>
        private sealed class SlowStream(Stream response, int rate) : Stream
        {
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
            {
                int piece = Math.Max(1, rate / 10);
                for (int offset = 0; offset < buffer.Length; offset += piece)
                {
                    await response.WriteAsync(buffer.Slice(offset, Math.Min(piece, buffer.Length - offset)), cancellationToken);
                    await response.FlushAsync(cancellationToken);
                    await Task.Delay(100, cancellationToken);
                }
            }

            public override void Write(byte[] buffer, int offset, int count) => WriteAsync(buffer.AsMemory(offset, count)).AsTask().GetAwaiter().GetResult();
            public override Task FlushAsync(CancellationToken cancellationToken) => response.FlushAsync(cancellationToken);
            public override void Flush() => response.Flush();
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }

        /// <summary>
        /// The hash the program checks a download against: SHA-256 in upper-case hexadecimal.
        /// </summary>
        private static string Hash(byte[] content)
        {
            return Convert.ToHexString(SHA256.HashData(content));
        }
    }
}
