// Stand-in for the analytics server's first insights contract: wallboard, per-agent, availability,
// contact and bookmark figures from the seed, and the client logs that callers send, kept in memory.
using System.Collections.Concurrent;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.ClientLog;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

public class InsightsService(Store store, ILogger<InsightsService> logger) : IInsightsService
{
    public ConcurrentQueue<ClientLogRequest> ClientLogs { get; } = new();

    public Task<CallStatsInsightResponse> GetCallWallboardStatsAsync(CallStatsInsightRequest request, CallContext context = default)
        => Store.Answer(() => new CallStatsInsightResponse(request.TeamId, CallStats(store.Calls(Store.CallerTenant(context), Period.Resolve(request.From, request.To, null), request.TeamId))));

    public Task<AgentCallStatsInsightResponse> GetAgentCallStatsInsightAsync(AgentCallStatsInsightRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Period.Resolve(request.From, request.To, null);
        return new AgentCallStatsInsightResponse(store.UsersOf(Store.CallerTenant(context), request.TeamId).Select(u => new AgentStatsInsightData(u.Id, Store.Name(u),
            CallStats(store.Calls(period: period, user: u.Id).Where(c => string.IsNullOrEmpty(request.CallDirection) || Store.Is(c.CallDirection, request.CallDirection))))).ToArray());
    });

    public Task<AgentAvailabilityStatsResponse> GetAgentAvailabilityStatsAsync(AgentAvailabilityStatsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Period.Resolve(request.From, request.To, null);
        return new AgentAvailabilityStatsResponse(store.UsersOf(Store.CallerTenant(context), userIds: request.UserIds)
            .Select(u => new AgentStatusStatData(u.Id, Store.Name(u), Store.StatusDurations(u, period))).ToArray());
    });

    public Task<ContactInsightResponse> GetContactInsightAsync(ContactInsightRequest request, CallContext context = default)
        => Store.Answer(() => new ContactInsightResponse([ContactInsight(request.ContactId, Store.CallerTenant(context))]));

    public Task<ContactsInsightResponse> GetContactsInsightAsync(ContactsInsightRequest request, CallContext context = default)
        => Store.Answer(() => new ContactsInsightResponse(request.ContactIds.Select(id => ContactInsight(id, Store.CallerTenant(context))).ToArray()));

    public Task<TrendingBookmarksResponse> GetTrendingBookmarksAsync(TrendingBookmarksRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Period.Resolve(request.From, request.To, null);
        return new TrendingBookmarksResponse(store.Calls(Store.CallerTenant(context)).SelectMany(c => c.Bookmarks ?? [])
            .Where(b => period.Contains(b.CreatedDate) && b.BookmarkTemplate is not null)
            .GroupBy(b => b.BookmarkTemplate!.Id)
            .Select(g => (Template: g.First().BookmarkTemplate!, Count: g.Count()))
            .OrderByDescending(t => t.Count)
            .Select(t => new TrendingBookmarkData { Id = t.Template.Id, Name = t.Template.Name ?? string.Empty, Colour = t.Template.Colour ?? string.Empty, Icon = t.Template.Icon ?? string.Empty, Count = (uint)t.Count })
            .ToArray());
    });

    /// <summary>Keeps the entries that are not null and writes each to the log.</summary>
    public Task<ClientLogResponse> CreateClientLogsAsync(List<ClientLogRequest?> request, CallContext context = default) => Store.Answer(() =>
    {
        foreach (var entry in request.OfType<ClientLogRequest>())
        {
            ClientLogs.Enqueue(entry);
            logger.LogInformation("Client log [{Level}] {AppName} {Screen}: {Message}", entry.Level, entry.AppName, entry.Screen, entry.Message);
        }
        return new ClientLogResponse();
    });

    private CallStatsInsightData CallStats(IEnumerable<CallRecord> calls)
    {
        var stats = store.Stats(calls);
        return new CallStatsInsightData { TotalCalls = stats.TotalCalls, FailedCalls = stats.FailedCalls, TotalTimeInSeconds = stats.TotalTimeInSeconds, AverageTimeInSeconds = stats.AverageTimeInSeconds };
    }

    /// <summary>A contact's figures from its calls, oldest first.</summary>
    private InsightData ContactInsight(string contactId, string? tenant)
    {
        var calls = store.Calls(tenant).Where(c => c.ContactId == contactId).OrderBy(c => c.CreatedDate).ToList();
        var last = calls.LastOrDefault();
        var weeks = calls.Count == 0 ? 1 : Math.Max(1, (calls[^1].CreatedDate!.Value - calls[0].CreatedDate!.Value).TotalDays / 7);
        return new InsightData
        {
            ContactId = contactId,
            Date = DateTime.UtcNow,
            TotalCallLengthInSeconds = calls.Sum(c => (long)c.CallDuration),
            TotalCallRecordingLengthInSeconds = calls.Where(c => !string.IsNullOrEmpty(c.PhoneRecordingUrl ?? c.MicRecordingUrl)).Sum(c => (long)c.CallDuration),
            TotalCallTranscriptionLengthInSeconds = calls.Where(c => !string.IsNullOrEmpty(c.TranscriptUrl)).Sum(c => (long)c.CallDuration),
            TotalNoOfCalls = calls.Count,
            NoOfSuccessCalls = calls.Count(Store.Successful),
            NoOfFailedCalls = calls.Count(Store.Failed),
            NoOfDisconnectedCalls = calls.Count(c => Store.Is(c.Status, "Disconnected")),
            AverageCallLengthInSeconds = calls.Count == 0 ? 0 : (float)calls.Average(c => c.CallDuration),
            LastCallLengthInSeconds = last?.CallDuration ?? 0,
            NoOfAverageCallsPerWeeks = (float)Math.Round(calls.Count / weeks, 2),
            ContinuosFailedCallsCount = calls.Count - 1 - calls.FindLastIndex(Store.Successful),
            LastSuccessfulCallDate = calls.LastOrDefault(Store.Successful)?.CreatedDate ?? default,
            LastCalledDate = last?.CreatedDate ?? default,
            LastCallStatus = last?.CallOutcome ?? string.Empty,
        };
    }
}
