// Stand-in for the analytics server's V3 contract: the V2 figures with the enriched call stats of
// the resolved period, and platform usage over all tenants, all from the seed.
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.AnalyticsV3;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

public class AnalyticsV3Service(Store store) : IAnalyticsV3Service
{
    public Task<DailyCallSummaryV3Response> GetDailyCallSummaryAsync(AnalyticsV3RangeRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var (period, calls) = Range(request);
        var metrics = store.Stats(calls);
        var hours = AnalyticsService.Hourly(calls);
        return new DailyCallSummaryV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            TotalCalls = metrics.TotalCalls,
            AverageDuration = metrics.TotalCalls == 0 ? 0 : Math.Round((double)metrics.TotalCallDurationSeconds / metrics.TotalCalls, 2),
            PeakHours = AnalyticsService.PeakHours(hours),
            SuccessRate = metrics.SuccessRate,
            TotalTalkTime = metrics.TotalCallDurationSeconds,
            HourlyDistribution = hours,
            Metrics = metrics,
        };
    });

    public Task<CallVolumeTrendsV3Response> GetCallVolumeTrendsAsync(AnalyticsV3RangeRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var (period, calls) = Range(request);
        return new CallVolumeTrendsV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            CallVolumeTrends = AnalyticsService.Trends(store, request.TenantId, period),
            EnrichedTrends = calls.GroupBy(c => c.CreatedDate!.Value.Date).OrderBy(d => d.Key).Select(d =>
            {
                var day = store.Stats(d);
                return new CallVolumeTrendV3Item
                {
                    Date = $"{d.Key:yyyy-MM-dd}",
                    Calls = day.TotalCalls,
                    SuccessfulCalls = day.SuccessfulCalls,
                    VoicemailCalls = day.VoicemailCalls,
                    FailedCalls = day.FailedCalls,
                    InboundCalls = day.InboundCalls,
                    OutboundCalls = day.OutboundCalls,
                    TotalCallDurationSeconds = day.TotalCallDurationSeconds,
                    ActiveUsers = d.Select(c => c.UserId).Distinct().Count(),
                };
            }).ToList(),
            Metrics = store.Stats(calls),
        };
    });

    public Task<CallDistributionV3Response> GetCallDistributionAsync(CallDistributionV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var (_, calls) = Range(request);
        return new CallDistributionV3Response { Distributions = AnalyticsService.Distributions(store, calls, request.DistributionType), Metrics = store.Stats(calls) };
    });

    public Task<CallOutcomesV3Response> GetCallOutcomesAsync(AnalyticsV3RangeRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var (_, calls) = Range(request);
        return new CallOutcomesV3Response { TenantId = request.TenantId ?? string.Empty, CallOutcomes = AnalyticsService.Outcomes(calls), Metrics = store.Stats(calls) };
    });

    public Task<MonthOverMonthV3Response> GetMonthOverMonthComparisonAsync(MonthOverMonthRequest request, CallContext context = default)
        => Store.Answer(() => new MonthOverMonthV3Response { TenantId = request.TenantId ?? string.Empty, Comparisons = AnalyticsService.MonthOverMonth(store, request) });

    public Task<TenantStatsV3Response> GetTenantStatsAsync(TenantStatsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var (total, active, users, activeUsers, numbers, activeNumbers) = AnalyticsService.TenantCounts(store, request.TenantId);
        return new TenantStatsV3Response
        {
            Total = total, Active = active, Users = users, ActiveUsers = activeUsers, Numbers = numbers, ActiveNumbers = activeNumbers,
            Last30DaysMetrics = store.Stats(store.Calls(request.TenantId, Period.Resolve(null, null, "Last30Days"))),
        };
    });

    /// <summary>All tenants' calls in the period against the period before, per day, per tenant (ranked) and per medium.</summary>
    public Task<PlatformUsageV3Response> GetPlatformUsageAsync(PlatformUsageV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Period.Resolve(request.StartDate, request.EndDate, request.TimeRange);
        var calls = store.Calls(period: period).ToList();
        var previous = store.Calls(period: period.Previous).ToList();
        var tenants = calls.GroupBy(c => c.TenantCode).OrderByDescending(t => t.Count()).ThenBy(t => t.Key).Select(t =>
        {
            var before = previous.Count(c => c.TenantCode == t.Key);
            var days = t.GroupBy(c => c.CreatedDate!.Value.Date).OrderBy(d => d.Key).ToList();
            return new PlatformTenantUsageItem
            {
                TenantCode = t.Key,
                Metrics = store.Stats(t),
                PeakActiveUsers = days.Max(d => d.Select(c => c.UserId).Distinct().Count()),
                ActiveDays = days.Count,
                PreviousPeriodCalls = before,
                ChangePercentage = before == 0 ? 100 : Math.Round((t.Count() - before) * 100.0 / before, 2),
                LastActiveDate = $"{days[^1].Key:yyyy-MM-dd}",
                Daily = request.IncludeDaily ? days.Select(d => new PlatformTenantDailyPoint { Date = $"{d.Key:yyyy-MM-dd}", Calls = d.Count(), DurationSeconds = d.Sum(c => (long)c.CallDuration) }).ToList() : null!,
            };
        });
        return new PlatformUsageV3Response
        {
            From = period.From,
            To = period.To,
            ActiveTenantCount = calls.Select(c => c.TenantCode).Distinct().Count(),
            Totals = store.Stats(calls),
            PreviousTotals = store.Stats(previous),
            Series = calls.GroupBy(c => c.CreatedDate!.Value.Date).OrderBy(d => d.Key).Select(d =>
            {
                var day = store.Stats(d);
                return new PlatformUsagePoint
                {
                    Date = $"{d.Key:yyyy-MM-dd}", Calls = day.TotalCalls, InboundCalls = day.InboundCalls, OutboundCalls = day.OutboundCalls,
                    SuccessfulCalls = day.SuccessfulCalls, FailedCalls = day.FailedCalls, VoicemailCalls = day.VoicemailCalls,
                    DurationSeconds = day.TotalCallDurationSeconds, ActiveTenants = d.Select(c => c.TenantCode).Distinct().Count(),
                };
            }).ToList(),
            Tenants = (request.Top > 0 ? tenants.Take(request.Top) : tenants).ToList(),
            Mediums = calls.GroupBy(c => c.CallMedium).OrderByDescending(m => m.Count()).Select(m => new PlatformMediumUsageItem
            {
                Medium = m.Key, Calls = m.Count(), InboundCalls = m.Count(Store.Inbound), OutboundCalls = m.Count(c => !Store.Inbound(c)),
                DurationSeconds = m.Sum(c => (long)c.CallDuration), TenantCount = m.Select(c => c.TenantCode).Distinct().Count(),
            }).ToList(),
        };
    });

    private (Period Period, List<CallRecord> Calls) Range(AnalyticsV3RangeRequest request)
    {
        var period = Period.Resolve(request.StartDate, request.EndDate, request.TimeRange);
        return (period, store.Calls(request.TenantId, period).ToList());
    }
}
