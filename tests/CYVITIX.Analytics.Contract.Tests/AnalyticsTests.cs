/*
 * Checks the v1 and v2 analytics routes end to end. Each test sends a request through the shared
 * Platform's signed-in gateway client, which passes it on to the analytics server running over the
 * seed. The test then compares fields of the answer's data with fixed expected figures. Most
 * assertions pack several fields into one tuple, so a single failure message shows them all at
 * once.
 */
using System.Net;
using System.Net.Http.Json;

namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>api/v1/analytics and api/v2/analytics through the gateway example and the server stand-in.</summary>
[Collection(nameof(Platform))]
public class AnalyticsTests(Platform platform)
{
    /// <summary>
    /// The period query shared by the v2 tests below, so their totals describe the same calls: the
    /// summary's 4 calls match the 2 + 1 + 1 outcome counts.
    /// </summary>
    private const string March2To3 = "tenantId=ta&startDate=2026-03-02&endDate=2026-03-03";

    /// <summary>
    /// Reads the five call figures of one team, average or user node in a fixed order so they
    /// compare as one tuple; a missing field throws instead of reading as zero.
    /// </summary>
    private static (double, double, double, double, double) Figures(System.Text.Json.Nodes.JsonNode? f) =>
        (f!["leads"].Number(), f["callsMade"].Number(), f["failedCalls"].Number(), f["callsLanded"].Number(), f["opportunities"].Number());

    [Fact]
    public async Task Campaign_figures_for_the_team_per_user_and_for_the_user()
    {
        var data = await platform.Data("api/v1/analytics/campaigns?campaignId=cp&userId=a1");

        Assert.Equal((2, 2, 1, 1, 1), Figures(data["team"]));
        // The expected team average is exactly half of each team figure.
        Assert.Equal((1, 1, 0.5, 0.5, 0.5), Figures(data["teamAverage"]));
        Assert.Equal((1, 1, 0, 1, 1), Figures(data["user"]));
    }

    [Fact]
    public async Task Team_stats_follow_the_body_period_and_filters()
    {
        // The period, user and direction filter travel in the JSON body rather than the query;
        // with only inbound calls the team still has 2 calls while the user node is expected to be
        // all zeros.
        var response = await platform.Client.PostAsJsonAsync("api/v1/analytics/teams/tm1",
            new { userId = "a2", from = "2026-03-02", to = "2026-03-03", callDirections = new[] { "Inbound" } });
        // A POST cannot go through Data, so Answer is called directly; the payload still sits
        // under data.
        var data = (await Platform.Answer(response, HttpStatusCode.OK))["data"]!;

        Assert.Equal((2, 2, 1, 1, 0), Figures(data["team"]));
        Assert.Equal((1, 1, 0.5, 0.5, 0), Figures(data["teamAverage"]));
        Assert.Equal((0, 0, 0, 0, 0), Figures(data["user"]));
    }

    [Fact]
    public async Task User_stats_count_incoming_outgoing_and_opportunities()
    {
        var data = await platform.Data("api/v1/analytics/users?userId=a1&from=2026-03-01&to=2026-03-31");

        // Incoming and outgoing calls of user a1 over the month add up to 3.
        Assert.Equal((2, 1, 1), (data["incomingCalls"].Int(), data["outgoingCalls"].Int(), data["opportunities"].Int()));
    }

    [Fact]
    public async Task Queue_counts_calls_by_state_with_average_times()
    {
        var data = await platform.Data("api/v1/analytics/queue?teamId=tm1");

        // Totals by state come first, then average times; the answer spells the field
        // avarageTimes, and the test has to use that spelling.
        Assert.Equal((0, 1, 0, 6), (data["total"]!["waiting"].Int(), data["total"]!["onCall"].Int(), data["total"]!["wrapup"].Int(), data["total"]!["completed"].Int()));
        Assert.Equal((60, 85), (data["avarageTimes"]!["onCall"].Int(), data["avarageTimes"]!["completed"].Int()));
    }

    [Fact]
    public async Task Audit_logs_filter_by_user_and_event_type()
    {
        var data = await platform.Data("api/v1/analytics/auditlogs?userId=a1&eventType=login");

        // Both filters apply together, leaving one audit entry.
        Assert.Equal(["au1"], data["data"].Items().Select(e => e["id"].Text()));
    }

    [Fact]
    public async Task Call_usage_sums_a_tenant_month()
    {
        // Assert.Single fails unless the month range yields exactly one yearMonth item.
        var item = Assert.Single((await platform.Data("api/v1/analytics/call-usage?tenantId=ta&from=2026-03-01&to=2026-03-31"))["items"].Items());

        // 3 total minutes is 180 seconds, the same talk time the daily summary reports, and 45 is
        // that over its 4 calls.
        Assert.Equal(("2026-03", 3.0, 3, 2, 45.0), (item["yearMonth"].Text(), item["totalMinutes"].Number(), item["totalBookmarks"].Int(), item["totalTopics"].Int(), item["avgCallDurationSeconds"].Number()));
    }

    [Fact]
    public async Task Daily_summary_of_the_period()
    {
        var data = await platform.Data($"api/v2/analytics/daily-summary?{March2To3}");

        // Success rate 50 is 2 connected calls out of 4, and the average 45 is the 180 seconds of
        // talk time over those 4 calls.
        Assert.Equal((4, 45.0, 50.0, 180.0), (data["totalCalls"].Int(), data["averageDuration"].Number(), data["successRate"].Number(), data["totalTalkTime"].Number()));
        Assert.Equal(["09:00"], data["peakHours"].Items().Select(h => h.Text()));
        // Hourly buckets are compared in answer order; their counts 2, 1 and 1 sum to the 4 total
        // calls.
        Assert.Equal([2, 1, 1], data["hourlyDistribution"].Items().Select(h => h["calls"].Int()));
    }

    [Fact]
    public async Task Call_volume_is_per_day()
    {
        var days = await platform.Data("api/v2/analytics/call-volume-trends?tenantId=ta&startDate=2026-03-02&endDate=2026-03-04");

        // No entry is expected for the end date, so two days come back.
        Assert.Equal([("2026-03-02", 2), ("2026-03-03", 2)], days["callVolumeTrends"].Items().Select(t => (t["date"].Text(), t["calls"].Int())));
    }

    [Fact]
    public async Task Call_distribution_groups_by_medium_unless_told_otherwise()
    {
        // The same period is asked twice: without distributionType the rows are per medium, with
        // numberwise they are per number, and each answer must hold one tenant group.
        var byMedium = Assert.Single((await platform.Data($"api/v2/analytics/call-distribution?{March2To3}"))["distributions"].Items());
        var byNumber = Assert.Single((await platform.Data($"api/v2/analytics/call-distribution?{March2To3}&distributionType=numberwise"))["distributions"].Items());

        Assert.Equal("ta", byMedium["tenantCode"].Text());
        Assert.Equal(["App", "Phone"], byMedium["distributions"].Items().Select(d => d["type"].Text()));
        // Index 1 is Phone because the previous assertion fixed the order App, Phone.
        var phone = byMedium["distributions"]!.AsArray()[1]!;
        Assert.Equal((2, 60.0, 1), (phone["inbound"]!["domestic"].Int(), phone["inbound"]!["domesticDuration"].Number(), phone["outbound"]!["domestic"].Int()));
        // Index 0 is App; its one outbound call is counted as international.
        Assert.Equal(1, byMedium["distributions"]!.AsArray()[0]!["outbound"]!["international"].Int());
        Assert.Equal(["+442000000001", "+442000000002"], byNumber["distributions"].Items().Select(d => d["type"].Text()));
    }

    [Fact]
    public async Task Call_outcomes_count_and_share()
    {
        var data = await platform.Data($"api/v2/analytics/call-outcomes?{March2To3}");

        // The outcomes are sorted by name before comparing, so the server's order does not matter;
        // each percentage is count over the 4 calls, e.g. 1 / 4 = 25.
        Assert.Equal([("Connected", 2, 50.0), ("Failed", 1, 25.0), ("Missed", 1, 25.0)],
            data["callOutcomes"].Items().Select(o => (o["outcome"].Text(), o["count"].Int(), o["percentage"].Number())).OrderBy(o => o.Item1));
    }

    [Fact]
    public async Task Month_over_month_in_january_compares_with_december_of_the_year_before()
    {
        var data = await platform.Data("api/v2/analytics/month-over-month?tenantId=ta&currentMonth=1&currentYear=2026");

        // The change is (current - previous) / previous × 100: an average duration of 100 against
        // 200 gives -50, and equal totals give 0.
        Assert.Equal([("TotalCalls", 1.0, 1.0, 0.0), ("AverageDuration", 100.0, 200.0, -50.0), ("SuccessRate", 100.0, 100.0, 0.0)],
            data["comparisons"].Items().Select(c => (c["metric"].Text(), c["currentMonth"].Number(), c["previousMonth"].Number(), c["changePercentage"].Number())));
    }

    [Fact]
    public async Task Tenant_stats_of_one_tenant()
    {
        var data = await platform.Data("api/v2/analytics/tenant-stats?tenantId=tb");

        Assert.Equal((1, 0, 1, 1, 1, 1),
            (data["total"].Int(), data["active"].Int(), data["users"].Int(), data["activeUsers"].Int(), data["numbers"].Int(), data["activeNumbers"].Int()));
    }

    [Fact]
    public async Task Live_calls_are_the_calls_in_progress_with_their_child_calls()
    {
        var call = Assert.Single((await platform.Data("api/v2/analytics/live-calls?tenantId=ta"))["liveCalls"].Items());

        Assert.Equal(("CA-p4", "+447700000003", "+442000000001"), (call["parentCallSid"].Text(), call["fromNumber"].Text(), call["toNumber"].Text()));
        var child = Assert.Single(call["childCalls"].Items());
        // The one child call must carry exactly two progress events.
        Assert.Equal(("CA-c4", "200", 2), (child["childCallSid"].Text(), child["lastSipResponse"].Text(), child["progressEvents"]!.AsArray().Count));
    }

    [Fact]
    public async Task Online_users_are_those_whose_latest_status_is_not_offline()
    {
        var user = Assert.Single((await platform.Data("api/v2/analytics/online-users?tenantId=ta"))["onlineUsers"].Items());

        // a1 is expected on an active call with two connected clients.
        Assert.Equal(("a1", "Available", true, "0b0e0c9a-0000-4000-8000-000000000004"), (user["id"].Text(), user["statusId"].Text(), user["isAvailable"]!.GetValue<bool>(), user["activeCallId"].Text()));
        Assert.Equal(["Desktop", "Mobile"], user["connectedClients"].Items().Select(c => c["platform"].Text()));
    }

    [Fact]
    public async Task Customer_insights_call_logs_of_a_customer_a_page_at_a_time()
    {
        // limit=1 and offset=1 ask for the second of the customer's calls; the number's plus is
        // sent as %2B, since a raw + in a query reads as a space.
        var data = await platform.Data("api/v2/analytics/customer-insights-call-logs?tenantId=ta&customerNumber=%2B14155550100&limit=1&offset=1");

        Assert.Equal(["0b0e0c9a-0000-4000-8000-000000000002"], data["callLogs"].Items().Select(c => c["callRecordId"].Text()));
        // total counts all 3 matching calls, count only those on this page.
        Assert.Equal((3, 1), (data["pagination"]!["total"].Int(), data["pagination"]!["count"].Int()));
    }
}
