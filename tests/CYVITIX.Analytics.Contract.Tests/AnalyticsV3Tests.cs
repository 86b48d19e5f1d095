/*
 * Checks the v3 analytics routes through the same shared Platform. The v3 answers add the tenant,
 * the resolved period and a metrics block on top of the v2 shapes. The month-over-month theory
 * covers both an explicit previous month and the roll back from the first month of the year.
 */
namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>api/v3/analytics through the gateway example and the server stand-in.</summary>
[Collection(nameof(Platform))]
public class AnalyticsV3Tests(Platform platform)
{
    /// <summary>
    /// Same period as the v2 tests, so the v3 totals are checked against the same 4 calls.
    /// </summary>
    private const string March2To3 = "tenantId=ta&startDate=2026-03-02&endDate=2026-03-03";

    [Fact]
    public async Task Daily_summary_names_the_tenant_and_the_resolved_period()
    {
        var data = await platform.Data($"api/v3/analytics/daily-summary?{March2To3}");

        // The answer's to lies one day after the requested endDate.
        Assert.Equal(("ta", new DateTime(2026, 3, 2), new DateTime(2026, 3, 4)), (data["tenantId"].Text(), data["from"]!.GetValue<DateTime>(), data["to"]!.GetValue<DateTime>()));
        Assert.Equal((4, 45.0, 50.0), (data["totalCalls"].Int(), data["averageDuration"].Number(), data["successRate"].Number()));
        // The metrics block repeats the top-level total of 4.
        Assert.Equal(4, data["metrics"]!["totalCalls"].Int());
    }

    [Fact]
    public async Task Call_volume_trends_are_enriched_per_day()
    {
        var data = await platform.Data($"api/v3/analytics/call-volume-trends?{March2To3}");

        // Each day splits its 2 calls into 1 successful and 1 failed; inbound counts go 0 then 2,
        // and durations 120 and 60 sum to the v2 talk time of 180.
        Assert.Equal([("2026-03-02", 2, 1, 1, 0, 120, 2), ("2026-03-03", 2, 1, 1, 2, 60, 1)], data["enrichedTrends"].Items().Select(t =>
            (t["date"].Text(), t["calls"].Int(), t["successfulCalls"].Int(), t["failedCalls"].Int(), t["inboundCalls"].Int(), t["totalCallDurationSeconds"].Int(), t["activeUsers"].Int())));
        // The v2-style trend list is still returned alongside the enriched one.
        Assert.Equal(2, data["callVolumeTrends"]!.AsArray().Count);
    }

    [Fact]
    public async Task Call_distribution_groups_by_direction_by_default()
    {
        var data = await platform.Data($"api/v3/analytics/call-distribution?{March2To3}");

        // With no distributionType the v3 route groups by direction, where v2 groups by medium.
        Assert.Equal(["Inbound", "Outbound"], Assert.Single(data["distributions"].Items())["distributions"].Items().Select(d => d["type"].Text()));
        Assert.Equal(4, data["metrics"]!["totalCalls"].Int());
    }

    [Fact]
    public async Task Call_outcomes_with_the_period_metrics()
    {
        var data = await platform.Data($"api/v3/analytics/call-outcomes?{March2To3}");

        // Sorted with Order so only the set of outcome names is checked.
        Assert.Equal(["Connected", "Failed", "Missed"], data["callOutcomes"].Items().Select(o => o["outcome"].Text()).Order());
        // Success rate 50 matches 2 connected calls out of 4.
        Assert.Equal((50.0, 1), (data["metrics"]!["successRate"].Number(), data["metrics"]!["missedInboundCalls"].Int()));
    }

    /// <summary>
    /// The first case compares month 3 with month 1 of the same year; the second has
    /// previousMonth=12 with currentMonth=1 and expects the previous year's December, whose average
    /// duration of 200 matches the v2 test.
    /// </summary>
    [Theory]
    [InlineData("currentMonth=3&currentYear=2026&previousMonth=1", 4, 1, 100.0)]
    [InlineData("currentMonth=1&currentYear=2026&previousMonth=12", 1, 1, 200.0)]
    public async Task Month_over_month_rolls_the_year_back_only_from_january(string query, int current, int previous, double previousAverageDuration)
    {
        var comparisons = (await platform.Data($"api/v3/analytics/month-over-month?tenantId=ta&{query}"))["comparisons"]!.AsArray();
        // Only the first two comparisons are read, by index, so the server must list TotalCalls
        // before AverageDuration.
        var (totals, duration) = (comparisons[0]!, comparisons[1]!);

        // Counts come through the same numeric fields as the duration row, so they are read with
        // Number and cast to int.
        Assert.Equal(("TotalCalls", current, previous), (totals["metric"].Text(), (int)totals["currentMonth"].Number(), (int)totals["previousMonth"].Number()));
        Assert.Equal(("AverageDuration", previousAverageDuration), (duration["metric"].Text(), duration["previousMonth"].Number()));
    }

    [Fact]
    public async Task Tenant_stats_with_the_last_30_days()
    {
        var data = await platform.Data("api/v3/analytics/tenant-stats?tenantId=ta");

        // Tenant ta has 2 users and 2 numbers, of which 1 of each is active.
        Assert.Equal((1, 1, 2, 1, 2, 1), (data["total"].Int(), data["active"].Int(), data["users"].Int(), data["activeUsers"].Int(), data["numbers"].Int(), data["activeNumbers"].Int()));
        Assert.Equal((1, 90), (data["last30DaysMetrics"]!["totalCalls"].Int(), data["last30DaysMetrics"]!["totalCallDurationSeconds"].Int()));
    }

    [Fact]
    public async Task Platform_usage_ranks_the_top_tenants_with_their_days()
    {
        // top=1 keeps only one tenant in tenants, while activeTenantCount, totals and mediums
        // still cover both tenants: 5 calls in all against ta's 4.
        var top = await platform.Data("api/v3/analytics/platform/usage?startDate=2026-03-02&endDate=2026-03-04&top=1&includeDaily=true");

        Assert.Equal((2, 5, 0), (top["activeTenantCount"].Int(), top["totals"]!["totalCalls"].Int(), top["previousTotals"]!["totalCalls"].Int()));
        var ta = Assert.Single(top["tenants"].Items());
        Assert.Equal(("ta", 4, 2, 2), (ta["tenantCode"].Text(), ta["metrics"]!["totalCalls"].Int(), ta["peakActiveUsers"].Int(), ta["activeDays"].Int()));
        // includeDaily=true adds the per-day list; its durations 120 and 60 match the v3 enriched
        // trends.
        Assert.Equal([("2026-03-02", 2, 120), ("2026-03-03", 2, 60)], ta["daily"].Items().Select(d => (d["date"].Text(), d["calls"].Int(), d["durationSeconds"].Int())));
        Assert.Equal([("Phone", 4), ("App", 1)], top["mediums"].Items().Select(m => (m["medium"].Text(), m["calls"].Int())));
        // The series has 3 points, though ta's daily list has only 2.
        Assert.Equal(3, top["series"]!.AsArray().Count);
    }
}
