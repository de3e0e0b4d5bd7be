/*
 * Drives the sethiddenstatus routes through a Dispatcher, then reads back what
 * HiddenUpdatesController and HiddenMessagesController report. SetHidden serializes an anonymous
 * body, hands it to Dispatch as the request body and asserts status 200. The failures checked here
 * therefore come from the ErrorCode and Success fields of the answer. Each test case has its own
 * DSA data directory, disposed afterwards, and hidden-updates.json lives in it.
 */
using System.Text.Json.Nodes;
using DSAClientCore.Controllers;
using DSAClientCore.Models;
using DSARestService;
using Intel.DSA.CommonCore.Rules.Enums;
using Newtonsoft.Json;
using Xunit;

namespace DSA.Tests.Updates
{
    /// <summary>
    /// The updates and messages the user hides, as the REST routes update/sethiddenstatus and
    /// message/sethiddenstatus hide and show them (the listener passes the request's body as it
    /// came), and as the scans then read them: HiddenUpdatesController and
    /// HiddenMessagesController over their files in a DSA data directory of each test's own.
    /// </summary>
    [Collection("Registry")]
    public class HiddenUpdatesControllerTests : IDisposable
    {
        /// <summary>
        /// One per test case; hidden-updates.json is written in its DataFolder.
        /// </summary>
        private readonly DsaDataDirectory _data = new DsaDataDirectory();

        public void Dispose()
        {
            _data.Dispose();
        }

        [Theory]
        [InlineData("Week", 0, 7)]
        [InlineData("Month", 1, 0)]
        [InlineData("1", 0, 7)]
        [InlineData("Forever", 0, 0)]
        public void AnUpdateIsHiddenForItsDuration(string duration, int months, int days)
        {
            // Taken before the request, so this and the time after reading bound the expected
            // HiddenUntil.
            DateTime before = DateTime.UtcNow;
            var answer = (Dictionary<string, object>)SetHidden("update", new { UpdateId = 101, Hidden = true, Duration = duration }).Data;

            HiddenUpdateConfig hidden = Assert.Single(new HiddenUpdatesController().GetAndRefreshHiddenUpdates());
            Assert.Equal(true, answer["Success"]);
            Assert.Equal(0, answer["ErrorCode"]);
            // The answer's HiddenUntil is non-empty even for Forever, where the stored value is
            // null.
            Assert.NotEqual(string.Empty, answer["HiddenUntil"]);
            Assert.Equal("101", hidden.Id);
            if (months == 0 && days == 0)
            {
                Assert.Null(hidden.HiddenUntil);
            }
            else
            {
                // Week and "1" both give seven days, and Month gives one month. For a week, the
                // stored end must lie between before plus 7 days and now plus 7 days.
                Assert.InRange(hidden.HiddenUntil!.Value, before.AddMonths(months).AddDays(days), DateTime.UtcNow.AddMonths(months).AddDays(days));
            }
        }

        [Theory]
        [InlineData("101", "False", "Week", 0, false)]
        [InlineData("101", "True", "Forever", 0, true)]
        [InlineData("102", "False", "Week", 2, true)]
        [InlineData("update", "True", "Week", 1, true)]
        [InlineData("101", "maybe", "Week", 1, true)]
        [InlineData("101", "True", "Year", 3, true)]
        [InlineData("101", "True", "7", 3, true)]
        public void ChangesToTheHiddenUpdatesAnswerTheirErrorCode(string updateId, string hide, string duration, int errorCode, bool stillHidden)
        {
            // Update 101 is hidden for a week first, so each case changes an existing hide.
            SetHidden("update", new { UpdateId = 101, Hidden = true, Duration = "Week" });

            // Codes by case: showing 101 or hiding it again Forever answers 0, and showing 102,
            // which is not hidden, answers 2. A non-numeric id or a Hidden of "maybe" answers 1,
            // and a duration of Year or "7" answers 3. Only the first case leaves 101 shown.
            var answer = (Dictionary<string, object>)SetHidden("update", new { UpdateId = updateId, Hidden = hide, Duration = duration }).Data;

            Assert.Equal(errorCode, answer["ErrorCode"]);
            // Success is true exactly when the code is 0.
            Assert.Equal(errorCode == 0, answer["Success"]);
            Assert.Equal(stillHidden, new HiddenUpdatesController().GetAndRefreshHiddenUpdates().Any(h => h.Id == "101"));
        }

        [Fact]
        public void AnExpiredHideNoLongerCounts()
        {
            SetHidden("update", new { UpdateId = 101, Hidden = true, Duration = "Week" });
            string file = Path.Combine(_data.DataFolder, "hidden-updates.json");
            JsonArray hidden = JsonNode.Parse(File.ReadAllText(file))!.AsArray();
            // Moves the only stored hide one minute into the past.
            hidden[0]!["HiddenUntil"] = DateTime.UtcNow.AddMinutes(-1);
            File.WriteAllText(file, hidden.ToJsonString());

            // Reading drops the expired entry and rewrites the file, which then holds an empty
            // array.
            List<HiddenUpdateConfig> read = new HiddenUpdatesController().GetAndRefreshHiddenUpdates();
            var showAgain = (Dictionary<string, object>)SetHidden("update", new { UpdateId = 101, Hidden = false, Duration = "Week" }).Data;

            Assert.Empty(read);
            Assert.Equal("[]", JsonNode.Parse(File.ReadAllText(file))!.ToJsonString());
            // Showing an update that is no longer hidden answers 2, the same as one that was never
            // hidden.
            Assert.Equal(2, showAgain["ErrorCode"]);
        }

        [Theory]
        [InlineData("ArcResizableBarNotEnabled", 0)]
        [InlineData("1002", 0)]
        [InlineData("1234", 1)]
        [InlineData("Banner", 1)]
        public void OnlyAKnownMessageIsHidden(string messageId, int errorCode)
        {
            // A message id counts by member name or by its number, as "1002" does for
            // ArcResizableBarNotEnabled. An unknown number or name answers 1 and hides nothing.
            var answer = (Dictionary<string, object>)SetHidden("message", new { MessageId = messageId, Hidden = true, Duration = "Week" }).Data;

            Assert.Equal(errorCode, answer["ErrorCode"]);
            Assert.Equal(errorCode == 0 ? new[] { MessageIds.ArcResizableBarNotEnabled } : Array.Empty<MessageIds>(),
                new HiddenMessagesController().GetAndRefreshHiddenMessages().Select(h => h.Id));
        }

        /// <summary>
        /// The POST of &lt;kind&gt;/sethiddenstatus with the body, as the listener makes it, to
        /// a dispatcher of its own.
        /// </summary>
        private static ApiResponse SetHidden(string kind, object body)
        {
            var method = new BaseApiMethod { Version = "v1.0", Method = kind + "/sethiddenstatus", HttpMethod = "POST" };
            // The body travels as serialized JSON under the __requestbody parameter; string fields
            // such as Hidden = "False" go through as strings.
            method.Parameters["__requestbody"] = JsonConvert.SerializeObject(body);
            // Dispatch is asynchronous, and the test blocks on its result.
            ApiResponse response = new Dispatcher().Dispatch(method).GetAwaiter().GetResult();
            // The status is 200 for every call here, failed changes included; the failure is
            // reported in the answer's Data.
            Assert.Equal(200, response.StatusCode);
            return response;
        }
    }
}
