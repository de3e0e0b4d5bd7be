/*
 * Drives the Dispatcher through the Dispatch helper, which builds a BaseApiMethod the way a
 * request would arrive. Each test checks the status code and, through Body, the JSON the data
 * would serialize to. The constructor points DSA_REGISTRY at a fresh file holding an empty JSON
 * object, so settings saved in one test start empty. It also sets the Global logging and telemetry
 * the controllers read. Dispose removes both the variable and the file.
 */
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Network;
using DSARestService;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Telemetry;
using Newtonsoft.Json;
using Xunit;

namespace DSA.Tests.Rest
{
    /// <summary>
    /// The REST API's routes as the Dispatcher answers them (the listener writes the response's
    /// status code and its data as the JSON body). The settings are kept in a registry file of each
    /// test's own (DSA_REGISTRY): the tests are in the collection that runs one at a time.
    /// </summary>
    [Collection("Registry")]
    public class DispatcherTests : IDisposable
    {
        /// <summary>
        /// A random name in the temp folder gives each test instance a registry file of its own.
        /// </summary>
        private readonly string _registryFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

        public DispatcherTests()
        {
            File.WriteAllText(_registryFile, "{}");
            Environment.SetEnvironmentVariable("DSA_REGISTRY", _registryFile);
            Global.Logging = new NoLogging();
            Global.Telemetry = new TelemetryController(new DcaTelemetry(), "1.0.0.0");
        }

        public void Dispose()
        {
            // The variable is cleared before the file is deleted, so the environment keeps no path
            // to a deleted file.
            Environment.SetEnvironmentVariable("DSA_REGISTRY", null);
            File.Delete(_registryFile);
        }

        /// <summary>
        /// With id=21 the body is {"id":42}, twice 21. A missing or non-numeric id gives 400, and
        /// POST gives 405.
        /// </summary>
        [Theory]
        [InlineData("GET", "ping", "id=21", 200, "{\"id\":42}")]
        [InlineData("GET", "ping", "", 400, null)]
        [InlineData("GET", "ping", "id=twenty", 400, null)]
        [InlineData("POST", "ping", "id=21", 405, null)]
        public void PingAnswersTwiceItsId(string verb, string route, string query, int status, string? body)
        {
            ApiResponse response = Dispatch(new Dispatcher(), verb, route, query);

            Assert.Equal(status, response.StatusCode);
            Assert.Equal(body, Body(response));
        }

        /// <summary>
        /// An unknown version gives 404, while under v1.0 an unmatched route or verb gives 405. The
        /// "Ping" row shows that route matching is case-sensitive.
        /// </summary>
        [Theory]
        [InlineData("v2.0", "GET", "ping", 404)]
        [InlineData("v1.0", "GET", "ping/again", 405)]
        [InlineData("v1.0", "GET", "Ping", 405)]
        [InlineData("v1.0", "GET", "settings/set", 405)]
        [InlineData("v1.0", "PUT", "websocket", 405)]
        public void RequestsOutsideTheRoutesAreRefused(string version, string verb, string route, int status)
        {
            ApiResponse response = Dispatch(new Dispatcher(), verb, route, "id=1", version: version);

            Assert.Equal(status, response.StatusCode);
            Assert.Null(response.Data);
        }

        /// <summary>
        /// An accepted value is stored and listed with error 0. A rejected value gives error 2 and
        /// leaves the listed value ("Daily", "False") unchanged, since the registry starts empty.
        /// An unknown name gives error 1 and no entry. The set request is still 200; failure shows
        /// only in ErrorCode and Success.
        /// </summary>
        [Theory]
        [InlineData("NotificationFrequency", "Weekly", 0, "Weekly")]
        [InlineData("NotificationFrequency", "Sometimes", 2, "Daily")]
        [InlineData("AutoDownload", "True", 0, "True")]
        [InlineData("AutoDownload", "yes", 2, "False")]
        [InlineData("Colour", "Blue", 1, null)]
        public void SettingsSetChangesWhatSettingsGetLists(string name, string value, int errorCode, string? listed)
        {
            ApiResponse set = Dispatch(new Dispatcher(), "POST", "settings/set", body: JsonConvert.SerializeObject(new { Name = name, Value = value }));
            // Each request has a dispatcher of its own, as the listener gives it.
            ApiResponse get = Dispatch(new Dispatcher(), "GET", "settings/get", "language=en&country=us");

            Assert.Equal(200, set.StatusCode);
            Assert.Equal(errorCode, ((SettingsResult)set.Data).ErrorCode);
            Assert.Equal(errorCode == 0, ((SettingsResult)set.Data).Success);
            Assert.Equal(200, get.StatusCode);
            // SingleOrDefault gives null when the name is not listed, so the expected value is
            // then null.
            Assert.Equal(listed, ((List<object>)get.Data).Cast<ClientSetting>().SingleOrDefault(s => s.Name == name)?.Value);
        }

        /// <summary>
        /// Refreshes stamped today (0) count against the limit, so 3 leaves limit minus 3. Those
        /// stamped a day ago (-1) count as none, leaving the full limit.
        /// </summary>
        [Theory]
        [InlineData(0, 3, 3)]
        [InlineData(-1, 3, 0)]
        public void RemainingRefreshesCountTodaysRefreshes(int daysAgo, int refreshes, int counted)
        {
            var settings = new SettingsSourceController();
            settings.SaveStringSetting(SettingsReadController.RESULTS_REFRESH_TICKS_SETTING_NAME, DateTime.UtcNow.AddDays(daysAgo).Ticks.ToString());
            settings.SaveIntSetting(SettingsReadController.RESULTS_REFRESH_COUNT_SETTING_NAME, refreshes);
            // 10 on a production build and 50 otherwise; for example, a production build with 3
            // refreshes today leaves 7.
            int limit = new BuildKindController().IsProdBuild() ? 10 : 50;

            ApiResponse response = Dispatch(new Dispatcher(), "GET", "settings/remainingrefreshes");

            Assert.Equal(200, response.StatusCode);
            Assert.Equal($"{{\"RemainingRefreshes\":{limit - counted}}}", Body(response));
        }

        [Fact]
        public void WebSocketGivesTheListenersPortWhileItListens()
        {
            var listener = new WebSocketHttpListener();
            Assert.True(listener.StartListening());
            try
            {
                int port = listener.HttpPort;
                // Both dispatchers share one listener; after StopListening the route reports the
                // port as null.
                ApiResponse listening = Dispatch(new Dispatcher { WebSocketListener = listener }, "GET", "websocket");
                listener.StopListening();
                ApiResponse stopped = Dispatch(new Dispatcher { WebSocketListener = listener }, "GET", "websocket");

                Assert.NotEqual(0, port);
                Assert.Equal($"{{\"Port\":{port}}}", Body(listening));
                Assert.Equal("{\"Port\":null}", Body(stopped));
            }
            finally
            {
                // Stops the listener in the finally block, so a failing assertion does not leave
                // it running.
                listener.StopListening();
            }
        }

        /// <summary>
        /// A non-numeric pageindex still returns 200, with ErrorCode 1 in the page. A missing
        /// pagesize returns 400 with no page, so the cast through "as" yields null.
        /// </summary>
        [Theory]
        [InlineData("pageindex=0&pagesize=10", 200, 0)]
        [InlineData("pageindex=x&pagesize=10", 200, 1)]
        [InlineData("pageindex=0", 400, null)]
        public void InstallHistoryPagesNeedAnIndexAndASize(string query, int status, int? errorCode)
        {
            var installHistory = new InstallHistoryController(Global.Logging, Global.Telemetry, Global.Localization);

            ApiResponse response = Dispatch(new Dispatcher { InstallHistory = installHistory }, "GET", "installhistory/getpage", query);

            Assert.Equal(status, response.StatusCode);
            Assert.Equal(errorCode, (int?)(response.Data as DSAClientCore.Models.InstallHistoryPage)?.ErrorCode);
        }

        /// <summary>
        /// The request as the listener makes it of /intel/&lt;version&gt;/&lt;route&gt;?&lt;query&gt;.
        /// </summary>
        internal static ApiResponse Dispatch(IDispatcher dispatcher, string verb, string route, string query = "", string body = null, string version = "v1.0")
        {
            var method = new BaseApiMethod { Version = version, Method = route, HttpMethod = verb };
            // RemoveEmptyEntries makes an empty query add no parameters. Every pair must contain
            // '=', since parts[1] is read.
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=');
                // If a key repeats, the later value overwrites the earlier one.
                method.Parameters[parts[0]] = parts[1];
            }
            if (body != null)
            {
                // The request body travels as the "__requestbody" parameter.
                method.Parameters["__requestbody"] = body;
            }
            // Blocks on the dispatch task so the tests stay synchronous.
            return dispatcher.Dispatch(method).GetAwaiter().GetResult();
        }

        private static string Body(ApiResponse response)
        {
            // Null data maps to a null body, so theories can expect null where no data is
            // returned.
            return response.Data == null ? null : JsonConvert.SerializeObject(response.Data);
        }
    }
}
