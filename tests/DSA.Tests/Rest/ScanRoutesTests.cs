using System.Text;
using DSA.Tests.Session;
using DSAClientCore;
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Controllers.Execution.RulesEngines;
using DSAClientCore.Controllers.Session;
using DSAClientCore.Models;
using DSARestService;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;
using Xunit;

namespace DSA.Tests.Rest
{
    /// <summary>
    /// The routes over the service's session (detect, report/save) as the Dispatcher answers them,
    /// on the session ScannedSession starts.
    /// </summary>
    [Collection("Registry")]
    public class ScanRoutesTests : IDisposable
    {
        private readonly ScannedSession _session = new ScannedSession();

        public void Dispose()
        {
            _session.Dispose();
        }

        [Fact]
        public void DetectOffersTheOlderDriversUpdateWithTheRulesMessage()
        {
            ApiResponse response = DispatcherTests.Dispatch(new Dispatcher(), "GET", "detect/getproductsanddownloads", "language=en&country=us");

            var results = (ScanResults)response.Data;
            Assert.Equal(200, response.StatusCode);
            Assert.Equal(101, Assert.Single(results.AvailableUpdates).Id);
            Message message = Assert.Single(results.Messages);
            Assert.Equal(MessageIds.ArcResizableBarNotEnabled, message.Id);
            Assert.Equal("Resizable BAR is not enabled", message.Title);
        }

        /// <summary>
        /// Requests that queue up while the session works on another are answered all the same.
        /// </summary>
        [Fact]
        public async Task DetectsMadeTogetherAreAllAnswered()
        {
            using var go = new ManualResetEventSlim();
            Task<ApiResponse>[] detects = Enumerable.Range(0, 16)
                .Select(_ => Task.Factory.StartNew(() =>
                {
                    go.Wait();
                    return DispatcherTests.Dispatch(new Dispatcher(), "GET", "detect/getproductsanddownloads", "language=en&country=us");
                }, TaskCreationOptions.LongRunning))
                .ToArray();
            go.Set();

            ApiResponse[] responses = await Task.WhenAll(detects).WaitAsync(TimeSpan.FromSeconds(30));
            Assert.All(responses, response => Assert.Equal(200, response.StatusCode));
        }

        [Fact]
        public void ReportSaveWritesTheResultsAsHtml()
        {
            ApiResponse response = DispatcherTests.Dispatch(new Dispatcher(), "POST", "report/save");

            string report = File.ReadAllText((string)response.Data);
            Assert.Equal(200, response.StatusCode);
            Assert.Equal(Path.Combine(_session.Directory.DataFolder, "SystemReport.html"), response.Data);
            Assert.Contains("<h3>Contoso CT-14</h3>", report);
            Assert.Contains("<td>Intel Graphics Driver</td><td>31.0.101.4502</td>", report);
        }
    }

    /// <summary>
    /// The service's session started as the service starts it (PersistentSession.OnStart) on the
    /// populate tests' PC, with the populate tests' package in the download cache (so no request
    /// leaves the test), and stopped at the end. The package's rules assembly is this assembly:
    /// its rule set gives one message. Its tests are in the "Registry" collection (DsaDataDirectory).
    /// </summary>
    public sealed class ScannedSession : IDisposable
    {
        private const string SystemGather = """
            <SystemReport><SystemGather>
              <Node Category="Computer" NameOnly="true"><NameQuery Type="Resource" ResourceKey="Computer" /><Children>
                <Node Type="WmiForceSingleNode" WmiClass="Win32_BaseBoard" NameOnly="true"><NameQuery Type="InstanceManufacturerAndModel" /></Node>
              </Children></Node>
            </SystemGather></SystemReport>
            """;

        /// <summary>
        /// The settings and DSA directory of the session.
        /// </summary>
        public DsaDataDirectory Directory { get; } = new DsaDataDirectory();

        private readonly string _machineFile = Path.GetTempFileName();

        public ScannedSession()
        {
            File.WriteAllText(_machineFile, PopulateTests.Machine.Replace("WIFI_DRIVER_VERSION", "23.30.0.6"));
            Environment.SetEnvironmentVariable("DSA_MACHINE", _machineFile);
            var settings = new SettingsController();
            settings.SetLanguageSetting(LanguageSetting.En);
            DsaApp.InstallHistory = new InstallHistoryController(Global.Logging, Global.Telemetry, Global.Localization);

            byte[] package = PopulateTests.MakeConfigurationData(new Dictionary<string, byte[]>
            {
                ["meta.json"] = Encoding.UTF8.GetBytes("""{"DataVersion": "1.0", "Created": "2024-05-01T00:00:00Z", "SourceEnvironment": "Production", "AppName": "DSA", "Location": "en-us", "DataBuilderVersion": "1.0", "PayloadId": "test"}"""),
                ["rules.dll"] = File.ReadAllBytes(typeof(ScanRoutesTests).Assembly.Location),
                ["rules-translations.json"] = Encoding.UTF8.GetBytes("""{"Title": "Resizable BAR is not enabled"}"""),
                ["system-gather.xml"] = Encoding.UTF8.GetBytes(SystemGather),
                ["system-report-template.html"] = Encoding.UTF8.GetBytes("<html><h1>{{Title}}</h1>{{Content}}</html>")
            });
            DsaApp.DownloadCache.UpdateCache(ConfigurationDataSourceController.GetConfigurationDataUri(SourceEnvironment.Production, UserLanguage.En), "test", package, DateTimeOffset.UtcNow);
            PersistentSession.GetInstance().OnStart(settings, new Version(1, 0, 0, 0), Global.Localization, Global.Logging).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            PersistentSession.GetInstance().OnStop();
            Environment.SetEnvironmentVariable("DSA_MACHINE", null);
            File.Delete(_machineFile);
            Directory.Dispose();
        }
    }

    /// <summary>
    /// The rule set of the tests' rules assembly: one message, titled by the rules' translations.
    /// Every other event is left to the scan (EmptyRulesEngine handles none).
    /// </summary>
    public class MessageRuleSet : EmptyRulesEngine, IRuleSet
    {
        public string Name => nameof(MessageRuleSet);

        public int Order => 0;

        public ILogging Logging { get; set; }

        public ITelemetry Telemetry { get; set; }

        public ILocalization Localization { get; set; }

        public Dictionary<string, string> Translations { get; set; }

        public new Dictionary<string, byte[]> ConfigurationFiles { get; set; }

        public IRegistry Registry { get; set; }

        bool IRuleEvents.GetMessages(string manufacturerName, string manufacturerUri, out List<Message> messages)
        {
            messages = new List<Message> { new Message { Id = MessageIds.ArcResizableBarNotEnabled, Title = Translations["Title"], Type = MessageTypes.Warning, CanBeHidden = true } };
            return true;
        }
    }
}
