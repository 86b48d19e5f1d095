/*
 * Checks the v1 and v3 insights routes through the shared Platform against the same seed as the
 * analytics tests. The v1 answers mostly return bare lists or stat blocks. The v3 answers take a
 * tenantId and wrap their results in named fields such as agents, bookmarks and outcomes. The last
 * test also checks that an unknown call answers 404.
 */
using System.Net;

namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>api/v1/insights and api/v3/insights through the gateway example and the server stand-in.</summary>
[Collection(nameof(Platform))]
public class InsightsTests(Platform platform)
{
    /// <summary>
    /// The insights routes take from and to rather than startDate and endDate; the period is the
    /// same, giving the same 4 calls.
    /// </summary>
    private const string March2To3 = "from=2026-03-02&to=2026-03-03";

    [Fact]
    public async Task Team_wallboard_stats()
    {
        var stats = (await platform.Data($"api/v1/insights/team/call?teamId=tm1&{March2To3}"))["callStats"]!;

        // The average of 45 is 180 seconds over 4 calls; failed calls count 2, where the analytics
        // outcomes list 1 Failed and 1 Missed.
        Assert.Equal((4, 2, 180, 45), (stats["totalCalls"].Int(), stats["failedCalls"].Int(), stats["totalTimeInSeconds"].Int(), stats["averageTimeInSeconds"].Int()));
    }

    [Fact]
    public async Task Agent_call_stats_per_agent_of_the_team()
    {
        var agents = await platform.Data($"api/v1/insights/user/call?teamId=tm1&{March2To3}");

        // Agents are expected in this order with their names; their totals of 3 and 1 add up to
        // the team's 4.
        Assert.Equal([("a1", "Ann Smith", 3), ("a2", "Bob Jones", 1)], agents.Items().Select(a => (a["userId"].Text(), a["username"].Text(), a["callStats"]!["totalCalls"].Int())));
    }

    [Fact]
    public async Task Availability_is_the_time_in_each_status_within_the_period()
    {
        // from and to set to the same day still give a non-empty period.
        var user = Assert.Single((await platform.Data("api/v1/insights/user/availability?userIds=a1&from=2026-03-02&to=2026-03-02")).Items());

        Assert.Equal((54000.0, 3600.0), (user["statusDurations"]!["Available"].Number(), user["statusDurations"]!["Busy"].Number()));
    }

    [Fact]
    public async Task Contact_insights_from_each_contacts_calls()
    {
        // Repeating contactIds sends several ids; the answer must keep the requested order, so
        // index 0 is k1.
        var contacts = (await platform.Data("api/v1/insights/contact?contactIds=k1&contactIds=k3")).Items().ToList();
        var k1 = contacts[0];

        Assert.Equal(["k1", "k3"], contacts.Select(c => c["contactId"].Text()));
        // The 3 calls split into 2 successful and 1 failed.
        Assert.Equal((3, 2, 1, 320), (k1["totalNoOfCalls"].Int(), k1["noOfSuccessCalls"].Int(), k1["noOfFailedCalls"].Int(), k1["totalCallLengthInSeconds"].Int()));
        // The last call was missed, and the run of failed calls at the end counts 1.
        Assert.Equal(("Missed", 1, 120), (k1["lastCallStatus"].Text(), k1["continuosFailedCallsCount"].Int(), k1["totalCallRecordingLengthInSeconds"].Int()));
    }

    [Fact]
    public async Task Contact_insight_of_one_contact()
    {
        // The path form asks for one contact but still answers with a list.
        var contact = Assert.Single((await platform.Data("api/v1/insights/contact/k3")).Items());

        Assert.Equal(("k3", 1, 60), (contact["contactId"].Text(), contact["totalNoOfCalls"].Int(), contact["totalCallLengthInSeconds"].Int()));
    }

    [Fact]
    public async Task Trending_bookmarks_by_how_often_they_were_set()
    {
        var bookmarks = await platform.Data($"api/v1/insights/bookmarks?{March2To3}");

        // Bookmarks are expected by how often they were set, most first.
        Assert.Equal([("Pricing", 2), ("Objection", 1)], bookmarks.Items().Select(b => (b["name"].Text(), b["count"].Int())));
    }

    [Fact]
    public async Task Team_call_insight_with_top_performer_and_daily_trend()
    {
        var data = await platform.Data($"api/v3/insights/team/call?tenantId=ta&teamId=tm1&{March2To3}");

        // a1 is the top performer, matching its 3 of the 4 calls in the v1 agent stats.
        Assert.Equal((4, 2, "a1"), (data["callStats"]!["totalCalls"].Int(), data["activeUsers"].Int(), data["topPerformerUserId"].Text()));
        Assert.Equal([2, 2], data["dailyTrend"].Items().Select(d => d["totalCalls"].Int()));
    }

    [Fact]
    public async Task Agent_call_insight_follows_the_call_direction()
    {
        // With the outbound filter each agent has one call.
        var agents = (await platform.Data($"api/v3/insights/user/call?tenantId=ta&teamId=tm1&{March2To3}&callDirection=Outbound"))["agents"];

        Assert.Equal([("a1", 1), ("a2", 1)], agents.Items().Select(a => (a["userId"].Text(), a["callStats"]!["totalCalls"].Int())));
    }

    [Fact]
    public async Task Agent_availability_insight_only_for_the_users_asked()
    {
        // Only a2 was asked, so Assert.Single also proves a1 is left out.
        var agent = Assert.Single((await platform.Data("api/v3/insights/user/availability?tenantId=ta&userIds=a2&from=2026-03-02&to=2026-03-02"))["agents"].Items());

        Assert.Equal(("a2", 3600, 50400.0, 1), (agent["userId"].Text(), agent["activeTimeSeconds"].Int(), agent["statusDurations"]!["Offline"].Number(), agent["callStats"]!["totalCalls"].Int()));
    }

    [Fact]
    public async Task Bookmarks_insight_keeps_the_top_limit()
    {
        // limit=1 keeps a single template; its 2 triggers fall in 2 distinct calls, one from each
        // channel.
        var bookmark = Assert.Single((await platform.Data("api/v3/insights/bookmarks?tenantId=ta&limit=1"))["bookmarks"].Items());

        Assert.Equal(("tpl-x", 2, 2, 1, 1), (bookmark["id"].Text(), bookmark["triggerCount"].Int(), bookmark["uniqueCallCount"].Int(), bookmark["agentChannelCount"].Int(), bookmark["customerChannelCount"].Int()));
    }

    [Fact]
    public async Task Call_outcomes_insight()
    {
        // First is taken as Connected, so the server must list it first; it holds 2 of the 4 calls
        // (50%), split into 1 inbound and 1 outbound.
        var connected = (await platform.Data($"api/v3/insights/call-outcomes?tenantId=ta&{March2To3}"))["outcomes"].Items().First();

        Assert.Equal(("Connected", 2, 50.0, 180, 1, 1), (connected["callOutcome"].Text(), connected["callCount"].Int(), connected["percentage"].Number(),
            connected["totalCallDurationSeconds"].Int(), connected["inboundCalls"].Int(), connected["outboundCalls"].Int()));
    }

    [Fact]
    public async Task Tenant_platform_usage_series_endpoints_and_users()
    {
        var data = await platform.Data("api/v3/insights/tenant/platform-usage?tenantId=ta");

        // Series points are compared in order; their request counts of 2 and 1 add up to the 3
        // actions split among the users below.
        Assert.Equal([(2, 1, 100), (1, 0, 100)], data["series"].Items().Select(p => (p["requestCount"].Int(), p["errorCount"].Int(), p["avgDurationMs"].Int())));
        Assert.Equal([("ViewAnalytics", 2), ("ViewInsights", 1)], data["topEndpoints"].Items().Select(e => (e["actionKey"].Text(), e["requestCount"].Int())));
        Assert.Equal([("a1", 2, 1), ("a2", 1, 1)], data["users"].Items().Select(u => (u["userId"].Text(), u["totalActions"].Int(), u["callLogViewCount"].Int())));
    }

    [Fact]
    public async Task User_platform_usage_of_one_user()
    {
        // userIds picks one user, and the answer is that user's own object rather than a list.
        var data = await platform.Data("api/v3/insights/user/platform-usage?tenantId=ta&userIds=a2");

        Assert.Equal("a2", data["userId"].Text());
        Assert.Equal([("ViewAnalytics", 1, 100)], data["topEndpoints"].Items().Select(e => (e["actionKey"].Text(), e["requestCount"].Int(), e["totalDurationMs"].Int())));
    }

    [Fact]
    public async Task Tenant_user_activity_per_user()
    {
        var users = (await platform.Data("api/v3/insights/tenant/user-activity?tenantId=ta&from=2026-03-02&to=2026-03-04"))["users"].Items().ToList();

        // Calls, call-log views and platform actions are joined per user; a1's 2 actions include 1
        // ViewInsights.
        Assert.Equal([("a1", 3, 1, 2), ("a2", 1, 1, 1)], users.Select(u => (u["userId"].Text(), u["calls"]!["totalCalls"].Int(), u["callLogViewCount"].Int(), u["totalPlatformActions"].Int())));
        Assert.Equal(1, users[0]["platformUsageByAction"]!["ViewInsights"].Int());
    }

    [Fact]
    public async Task Call_view_stats_count_the_views_and_an_unknown_call_is_not_found()
    {
        // TestSeed.C1 is a call id from the seed; the one-day from and to limit the series but not
        // lifetimeViewCount, which counts 2 while the series holds 1.
        var data = await platform.Data($"api/v3/insights/call/{TestSeed.C1}/view-stats?tenantId=ta&from=2026-03-03&to=2026-03-03");

        Assert.Equal(2, data["lifetimeViewCount"].Int());
        Assert.Equal([1], data["series"].Items().Select(p => p["requestCount"].Int()));
        // A fresh Guid matches no call, so the route must answer 404; Answer checks the status and
        // its result is discarded.
        await Platform.Answer(await platform.Client.GetAsync($"api/v3/insights/call/{Guid.NewGuid()}/view-stats?tenantId=ta"), HttpStatusCode.NotFound);
    }
}
