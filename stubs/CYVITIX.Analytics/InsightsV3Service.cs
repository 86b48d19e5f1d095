// Stand-in for the analytics server's V3 insights: team, agent, availability, bookmark, outcome,
// platform usage and call view figures from the seed.
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using CYVITIX.Service.Datastore.Postgres.Enums;
using Grpc.Core;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

public class InsightsV3Service(Store store) : IInsightsV3Service
{
    public Task<TeamCallInsightV3Response> GetTeamCallInsightAsync(TeamCallInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        var calls = store.Calls(request.TenantId, period, request.TeamId).ToList();
        return new TeamCallInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            TeamId = request.TeamId,
            From = period.From,
            To = period.To,
            CallStats = store.Stats(calls),
            ActiveUsers = calls.Select(c => c.UserId).Distinct().Count(),
            TopPerformerUserId = calls.Where(Store.Successful).GroupBy(c => c.UserId).OrderByDescending(g => g.Count()).FirstOrDefault()?.Key,
            DailyTrend = calls.GroupBy(c => c.CreatedDate!.Value.Date).OrderBy(d => d.Key)
                .Select(d => new DailyInsightPoint { Date = d.Key, TotalCalls = d.Count(), SuccessfulCalls = d.Count(Store.Successful), VoicemailCalls = d.Count(Store.Voicemail) }).ToList(),
        };
    });

    public Task<AgentCallInsightV3Response> GetAgentCallInsightAsync(AgentCallInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        return new AgentCallInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            Agents = store.UsersOf(request.TenantId, request.TeamId).Select(u =>
            {
                var calls = store.Calls(request.TenantId, period, user: u.Id).Where(c => string.IsNullOrEmpty(request.CallDirection) || Store.Is(c.CallDirection, request.CallDirection)).ToList();
                return new AgentCallInsightV3Item
                {
                    UserId = u.Id,
                    Username = Store.Name(u),
                    CallStats = store.Stats(calls),
                    ActiveTimeSeconds = Store.ActiveSeconds(Store.StatusDurations(u, period)),
                    TotalTalkTimeSeconds = calls.Sum(c => (long)c.CallDuration),
                };
            }).ToList(),
        };
    });

    public Task<AgentAvailabilityInsightV3Response> GetAgentAvailabilityInsightAsync(AgentAvailabilityInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        return new AgentAvailabilityInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            Agents = store.UsersOf(request.TenantId, userIds: request.UserIds).Select(u =>
            {
                var durations = Store.StatusDurations(u, period);
                return new AgentAvailabilityInsightV3Item
                {
                    UserId = u.Id, Username = Store.Name(u), StatusDurations = durations,
                    ActiveTimeSeconds = Store.ActiveSeconds(durations), CallStats = store.Stats(store.Calls(request.TenantId, period, user: u.Id)),
                };
            }).ToList(),
        };
    });

    /// <summary>The Limit bookmarks set most often in the period, with the calls and channels they were set on.</summary>
    public Task<BookmarksInsightV3Response> GetBookmarksInsightAsync(BookmarksInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        return new BookmarksInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            Bookmarks = store.Calls(request.TenantId).SelectMany(c => (c.Bookmarks ?? []).Select(b => (Call: c.Id, Bookmark: b)))
                .Where(x => period.Contains(x.Bookmark.CreatedDate) && x.Bookmark.BookmarkTemplate is not null)
                .GroupBy(x => x.Bookmark.BookmarkTemplate!.Id)
                .OrderByDescending(g => g.Count()).ThenBy(g => g.Key)
                .Take(Math.Max(request.Limit, 0))
                .Select(g =>
                {
                    var template = g.First().Bookmark.BookmarkTemplate!;
                    return new BookmarkInsightV3Item
                    {
                        Id = template.Id, Name = template.Name ?? string.Empty, Colour = template.Colour ?? string.Empty, Icon = template.Icon ?? string.Empty,
                        TriggerCount = g.Count(), UniqueCallCount = g.Select(x => x.Call).Distinct().Count(),
                        AgentChannelCount = g.Count(x => x.Bookmark.Channel == SpeakerType.Agent), CustomerChannelCount = g.Count(x => x.Bookmark.Channel == SpeakerType.Customer),
                    };
                }).ToList(),
        };
    });

    public Task<CallOutcomesInsightV3Response> GetCallOutcomesInsightAsync(CallOutcomesInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        var calls = store.Calls(request.TenantId, period).ToList();
        return new CallOutcomesInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            Outcomes = calls.GroupBy(c => c.CallOutcome).OrderByDescending(g => g.Count()).Select(g => new CallOutcomeInsightV3Item
            {
                CallOutcome = g.Key, CallCount = g.Count(), Percentage = Store.Percent(g.Count(), calls.Count),
                TotalCallDurationSeconds = g.Sum(c => (long)c.CallDuration), InboundCalls = g.Count(Store.Inbound), OutboundCalls = g.Count(c => !Store.Inbound(c)),
            }).ToList(),
        };
    });

    public Task<TenantPlatformUsageInsightV3Response> GetTenantPlatformUsageInsightAsync(PlatformUsageInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        var events = Usage(request.TenantId, request.UserIds, period);
        return new TenantPlatformUsageInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            Series = Series(events),
            TopEndpoints = Endpoints(events),
            Users = events.GroupBy(e => e.UserId).OrderByDescending(g => g.Count()).Select(g => new UserPlatformUsageInsightV3Item
            {
                UserId = g.Key, DisplayName = Store.Name(store.Users.Find(u => u.Id == g.Key)), TotalActions = g.Count(),
                CallLogViewCount = Views(request.TenantId, period, g.Key), ByAction = ByAction(g),
            }).ToList(),
        };
    });

    public Task<UserPlatformUsageInsightV3Response> GetUserPlatformUsageInsightAsync(PlatformUsageInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        var user = request.UserIds?.FirstOrDefault() ?? context.RequestHeaders?.GetValue("user-id") ?? string.Empty;
        var events = Usage(request.TenantId, [user], period);
        return new UserPlatformUsageInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty, UserId = user, From = period.From, To = period.To, Series = Series(events), TopEndpoints = Endpoints(events),
        };
    });

    public Task<TenantUserActivityInsightV3Response> GetTenantUserActivityInsightAsync(TenantUserActivityInsightV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        return new TenantUserActivityInsightV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            From = period.From,
            To = period.To,
            Users = store.UsersOf(request.TenantId, userIds: request.UserIds).Select(u =>
            {
                var events = Usage(request.TenantId, [u.Id], period);
                var durations = Store.StatusDurations(u, period);
                return new TenantUserActivityInsightV3Item
                {
                    UserId = u.Id, DisplayName = Store.Name(u), Calls = store.Stats(store.Calls(request.TenantId, period, user: u.Id)),
                    CallLogViewCount = Views(request.TenantId, period, u.Id), TotalPlatformActions = events.Count, PlatformUsageByAction = ByAction(events),
                    ActiveTimeSeconds = Store.ActiveSeconds(durations), StatusDurations = durations,
                };
            }).ToList(),
        };
    });

    /// <summary>How often the call was viewed, in all and per day of the period; an unknown call is not found.</summary>
    public Task<CallLogViewStatsV3Response> GetCallLogViewStatsAsync(CallLogViewStatsV3Request request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Resolve(request);
        var call = store.Calls(request.TenantId).FirstOrDefault(c => Guid.TryParse(c.Id, out var id) && id == request.CallId)
            ?? throw new ServiceException(StatusCode.NotFound, $"Call {request.CallId} was not found.");
        var views = call.Views ?? [];
        return new CallLogViewStatsV3Response
        {
            TenantId = request.TenantId ?? string.Empty,
            CallId = request.CallId,
            LifetimeViewCount = views.Count,
            From = period.From,
            To = period.To,
            Series = views.Where(v => period.Contains(v.ViewedAt)).GroupBy(v => v.ViewedAt.Date).OrderBy(d => d.Key)
                .Select(d => new PlatformUsageTimeSeriesPoint { Timestamp = d.Key, RequestCount = d.Count() }).ToList(),
        };
    });

    private static Period Resolve(InsightsV3RangeRequest request) => Period.Resolve(request.From, request.To, request.TimeRange);

    private List<PlatformUsageEvent> Usage(string? tenant, string[]? userIds, Period period) =>
        store.PlatformUsageEvents.Where(e => (string.IsNullOrEmpty(tenant) || e.TenantCode == tenant)
            && (userIds is not { Length: > 0 } || userIds.Contains(e.UserId)) && period.Contains(e.Timestamp)).ToList();

    private int Views(string? tenant, Period period, string user) =>
        store.Calls(tenant).Sum(c => c.Views?.Count(v => v.UserId == user && period.Contains(v.ViewedAt)) ?? 0);

    private static List<PlatformUsageTimeSeriesPoint> Series(IEnumerable<PlatformUsageEvent> events) =>
        events.GroupBy(e => e.Timestamp.Date).OrderBy(d => d.Key).Select(d => new PlatformUsageTimeSeriesPoint
        {
            Timestamp = d.Key, RequestCount = d.Count(), ErrorCount = d.Count(e => e.IsError), AvgDurationMs = (long)d.Average(e => e.DurationMs),
        }).ToList();

    private static List<PlatformUsageEndpointItem> Endpoints(IEnumerable<PlatformUsageEvent> events) =>
        events.GroupBy(e => e.ActionKey).OrderByDescending(g => g.Count()).ThenBy(g => g.Key).Select(g => new PlatformUsageEndpointItem
        {
            ActionKey = g.Key, RequestCount = g.Count(), TotalDurationMs = g.Sum(e => e.DurationMs), ErrorCount = g.Count(e => e.IsError),
        }).ToList();

    private static Dictionary<string, int> ByAction(IEnumerable<PlatformUsageEvent> events) =>
        events.GroupBy(e => e.ActionKey).ToDictionary(g => g.Key, g => g.Count());
}
