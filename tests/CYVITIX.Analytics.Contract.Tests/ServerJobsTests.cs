/*
 * Integration tests that drive the running services over HTTP through the shared Platform fixture.
 * The fixture supplies an authenticated client, a gateway for anonymous and API-key clients, the
 * server's service container, and a list of webhook bodies the server posted. Each call checks its
 * status through Platform.Answer and reads the payload under "data". Several expectations come
 * from the seeded records in TestSeed, and tests that clear Posted rely on that list being shared
 * state.
 */
using System.Net;
using System.Net.Http.Json;
using CYVITIX.Analytics.Contract.Models.Alerts;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Services.Discovery;
using Microsoft.Extensions.DependencyInjection;

namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>
/// Every test class in the Platform collection shares one fixture instance, and xUnit does not run
/// them in parallel, so state such as Posted and the app versions created here persists between
/// tests.
/// </summary>
[Collection(nameof(Platform))]
public class ServerJobsTests(Platform platform)
{
    /// <summary>
    /// The fixture's default client, used for the admin endpoints. Anonymous and API-key calls
    /// build their own clients.
    /// </summary>
    private readonly HttpClient _client = platform.Client;

    [Fact]
    public async Task App_versions_are_created_read_listed_updated_and_deleted()
    {
        var created = (await Platform.Answer(await _client.PostAsJsonAsync("api/v1/appversion", new { version = "31.0.0", minimumVersion = "31.0.0", isActive = false }), HttpStatusCode.OK))["data"]!;
        var id = created["id"]!.GetValue<Guid>();

        var read = await platform.Data($"api/v1/appversion/{id}");
        Assert.Equal(("31.0.0", false), (read["version"]!.GetValue<string>(), read["isActive"]!.GetValue<bool>()));
        // The version was created inactive, so a check from a low version must not report it as
        // the latest. The null-conditional read allows latestVersion to be absent.
        var check = (await Platform.Answer(await _client.GetAsync("api/v1/appversion/check?currentVersion=2.1.0"), HttpStatusCode.OK))["data"]!;
        Assert.NotEqual("31.0.0", check["latestVersion"]?.GetValue<string>());
        Assert.Contains((await platform.Data("api/v1/appversion")).AsArray(), v => v!["id"]!.GetValue<Guid>() == id);
        // The update body omits minimumVersion. The response is expected to carry the new version
        // and a non-null modifiedDate.
        var updated = await Platform.Answer(await _client.PutAsJsonAsync($"api/v1/appversion/{id}", new { version = "3.2.0", isActive = false }), HttpStatusCode.OK);
        Assert.Equal("3.2.0", updated["data"]!["version"]!.GetValue<string>());
        Assert.NotNull(updated["data"]!["modifiedDate"]!.GetValue<DateTime?>());
        await Platform.Answer(await _client.DeleteAsync($"api/v1/appversion/{id}"), HttpStatusCode.OK);
        // After the delete, the same id must answer 404.
        await Platform.Answer(await _client.GetAsync($"api/v1/appversion/{id}"), HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Version_check_forces_an_update_below_the_minimum()
    {
        // isActive is omitted. Because the check below reports this version as latest, a version
        // posted without the flag counts as active.
        await Platform.Answer(await _client.PostAsJsonAsync("api/v1/appversion", new { version = "9.5.0", minimumVersion = "9.0.0", storeUrl = "https://store.test/app" }), HttpStatusCode.OK);
        // Sent without authentication, so the check endpoint is expected to answer anonymous
        // clients.
        var anonymous = platform.Gateway.CreateClient();

        async Task<(bool Force, bool Optional)> Check(string version)
        {
            var data = (await Platform.Answer(await anonymous.GetAsync($"api/v1/appversion/check?currentVersion={version}"), HttpStatusCode.OK))["data"]!;
            Assert.Equal(("9.5.0", "https://store.test/app"), (data["latestVersion"]!.GetValue<string>(), data["storeUrl"]!.GetValue<string>()));
            return (data["forceUpdate"]!.GetValue<bool>(), data["optionalUpdate"]!.GetValue<bool>());
        }

        // "8.9" is below the minimum 9.0.0, so the update is forced and not merely optional. This
        // also shows that a two-part version compares against three-part ones.
        Assert.Equal((true, false), await Check("8.9"));
    }

    [Fact]
    public async Task Client_logs_reach_the_server()
    {
        var logs = new[] { new { level = "error", message = "dial failed", screen = "Dialer" } };

        await Platform.Answer(await _client.PostAsJsonAsync("api/v1/insights/client-logs", logs), HttpStatusCode.OK);

        // The assertion reads the in-memory ClientLogs of the InsightsService resolved from the
        // server container. It works only if that instance is the one that handled the request.
        Assert.Contains(platform.Server.Services.GetRequiredService<InsightsService>().ClientLogs, l => l.Message == "dial failed" && l.Screen == "Dialer");
    }

    [Fact]
    public async Task Backfill_aggregates_each_day_and_status_follows_it()
    {
        // Before any backfill, the second day of the range has no job for tenant "ta".
        Assert.Equal("NotStarted", await Status("2026-03-03"));

        // The range is inclusive at both ends, so two days are expected to succeed.
        var backfill = (await Platform.Answer(await _client.PostAsJsonAsync("api/v1/aggregationadmin/backfill",
            new { tenantCode = "ta", fromDate = "2026-03-02", toDate = "2026-03-03" }), HttpStatusCode.OK))["data"]!;
        var day = await platform.Data("api/v1/aggregationadmin/status?tenantCode=ta&date=2026-03-03");

        Assert.Equal((2, 0), (backfill["daysSucceeded"]!.GetValue<int>(), backfill["daysFailed"]!.GetValue<int>()));
        Assert.Equal("Completed", await Status("2026-03-03"));
        // The bookmark count of 2 matches the two seeded bookmarks created on that day, both on
        // the fourth call.
        Assert.Equal((2, 1, 2), (day["tenantUsageCount"]!.GetValue<int>(), day["userUsageCount"]!.GetValue<int>(), day["bookmarkUsageCount"]!.GetValue<int>()));
    }

    /// <summary>
    /// Converts the numeric status from the endpoint into its AggregationJobStatusType name, so the
    /// tests compare enum member names; renaming a member breaks them.
    /// </summary>
    private async Task<string> Status(string date) =>
        ((Models.Aggregation.AggregationJobStatusType)(await platform.Data($"api/v1/aggregationadmin/status?tenantCode=ta&date={date}"))["status"]!.GetValue<int>()).ToString();

    [Fact]
    public async Task Download_search_maps_the_matching_calls()
    {
        // Of agent a1's seeded calls (c1, c3, c4, c7), only c1 is outbound, so exactly one row is
        // expected.
        var outbound = (await Platform.Answer(await platform.ApiKeyClient("test-key").PostAsJsonAsync("api/v1/datadownload/search",
            new { agents = new[] { "a1" }, callDirections = new[] { "outbound" } }), HttpStatusCode.OK))["data"]!.AsArray();

        var c1 = Assert.Single(outbound)!;
        // The agent name joins the user's names, the summary comes from the call's summary JSON,
        // and the contact name and reference come from the seeded Contact's names and RemoteId.
        Assert.Equal(("Ann Smith", "Agreed a renewal", "Dee Fox", "crm-k1"), (c1["agentName"]!.GetValue<string>(), c1["summary"]!.GetValue<string>(), c1["contactName"]!.GetValue<string>(), c1["contactReference"]!.GetValue<string>()));
    }

    [Fact]
    public async Task Call_logs_are_the_calls_of_the_period()
    {
        // Tenant ta has c1 to c4 in the two days, and the newest is c4. With newest-first order,
        // offset 1 skips c4 and leaves c3, c2, c1, which also shows that the whole last day is
        // included.
        var rows = (await Platform.Answer(await platform.ApiKeyClient("test-key").PostAsJsonAsync("api/v1/datadownload/call-logs",
            new { from = "2026-03-02", to = "2026-03-03", limit = 10, offset = 1 }), HttpStatusCode.OK))["data"]!.AsArray();

        Assert.Equal(["0b0e0c9a-0000-4000-8000-000000000003", "0b0e0c9a-0000-4000-8000-000000000002", "0b0e0c9a-0000-4000-8000-000000000001"], rows.Select(r => r!["callRecordId"]!.GetValue<string>()));
        // rows[1] is c2, so its agent and customer number come from that record.
        Assert.Equal(("Bob Jones", "+14155550100"), (rows[1]!["agentName"]!.GetValue<string>(), rows[1]!["contactPhoneNumber"]!.GetValue<string>()));
    }

    [Fact]
    public async Task Only_a_signed_error_level_twilio_alert_is_posted_to_the_webhook()
    {
        var payload = """{"resource_sid":"CA77","error_code":"11200","more_info":{"Msg":"HTTP retrieval failure"}}""";
        var anonymous = platform.Gateway.CreateClient();
        const string route = "api/v1/analytics/twilioalert?accountName=acme";
        // Builds a form post. When it is signed, the signature covers the client's base address
        // plus the route, the form pairs and the token the fixture configures.
        HttpRequestMessage Alert(string level, bool signed)
        {
            var form = new Dictionary<string, string> { ["Level"] = level, ["Payload"] = payload, ["Sid"] = "NO1", ["AccountSid"] = "AC9" };
            var request = new HttpRequestMessage(HttpMethod.Post, route) { Content = new FormUrlEncodedContent(form) };
            if (signed) request.Headers.Add("X-Twilio-Signature", Platform.TwilioSignature(anonymous.BaseAddress + route, form, "test-twilio-token"));
            return request;
        }
        // Clearing the shared list first makes the count below reflect only this test's posts.
        platform.Posted.Clear();

        // An unsigned alert is refused with 403 even at ERROR level.
        await Platform.Answer(await anonymous.SendAsync(Alert("ERROR", signed: false)), HttpStatusCode.Forbidden);
        // A signed alert below ERROR is accepted but posts nothing to the webhook.
        await Platform.Answer(await anonymous.SendAsync(Alert("WARNING", signed: true)), HttpStatusCode.OK);
        Assert.Empty(platform.Posted);
        await Platform.Answer(await anonymous.SendAsync(Alert("ERROR", signed: true)), HttpStatusCode.OK);

        // Exactly one post is expected. Its text must include the account name from the query, the
        // AccountSid, and the error code, message and resource sid taken from the JSON Payload.
        var text = Newtonsoft.Json.JsonConvert.DeserializeObject<AlertMessage>(Assert.Single(platform.Posted))!.text;
        Assert.All(["acme", "AC9", "11200", "HTTP retrieval failure", "CA77"], part => Assert.Contains(part, text));
    }

    [Fact]
    public async Task A_slack_alert_requested_through_the_discoverable_client_is_posted()
    {
        // The client is obtained through IDiscoverableService from the gateway's container, not by
        // building the service directly.
        var service = await platform.Gateway.Services.GetRequiredService<IDiscoverableService<IAnalyticsService>>().GetServiceAsync();
        platform.Posted.Clear();

        var response = await service.GetSlackMessagePostRequest(new SlackAlertRequest { Level = "WARN", Message = "Queue is long", Payload = "12 waiting" });

        Assert.Null(response.Error);
        // The expected text is the level in brackets, the message, a newline, then the payload.
        Assert.Equal("[WARN] Queue is long\n12 waiting", Newtonsoft.Json.JsonConvert.DeserializeObject<SlackMessage>(Assert.Single(platform.Posted))!.text);
    }

    [Fact]
    public async Task Downloads_need_a_listed_api_key()
    {
        // The body is empty, and the expected 401 shows that an unlisted key is rejected
        // regardless of the request content.
        await Platform.Answer(await platform.ApiKeyClient("not-listed").PostAsJsonAsync("api/v1/datadownload/search", new { }), HttpStatusCode.Unauthorized);
    }
}
