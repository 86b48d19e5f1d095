// Stand-in for the analytics server's daily aggregation: a backfill counts a tenant's (or, with no
// tenant, every tenant's) seeded calls day by day and records each day's job in memory.
using System.Collections.Concurrent;
using CYVITIX.Analytics.Contract.Models.Aggregation;
using CYVITIX.Analytics.Contract.Services;
using Grpc.Core;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

public class AggregationAdminService(Store store) : IAggregationAdminService
{
    private readonly ConcurrentDictionary<(string Tenant, DateTime Day), AggregationJobStatusResponse> _jobs = new();

    /// <summary>Aggregates each day of the range; a day that has not ended yet fails.</summary>
    public Task<AggregationBackfillResponse> BackfillDailyAggregationAsync(AggregationBackfillRequest request, CallContext context = default) => Store.Answer(() =>
    {
        if (request.ToDate.Date < request.FromDate.Date)
            throw new ServiceException(StatusCode.InvalidArgument, "The range ends before it starts.");

        var response = new AggregationBackfillResponse { TenantCode = request.TenantCode, FromDate = request.FromDate, ToDate = request.ToDate, TenantsProcessed = string.IsNullOrEmpty(request.TenantCode) ? store.Tenants.Count() : 1 };
        for (var day = request.FromDate.Date; day <= request.ToDate.Date; day = day.AddDays(1))
        {
            if (day >= DateTime.UtcNow.Date)
            {
                response.DaysFailed++;
                response.Errors.Add($"{day:yyyy-MM-dd}: the day has not ended.");
                continue;
            }
            if (request.ForceReaggregation == true || !_jobs.ContainsKey((request.TenantCode, day)))
                _jobs[(request.TenantCode, day)] = Aggregate(request.TenantCode, day);
            response.DaysSucceeded++;
        }
        return response;
    });

    public Task<AggregationJobStatusResponse> GetAggregationStatusAsync(AggregationStatusRequest request, CallContext context = default)
        => Store.Answer(() => _jobs.TryGetValue((request.TenantCode, request.Date.Date), out var job)
            ? job
            : new AggregationJobStatusResponse { TenantCode = request.TenantCode, Date = request.Date.Date, Status = AggregationJobStatusType.NotStarted });

    private AggregationJobStatusResponse Aggregate(string tenant, DateTime day)
    {
        var calls = store.Calls(tenant, new Period(day, day.AddDays(1))).ToList();
        return new AggregationJobStatusResponse
        {
            TenantCode = tenant,
            Date = day,
            Status = AggregationJobStatusType.Completed,
            TenantUsageCount = calls.Count,
            UserUsageCount = calls.Select(c => c.UserId).Distinct().Count(),
            TeamUsageCount = calls.Select(c => c.TeamId).Distinct().Count(),
            BookmarkUsageCount = calls.Sum(c => c.Bookmarks?.Count ?? 0),
            BookmarkActionUsageCount = calls.Sum(c => c.ActionItems?.Count ?? 0),
            CallOutcomeUsageCount = calls.Select(c => c.CallOutcome).Distinct().Count(),
            HourlyTenantUsageCount = calls.Select(c => c.CreatedDate?.Hour).Distinct().Count(),
        };
    }
}
