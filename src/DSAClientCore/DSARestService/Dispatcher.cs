/*
 * Routes versioned REST API requests to controllers and packs each outcome into an ApiResponse
 * with an HTTP-style status code. Dispatch checks the API version first, then V1Dispatch switches
 * on the method path string. For each path it checks the HTTP verb through IsSupportedVerb, reads
 * query parameters or a JSON body stored under "__requestbody", calls the matching controller and
 * populates the response. Missing or bad input yields 400 and records a telemetry exception, a
 * wrong verb or unknown path yields 405, and exceptions become 500. The settings, websocket,
 * hidden-updates, hidden-messages and install-history collaborators are set once in the
 * constructor, shared by every request, and can be replaced through their write-only setters.
 */
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Session;
using DSAClientCore.Interfaces;
using System;
using System.Collections.Generic;
using DSAClientCore.Models;
using System.Threading.Tasks;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;

namespace DSARestService
{
	/// <summary>
	/// Dispatch a REST API request
	/// </summary>
    public class Dispatcher : IDispatcher
    {
        public Intel.DSA.CommonCore.Interfaces.ITelemetry Telemetry { get; set; }

		/// <summary>
		/// Client settings
		/// </summary>
        public IClientSettings ClientSettings { private get; set; }

		/// <summary>
		/// Websocket
		/// </summary>
        public IWebSocketListener WebSocketListener { private get; set; }
		
		/// <summary>
		/// Hidden updates
		/// </summary>
        public IHiddenUpdates HiddenUpdates { private get; set; }

		/// <summary>
		/// Hidden messages
		/// </summary>
        public IHiddenMessages HiddenMessages { private get; set; }

		/// <summary>
		/// Install history
		/// </summary>
        public InstallHistoryController InstallHistory { private get; set; }
        
		/// <summary>
		/// Supported verbs
		/// </summary>
		private readonly string[] _supportedVerbs = { "GET", "PATCH", "POST", "PUT" };
		

		/// <summary>
		/// Sets up the controllers
		/// </summary>
		public Dispatcher()
		{
			// setup controllers
			ClientSettings = new ClientSettingsController(new DSAClientCore.Controllers.Computer.SettingsController());
			// The listener comes from the app-wide DsaApp instance rather than a new object, so
			// the "websocket" case reports that shared listener's port; the case still checks for
			// null before reading it.
			WebSocketListener = DSAClientCore.DsaApp.WebSocketHttpListener;
			HiddenUpdates = new HiddenUpdatesController();
			HiddenMessages = new HiddenMessagesController();
			// The shared DsaApp.InstallHistory instance is used instead of a new controller, so
			// "installhistory/getpage" reads from the same object as every other user of
			// DsaApp.InstallHistory.
			InstallHistory = global::DSAClientCore.DsaApp.InstallHistory;
		}

		/// <summary>
		/// Dispatch the request
		/// </summary>
		/// <param name="method">HTTP request parameters</param>
		/// <returns>Response or error code</returns>
		public async Task<ApiResponse> Dispatch(BaseApiMethod method)
		{
			// response
			var response = new ApiResponse();
			
			// validate version
			var versionController = new VersionController();
			// Only a valid version reaches V1Dispatch; any other version gets 404 with no routing
			// and no telemetry.
			if (versionController.ValidVersion(method.Version))
			{
				// route
				try
				{
					// On success the V1Dispatch response is returned as is. V1Dispatch already
					// turns controller exceptions into 500 responses, so this catch sees only what
					// escapes that handler, such as an exception thrown while logging or recording
					// telemetry inside it.
					return await V1Dispatch(method);
				}
				catch (Exception ex)
				{
					response.StatusCode = 500;
					// The message embeds ex.ToString(), so the caller receives the exception type,
					// message and stack trace in the response text.
					response.Message = $"Dispatcher.Dispatch: Unhandled exception: {ex}";
				}
			}
			else
			{
				// An unsupported version is reported as 404 (not found) rather than the 405 that
				// V1Dispatch uses for unknown paths and verbs.
				response.StatusCode = 404;
				response.Message = $"Dispatcher.Dispatch: API version ${method.Version} not supported";
			}

			// Reached only on the 500 and 404 paths, because a successful route returns directly
			// from inside the try.
			return response;
		}

		/// <summary>
		/// Dispatch a request from the API version 1
		/// </summary>
		/// <param name="method"></param>
		/// <returns>Response</returns>
		private async Task<ApiResponse> V1Dispatch(BaseApiMethod method)
		{
			// response
			var response = new ApiResponse();
            // The path is matched by the switch below with case-sensitive string comparison
            // against lowercase literals, so "Ping" or "Detect/..." falls through to the default
            // 405 branch.
            var method_type = method.Method;
			// One try block wraps the whole switch. Any exception from a controller, from JSON
			// parsing of "__requestbody", or from reading a missing member of a dynamic body
			// becomes a logged 500 response with telemetry instead of propagating to Dispatch.
			try
			{
                // route
                switch (method_type)
                {
                    case "ping":
                        // Each case uses the same pattern: IsSupportedVerb writes a 405 into
                        // response on a verb mismatch and returns false, so the case breaks with
                        // that error already filled in.
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            if (method.Parameters.ContainsKey("id"))
                            {
                                // A parsable id is echoed back doubled, e.g. ?id=21 returns
                                // {"id":42}; the result has no other meaning here.
                                if (int.TryParse(method.Parameters["id"], out var id))
                                {
                                    response.Populate(200, data: new Dictionary<string, int> {{"id", id * 2}});
                                }
                                else
                                {
                                    // A present but non-integer id, such as "abc", gets 400 and an
                                    // invalid-data telemetry record.
                                    response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with invalid data");
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestInvalidDataException(method.Method), GetType());
                                }
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called without id");
                                // The missing-id record also passes the FromIntegrationBridge
                                // flag, unlike the invalid-id record above.
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoIdException(method.Method), GetType(), method.FromIntegrationBridge);
                            }
                        }

                        break;
                    // All three detect paths share the parameter and language handling below and
                    // differ only in which Detect method the branch at the method comparison
                    // calls.
                    case "detect/getproductsanddownloads":
                    case "detect/getproductsanddownloadsrefresh":
                    case "detect/getproductsanddownloadsafterinstall":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            // A size of 0 is passed to Detect whenever pagesize is absent or not a
                            // valid integer.
                            var size = 0;
                            // havequery is true only when both language and country are present.
                            // Integration-bridge requests may omit both and still proceed, while
                            // other requests without them fall to the 400 branch.
                            var havequery = method.Parameters.ContainsKey("language") && method.Parameters.ContainsKey("country");
                            if (havequery || method.FromIntegrationBridge)
                            {
                                //optional paramerter for client/IB version request
                                if (method.Parameters.ContainsKey("pagesize"))
                                {
                                    // The TryParse result is ignored. An unparsable value such as
                                    // "ten" leaves size at 0, so it behaves like an absent
                                    // pagesize rather than producing a 400.
                                    int.TryParse(method.Parameters["pagesize"], out size);
                                }
                                UserLanguage userLanguage;
                                // A bridge request without query language takes its language from
                                // the stored language setting, falling back through the system
                                // default. A bridge request that supplies language and country
                                // uses them as a client request would.
                                if (method.FromIntegrationBridge && !havequery)
                                {
                                    var settingsReadController = new SettingsReadController();
                                    var languageSetting = settingsReadController.GetLanguageSetting();
                                    var systemDefaultLanguage = settingsReadController.GetSystemDefaultLanguage();
                                    userLanguage = Global.Localization.GetUserLanguageFromLanguageSetting(languageSetting, systemDefaultLanguage);
                                    settingsReadController = null;
                                }
                                else
                                {
                                    // Reading both keys here cannot miss: a non-bridge request got
                                    // this far only with havequery true, and a bridge request
                                    // reaches this branch only when havequery is true.
                                    userLanguage = Global.Localization.GetUserLanguageFromUriPath(method.Parameters["language"], method.Parameters["country"]);
                                }
                                var detect = new Detect();
                                ScanResults data;
                                
                                // The path is compared again to pick the controller call. The
                                // final else handles "detect/getproductsanddownloadsafterinstall",
                                // since the case labels admit only these three values.
                                if (method.Method == "detect/getproductsanddownloads")
                                {
                                    data = await detect.GetProductsAndDownloads(userLanguage, size, method.FromIntegrationBridge);
                                }
                                else if (method.Method == "detect/getproductsanddownloadsrefresh")
                                {
                                    data = await detect.GetProductsAndDownloadsRefresh(userLanguage, size, method.FromIntegrationBridge);
                                }
                                else
                                {
                                    data = await detect.GetProductsAndDownloadsAfterInstall(userLanguage, size, method.FromIntegrationBridge);
                                }
                                
                                // Outside production builds the scan results are written as
                                // indented JSON to a log file named after the path with slashes
                                // replaced, e.g. "detect/getproductsanddownloads" becomes
                                // "detect-getproductsanddownloads.json".
                                if (!Intel.DSA.CommonCore.Helpers.Common.IsProdBuild())
                                {
                                    // Any failure while serializing or saving the debug file is
                                    // swallowed, so it cannot change the 200 response built from
                                    // the same data.
                                    try
                                    {
                                        Global.Logging.SaveLogFile(Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented), $"{method.Method.Replace("/", "-")}.json");
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }

                                response.Populate(200, data: data);
                                // These null assignments only clear locals; the response keeps
                                // whatever Populate stored, so removing them does not change the
                                // result.
                                detect = null;
                                data = null;
                            }
                            else
                            {
                                // This branch is reached only by a non-bridge request missing
                                // language, country or both.
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called without valid language, country, or install history size");
                                // One telemetry exception is recorded for each missing key,
                                // including pageindex and pagesize, which do not decide this
                                // branch. A request carrying only language records three
                                // exceptions: country, pageindex and pagesize.
                                if (!method.Parameters.ContainsKey("language"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoLanguageException(method.Method), GetType());
                                }
                                if (!method.Parameters.ContainsKey("country"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoCountryException(method.Method), GetType(), method.FromIntegrationBridge);
                                }
                                if (!method.Parameters.ContainsKey("pageindex"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoPageIndexException(method.Method), GetType());
                                }
                                if (!method.Parameters.ContainsKey("pagesize"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoPageSizeException(method.Method), GetType());
                                }
                            }
                        }

                        break;
                    case "download":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            // "__requestbody" carries the raw JSON body among the parameters. Only
                            // its presence is checked here, not its shape.
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                // The body is parsed dynamically, and ids must be a JSON array of
                                // integers: {"ids":[3,7]} yields [3,7]. If ids is absent, the
                                // dynamic call on a null member throws and the outer handler
                                // returns 500.
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                List<int> ids = requestBody.ids.ToObject<List<int>>();

                                var downloadController = new Download();
                                // The empty-object 200 is sent only after the task returned by
                                // Start completes; an exception from Start becomes a 500.
                                await downloadController.Start(ids, method.FromIntegrationBridge);
                                response.Populate(200, data: new {});

                                requestBody = null;
                                ids = null;
                                downloadController = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType(), method.FromIntegrationBridge);
                            }
                        }

                        break;
                    case "download/progress":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            // No parameters are read; the controller's progress object is returned
                            // unchanged as the data.
                            var downloadController = new Download();
                            var data = await downloadController.GetProgress();
                            response.Populate(200, data: data);

                            downloadController = null;
                            data = null;
                        }

                        break;
                    case "download/cancel":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                // A missing id makes this cast throw and ends in a 500. The value
                                // -1 selects the no-id call below: {"id":-1} calls Cancel(null)
                                // and {"id":5} calls Cancel(5).
                                var id = (int) requestBody.id;

                                var download = new Download();
                                var data = await download.Cancel(id != -1 ? id : null);
                                response.Populate(200, data: data);

                                requestBody = null;
                                download = null;
                                data = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType(), method.FromIntegrationBridge);
                            }
                        }

                        break;
                    case "selfupdate/islatest":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            var selfUpdateController = new SelfUpdate();
                            var data = await selfUpdateController.IsLatest();
                            response.Populate(200, data: data);

                            selfUpdateController = null;
                            data = null;
                        }

                        break;
                    case "selfupdate/update":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            var selfUpdateController = new SelfUpdate();
                            
                            // The initiator passed to Update is derived only from
                            // FromIntegrationBridge: bridge requests map to IB and all others to
                            // Client.
                            var initiator = method.FromIntegrationBridge
                                ? Intel.DSA.CommonCore.Enums.TelemetryRequestInitiator.IB
                                : Intel.DSA.CommonCore.Enums.TelemetryRequestInitiator.Client;
                            
                            // Update is called without await, and whatever it returns is placed in
                            // the response as data.
                            var data = selfUpdateController.Update(initiator);
                            response.Populate(200, data: data);

                            selfUpdateController = null;
                            data = null;
                        }

                        break;
                    case "settings/get":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            // Unlike the detect paths, settings/get has no bridge fallback: both
                            // language and country are always required.
                            if (method.Parameters.ContainsKey("language") && method.Parameters.ContainsKey("country"))
                            {
                                var userLanguage = Global.Localization.GetUserLanguageFromUriPath(method.Parameters["language"], method.Parameters["country"]);
                                var data = ClientSettings.GetAllSettings(userLanguage);
                                response.Populate(200, data: data);
                                data = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called without language and/or country");
                                if (!method.Parameters.ContainsKey("language"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoLanguageException(method.Method), GetType());
                                }
                                if (!method.Parameters.ContainsKey("country"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoCountryException(method.Method), GetType());
                                }
                            }
                        }

                        break;
                    case "settings/set":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                // Both Name and Value must be JSON strings. {"Name":"x","Value":5}
                                // has an Integer Value and gets 400, and a body lacking Name or
                                // Value throws on .Type and gets 500.
                                if (requestBody.Name.Type == Newtonsoft.Json.Linq.JTokenType.String && requestBody.Value.Type == Newtonsoft.Json.Linq.JTokenType.String)
                                {
                                    // ToString on a string token yields its plain text without
                                    // JSON quotes, so the settings controller receives the raw
                                    // name and value.
                                    var data = ClientSettings.SetSetting(requestBody.Name.ToString(), requestBody.Value.ToString());
                                    response.Populate(200, data: data);
                                    data = null;
                                }
                                else
                                {
                                    response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with invalid data");
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestInvalidDataException(method.Method), GetType());
                                }
                                requestBody = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType());
                            }
                        }

                        break;
                    case "settings/openicip":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            // The action paths (openicip, openfolder, openfolderdialog) accept
                            // only POST, take no parameters and return the controller's result as
                            // data.
                            var data = ClientSettings.OpenIcip();
                            response.Populate(200, data: data);
                            data = null;
                        }

                        break;
                    case "settings/openfolder":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            var data = ClientSettings.OpenFolder();
                            response.Populate(200, data: data);
                            data = null;
                        }

                        break;
                    case "settings/openfolderdialog":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            var data = ClientSettings.OpenFolderDialog();
                            response.Populate(200, data: data);
                            data = null;
                        }

                        break;
                    case "settings/remainingrefreshes":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            // The remaining count is computed per request from the current UTC
                            // time, using new settings and build-kind controllers each time.
                            var remaining = SessionController.GetRemainingRefreshes(DateTime.UtcNow, new DSAClientCore.Controllers.Computer.SettingsController(), 
                                new Intel.DSA.CommonCore.Controllers.BuildKindController());
                            response.Populate(200, data: new Dictionary<string, object> { { "RemainingRefreshes", remaining } });
                        }

                        break;

                    case "update/sethiddenstatus":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                // The language for hidden-update responses always comes from
                                // stored settings and the system default; query parameters are not
                                // consulted.
                                var settingsReadController = new SettingsReadController();
                                var languageSetting = settingsReadController.GetLanguageSetting();
                                var systemDefaultLanguage = settingsReadController.GetSystemDefaultLanguage();
                                var userLanguage = Global.Localization.GetUserLanguageFromLanguageSetting(languageSetting, systemDefaultLanguage);
                                
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                
                                // UpdateId, Hidden and Duration are passed as strings, leaving
                                // parsing to HiddenUpdates, which returns an error code and the
                                // hidden-until text. A missing field throws on ToString and gets
                                // 500.
                                int result = HiddenUpdates.SetUpdateHiddenStatus(requestBody.UpdateId.ToString(), requestBody.Hidden.ToString(), 
                                    requestBody.Duration.ToString(), userLanguage, out string hiddenUntil);
                                // Both outcomes use HTTP 200, so callers must read Success and
                                // ErrorCode. On failure HiddenUntil is an empty string and
                                // ErrorCode carries the controller's code.
                                if (result == (int)Intel.DSA.CommonCore.Enums.HideUpdatesErrorCodes.NoError)
                                {
                                    response.Populate(200, data: new Dictionary<string, object> { { "Success", true }, { "HiddenUntil", hiddenUntil }, { "ErrorCode", result } });
                                }
                                else
                                {
                                    response.Populate(200, data: new Dictionary<string, object> { { "Success", false }, { "HiddenUntil", "" }, { "ErrorCode", result } });
                                }
                                settingsReadController = null;
                                requestBody = null;
                                hiddenUntil = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType());
                            }
                        }

                        break;
                    case "install":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                List<int> ids = requestBody.ids.ToObject<List<int>>();

                                // The mode defaults to NotRefreshed, and only bridge requests may
                                // override it from the body's mode field; a mode sent by any other
                                // caller is ignored.
                                var mode = Intel.DSA.CommonCore.Enums.InstallMode.NotRefreshed;
                                if (method.FromIntegrationBridge)
                                {
                                    mode = (Intel.DSA.CommonCore.Enums.InstallMode) requestBody.mode;
                                }

                                // Only RebootRequiredException is handled here and is reported as
                                // a 200 with errorCode 1. Any other exception from Start reaches
                                // the outer handler as a 500.
                                try
                                {
                                    var installController = new Install();
                                    await installController.Start(ids, mode, method.FromIntegrationBridge);
                                    response.Populate(200, data: new {});
                                }
                                catch (DSAClientCore.Models.RebootRequiredException)
                                {
                                    response.Populate(200, data: new{errorCode = 1});
                                }

                                requestBody = null;
                                ids = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType(), method.FromIntegrationBridge);
                            }
                        }

                        break;
                    case "install/progress":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            var installController = new Install();
                            var data = await installController.GetProgress();
                            response.Populate(200, data: data);

                            installController = null;
                            data = null;
                        }

                        break;
                    case "install/cancel":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                var id = (int) requestBody.id;

                                var installController = new Install();
                                // The same -1 convention as download/cancel applies: -1 cancels
                                // with a null id and any other value cancels that id.
                                var data = await installController.Cancel(id != -1 ? id : null);
                                response.Populate(200, data: data);
                                
                                requestBody = null;
                                installController = null;
                                data = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType(), method.FromIntegrationBridge);
                            }
                        }

                        break;
                    case "installhistory/getpage":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            // Both keys are required and passed as raw strings, so any parsing or
                            // range checking of the page values is left to InstallHistory.
                            if (method.Parameters.ContainsKey("pageindex") && method.Parameters.ContainsKey("pagesize"))
                            {
                                var data = InstallHistory.GetInstallHistoryPage(method.Parameters["pageindex"],
                                    method.Parameters["pagesize"]);
                                response.Populate(200, data: data);
                                data = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called without index and/or size");
                                if (!method.Parameters.ContainsKey("pageindex"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoPageIndexException(method.Method), GetType());
                                }
                                if (!method.Parameters.ContainsKey("pagesize"))
                                {
                                    Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoPageSizeException(method.Method), GetType());
                                }
                            }
                        }

                        break;
                    case "report/save":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            var reportController = new Report();
                            // The path string returned by the report controller is sent as the
                            // data, with an empty message.
                            string path = reportController.ReportHtml();
                            response.Populate(200, string.Empty, data: path);
                            reportController = null;
                            path = null;
                        }

                        break;
                    case "websocket":
                        if (IsSupportedVerb(method, response, "GET"))
                        {
                            // The port is reported as null when no listener is set or its HttpPort
                            // is 0, e.g. HttpPort 0 gives {"Port":null}; any other value is sent
                            // as is.
                            int? port = null;
                            if (WebSocketListener != null)
                            {
                                port = WebSocketListener.HttpPort;
                                if (port == 0)
                                {
                                    port = null;
                                }
                            }
                            response.Populate(200, data: new Dictionary<string, int?> { { "Port", port } });
                            port = null;
                        }

                        break;
                    case "message/sethiddenstatus":
                        if (IsSupportedVerb(method, response, "POST"))
                        {
                            if (method.Parameters.ContainsKey("__requestbody"))
                            {
                                dynamic requestBody = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(method.Parameters["__requestbody"]);
                                // Works like update/sethiddenstatus but needs no language and
                                // returns no HiddenUntil. Missing body fields throw on ToString
                                // and end in a 500.
                                int result = HiddenMessages.SetMessageHiddenStatus(requestBody.MessageId.ToString(), requestBody.Hidden.ToString(), requestBody.Duration.ToString());
                                if (result == (int)Intel.DSA.CommonCore.Enums.HideMessagesErrorCodes.NoError)
                                {
                                    response.Populate(200, data: new Dictionary<string, object> { { "Success", true }, { "ErrorCode", result } });
                                }
                                else
                                {
                                    response.Populate(200, data: new Dictionary<string, object> { { "Success", false }, { "ErrorCode", result } });
                                }
                                requestBody = null;
                            }
                            else
                            {
                                response.Populate(400, $"Dispatcher.V1Dispatch: {method.Method} called with no data");
                                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestNoDataException(method.Method), GetType());
                            }
                        }

                        break;
                    default:
                        // Any path not listed above gets 405 and an unsupported-method telemetry
                        // record, regardless of its HTTP verb.
                        response.Populate(405, $"Dispatcher.V1Dispatch: {method.Method} not supported");
                        Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestUnsupportedMethodException(method.Method), GetType(), method.FromIntegrationBridge);
                        break;
                }

                method_type = null;
			}
			catch (Exception ex)
			{
				// The failure is logged, returned as 500 with the full exception text, and
				// recorded in telemetry under the exception's full type name plus the path, e.g.
				// "System.NullReferenceException install".
				Global.Logging.TraceError($"{method.Method} failed", ex, GetType());
				response.Populate(500, $"Dispatch.V1Dispatch: {method.Method} failed: {ex}");
                Global.Telemetry.RecordException(new Intel.DSA.CommonCore.Models.Telemetry.RestMethodFailedException($"{ex.GetType().FullName} {method.Method}"), GetType(), method.FromIntegrationBridge);
            }

			return response;
		}

		/// <summary>
		/// Validates the method suports the verb in the request
		/// </summary>
		/// <param name="method">The request method</param>
		/// <param name="response">The response</param>
		/// <param name="verb">The request verb to validate</param>
		/// <returns>True if supported</returns>
		private static bool IsSupportedVerb(BaseApiMethod method, ApiResponse response, string verb)
		{
			// The check is an exact, case-sensitive string comparison against the single verb a
			// path accepts, so "get" does not match "GET" and verbs such as OPTIONS always fail.
			// On failure the 405 overwrites whatever the response held.
			if (method.HttpMethod != verb)
			{
				response.Populate(405, $"Dispatcher.V1Dispatch: {method.Method} does not support {method.HttpMethod}");
				return false;
			}

			return true;
		}
    }
}
