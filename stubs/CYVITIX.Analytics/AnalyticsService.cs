// Stand-in for the analytics server's main contract: campaign, team, user, queue, audit and usage
// figures, the V2 dashboard operations, all from the seed, and the Twilio and Slack alerts it posts.
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.Alerts;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.AuditLogs;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Models.CallFlow;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using Grpc.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtoBuf.Grpc;
using ChildCall = CYVITIX.Analytics.Contract.Models.AnalyticsV2.ChildCall;
using ConnectedClient = CYVITIX.Analytics.Contract.Models.AnalyticsV2.ConnectedClient;
using ProgressEvent = CYVITIX.Analytics.Contract.Models.AnalyticsV2.ProgressEvent;

namespace CYVITIX.Analytics;

public class AnalyticsService(Store store, IAlertNotifier alertNotifier, ISlackNotifier slackNotifier, IConfiguration configuration, ILogger<AnalyticsService> logger) : IAnalyticsService
{
    /// <summary>The campaign's figures for the user's team, per user of that team, and for the user.</summary>
    public Task<CampaignAnalyticsResponse> GetCampaignAnalyticsAsync(CampaignAnalyticsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var team = store.Users.Find(u => u.Id == request.UserId)?.TeamId;
        var tenant = Store.CallerTenant(context);
        var calls = store.Calls(tenant, team: team).Where(c => c.CampaignId == request.CampaignId).ToList();
        var figures = Figures(calls);
        var average = Figures(calls, Math.Max(1, store.UsersOf(tenant, team).Count()));
        var user = Figures(calls.Where(c => c.UserId == request.UserId));
        return new CampaignAnalyticsResponse(Campaign(figures), Campaign(average), Campaign(user));
    });

    public Task<TeamStatsResponse> GetTeamStatsAsync(TeamStatsRequest request, CallContext callContext = default) => Store.Answer(() =>
    {
        var tenant = Store.CallerTenant(callContext);
        var calls = store.Calls(tenant, Period.Resolve(request.From, request.To, null), request.TeamId).Where(c =>
            Store.Matches(request.CallDirections, c.CallDirection) && Store.Matches(request.CallStatuses, c.Status) && Store.Matches(request.CallMediums, c.CallMedium)
            && Store.Matches(request.AccountIds, c.Account?.RemoteId) && Store.Matches(request.Sentiments, Summary(c.OpenAICallSummary)?["Sentiment"]?.ToString())
            && (request.BookmarkIds is not { Length: > 0 } || c.Bookmarks?.Any(b => request.BookmarkIds.Contains(b.BookmarkTemplate?.Id)) == true)
            && (request.Keywords is not { Length: > 0 } || request.Keywords.Any(k => $"{c.OpenAICallSummary} {c.Note?.MarkdownText}".Contains(k, StringComparison.OrdinalIgnoreCase)))).ToList();
        return new TeamStatsResponse(Team(Figures(calls)), Team(Figures(calls, Math.Max(1, store.UsersOf(tenant, request.TeamId).Count()))), Team(Figures(calls.Where(c => c.UserId == request.UserId))));
    });

    public Task<UserStatsResponse> GetUserStatsAsync(UserStatsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var calls = store.Calls(Store.CallerTenant(context), Period.Resolve(request.From, request.To, null), user: request.UserId).ToList();
        return new UserStatsResponse { IncomingCalls = calls.Count(Store.Inbound), OutgoingCalls = calls.Count(c => !Store.Inbound(c)), Opportunities = calls.Count(c => c.Opportunity is not null) };
    });

    /// <summary>The team's calls by queue state, and the average seconds spent ringing and on the call.</summary>
    public Task<CallQueueAnalyticsResponse> GetCallQueueAnalytics(CallQueueAnalyticsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var calls = store.Calls(Store.CallerTenant(context), team: request.TeamId).ToList();
        List<CallRecord> In(params string[] statuses) => calls.Where(c => statuses.Any(s => Store.Is(c.Status, s))).ToList();
        static int Average(IEnumerable<int> seconds) => (int)seconds.DefaultIfEmpty().Average();
        var (waiting, onCall, wrapUp, completed) = (In("Queued", "Ringing"), In("InProgress"), In("WrapUp"), In("Completed"));
        return new CallQueueAnalyticsResponse(
            new CallQueueAnalyticsData { Waiting = waiting.Count, OnCall = onCall.Count, Wrapup = wrapUp.Count, Completed = completed.Count },
            new CallQueueAnalyticsData
            {
                Waiting = Average(waiting.Select(c => c.RingDurationInSeconds ?? 0)),
                OnCall = Average(onCall.Select(c => c.CallDuration)),
                Wrapup = Average(wrapUp.Select(c => c.CallDuration)),
                Completed = Average(completed.Select(c => c.CallDuration)),
            });
    });

    /// <summary>Posts an alert naming the account, error code, message and resource of a Twilio error.</summary>
    public Task<TwilioAlertResponse> GetCallDetails(TwilioAlertRequest request, CallContext context = default) => Store.AnswerAsync(async () =>
    {
        var payload = Parse<TwilioPayload>(request.Payload);
        var message = new AlertMessage { text = $"Twilio error {payload.error_code} on account {request.AccountName} ({request.AccountSid}): {payload.more_info?.Msg} [resource {payload.resource_sid}]" };
        await alertNotifier.PostMessage(Webhook("Alerts:WebhookUrl"), message, logger);
        return new TwilioAlertResponse { isSuccess = true };
    });

    public Task<AlertResponse> GetSlackMessagePostRequest(SlackAlertRequest request, CallContext context = default) => Store.AnswerAsync(async () =>
    {
        await slackNotifier.PostMessage(Webhook("Alerts:SlackWebhookUrl"), new SlackMessage { text = $"[{request.Level}] {request.Message}\n{request.Payload}" }, logger);
        return new AlertResponse();
    });

    public Task<GenericListResponse<AuditLogsResponse>> GetAuditLogsStatusAsync(AuditLogsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var (period, tenant) = (Period.Resolve(request.From, request.To, null), Store.CallerTenant(context));
        return new GenericListResponse<AuditLogsResponse>(store.AuditEvents
            .Where(e => (string.IsNullOrEmpty(tenant) || e.TenantCode == tenant) && (string.IsNullOrEmpty(request.UserId) || e.UserId == request.UserId)
                && (string.IsNullOrEmpty(request.EventType) || Store.Is(e.AuditEventType.ToString(), request.EventType)) && period.Contains(e.CreatedDate))
            .OrderByDescending(e => e.CreatedDate)
            .Select(e => new AuditLogsResponse { Id = e.Id, UserId = e.UserId, EventType = e.AuditEventType.ToString(), TenantCode = e.TenantCode, CreatedDate = e.CreatedDate, CreatedBy = e.CreatedBy, Metadata = e.Metadata })
            .ToArray());
    });

    public Task<DailyCallSummaryResponse> GetDailyCallSummaryAsync(DailyCallSummaryRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var calls = store.Calls(request.TenantId, Period.Resolve(request.StartDate, request.EndDate, request.TimeRange)).ToList();
        var hours = Hourly(calls);
        return new DailyCallSummaryResponse
        {
            TotalCalls = calls.Count,
            AverageDuration = calls.Count == 0 ? 0 : Math.Round(calls.Average(c => c.CallDuration), 2),
            PeakHours = PeakHours(hours),
            SuccessRate = Store.Percent(calls.Count(Store.Successful), calls.Count),
            TotalTalkTime = calls.Sum(c => c.CallDuration),
            HourlyDistribution = hours,
        };
    });

    public Task<CallVolumeTrendsResponse> GetCallVolumeTrendsAsync(CallVolumeTrendsRequest request, CallContext context = default)
        => Store.Answer(() => new CallVolumeTrendsResponse { CallVolumeTrends = Trends(store, request.TenantId, Period.Resolve(request.StartDate, request.EndDate, request.TimeRange)) });

    public Task<CallDistributionResponse> GetCallDistributionAsync(CallDistributionRequest request, CallContext context = default)
        => Store.Answer(() => new CallDistributionResponse { Distributions = Distributions(store, store.Calls(request.TenantId, Period.Resolve(request.StartDate, request.EndDate, request.TimeRange)), request.DistributionType) });

    public Task<CallOutcomesResponse> GetCallOutcomesAsync(CallOutcomesRequest request, CallContext context = default)
        => Store.Answer(() => new CallOutcomesResponse { CallOutcomes = Outcomes(store.Calls(request.TenantId, Period.Resolve(request.StartDate, request.EndDate, request.TimeRange)).ToList()) });

    public Task<MonthOverMonthResponse> GetMonthOverMonthComparisonAsync(MonthOverMonthRequest request, CallContext context = default)
        => Store.Answer(() => new MonthOverMonthResponse { Comparisons = MonthOverMonth(store, request) });

    public Task<TenantStatsResponse> GetTenantStatsAsync(TenantStatsRequest request, CallContext context)
        => Store.Answer(() =>
        {
            var (total, active, users, activeUsers, numbers, activeNumbers) = TenantCounts(store, request.TenantId);
            return new TenantStatsResponse { Total = total, Active = active, Users = users, ActiveUsers = activeUsers, Numbers = numbers, ActiveNumbers = activeNumbers };
        });

    /// <summary>Calls in progress, with the child calls their call flow rang.</summary>
    public Task<LiveCallsResponse> GetLiveCallsAsync(LiveCallsRequest request, CallContext context = default) => Store.Answer(() => new LiveCallsResponse
    {
        LiveCalls = store.Calls(request.TenantId).Where(c => Store.Is(c.Status, "InProgress")).Select(c => new LiveCall
        {
            ParentCallSid = c.CallFlow?.ParentCallSid ?? string.Empty,
            CallRecordId = c.Id,
            TenantCode = c.TenantCode,
            ParentCallStatus = c.CallFlow?.ParentCallStatus ?? c.Status,
            FromNumber = Store.Inbound(c) ? c.CustomerNumber : c.CalledVia,
            ToNumber = Store.Inbound(c) ? c.CalledVia : c.CustomerNumber,
            TeamId = c.TeamId,
            LastCallSequenceNo = c.CallFlow?.ChildCalls.Select(k => k.CallSequenceNo).DefaultIfEmpty().Max() ?? 0,
            CreatedOn = $"{c.CreatedDate:O}",
            ChildCalls = (c.CallFlow?.ChildCalls ?? []).Select(k => new ChildCall
            {
                ChildCallSid = k.ChildCallSid,
                UserId = k.UserId,
                CallSequenceNo = k.CallSequenceNo,
                CallDuration = k.CallDuration,
                LastSipResponse = k.ProgressEvents.LastOrDefault(e => e.SipResponseCode is not null)?.SipResponseCode,
                ProgressEvents = k.ProgressEvents.Select(e => new ProgressEvent { ProgressStatus = e.ProgressStatus, SequenceNumber = e.SequenceNumber, Timestamp = e.Timestamp, SipResponseCode = e.SipResponseCode }).ToList(),
            }).ToList(),
        }).ToList(),
    });

    /// <summary>Users whose latest status is not Offline, with their connected clients.</summary>
    public Task<OnlineUsersResponse> GetOnlineUsersAsync(OnlineUsersRequest request, CallContext context = default) => Store.Answer(() => new OnlineUsersResponse
    {
        OnlineUsers = store.UsersOf(request.TenantId).Select(u => (User: u, Latest: u.StatusPeriods.MaxBy(s => s.From)))
            .Where(u => u.Latest is not null && !Store.Is(u.Latest.Status, "Offline"))
            .Select(u => new OnlineUser
            {
                Id = u.User.Id,
                Name = Store.Name(u.User),
                StatusId = u.Latest!.Status,
                IsAvailable = Store.Is(u.Latest.Status, "Available"),
                ConnectedClients = u.User.ConnectedClients.Select(c => new ConnectedClient { Platform = c.Platform, IsAvailable = c.IsAvailable }).ToList(),
                LastActiveTime = u.Latest.From,
                ActiveCallId = store.Calls(user: u.User.Id).FirstOrDefault(c => Store.Is(c.Status, "InProgress"))?.Id,
            }).ToList(),
    });

    public Task<CustomerInsightsCallLogsResponse> GetCustomerInsightsCallLogsAsync(CustomerInsightsCallLogsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var page = DataDownloadService.Page(store.Calls(request.TenantId, Period.Resolve(request.FromDate, request.ToDate, null))
            .Where(c => c.CallDuration >= (request.MinDuration ?? 0) && c.CallDuration <= (request.MaxDuration ?? int.MaxValue)
                && (string.IsNullOrEmpty(request.CalledVia) || c.CalledVia == request.CalledVia)
                && (string.IsNullOrEmpty(request.CustomerNumber) || c.CustomerNumber == request.CustomerNumber))
            .OrderByDescending(c => c.CreatedDate)
            .Select(c => new CustomerInsightsCallLog
            {
                CallRecordId = c.Id,
                StartTime = c.CreatedDate,
                Duration = c.CallDuration,
                Direction = c.CallDirection,
                Outcome = c.CallOutcome,
                Status = c.Status,
                AgentName = Store.Name(store.Users.Find(u => u.Id == c.UserId)),
                ContactPhone = c.CustomerNumber ?? string.Empty,
                CalledVia = c.CalledVia ?? string.Empty,
                MicRecordingUrl = c.MicRecordingUrl ?? string.Empty,
                PhoneRecordingUrl = c.PhoneRecordingUrl ?? string.Empty,
                TranscriptUrl = c.TranscriptUrl ?? string.Empty,
                SfTaskId = c.CrmLinkData?.CallTaskRemoteId ?? string.Empty,
            }), request.Limit, request.Offset);
        return new CustomerInsightsCallLogsResponse { CallLogs = [.. page.Data], TenantCode = request.TenantId ?? string.Empty, Pagination = page.Pagination };
    });

    /// <summary>Per tenant and month: minutes, bookmarks, topics and the average call length.</summary>
    public Task<CallUsageMetricsResponse> GetCallUsageMetricsAsync(CallUsageMetricsRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var period = Period.Resolve(request.From, request.To, null);
        return new CallUsageMetricsResponse
        {
            TenantId = request.TenantId,
            From = period.From,
            To = period.To,
            Items = store.Calls(request.TenantId, period).GroupBy(c => (c.TenantCode, Month: $"{c.CreatedDate:yyyy-MM}")).OrderBy(g => g.Key).Select(g => new CallUsageMetricsItem
            {
                SourceTable = "call_records",
                TenantCode = g.Key.TenantCode,
                YearMonth = g.Key.Month,
                TotalMinutes = Math.Round(g.Sum(c => c.CallDuration) / 60m, 2),
                TotalBookmarks = g.Sum(c => c.Bookmarks?.Count ?? 0),
                TotalTopics = g.Sum(c => Topics(c.OpenAICallSummary)),
                AvgCallDurationSeconds = Math.Round((decimal)g.Average(c => c.CallDuration), 2),
                AvgCallDurationMinutes = Math.Round((decimal)g.Average(c => c.CallDuration) / 60m, 2),
            }).ToList(),
        };
    });

    public static List<HourlyDistribution> Hourly(IEnumerable<CallRecord> calls) =>
        calls.GroupBy(c => c.CreatedDate!.Value.Hour).OrderBy(g => g.Key).Select(g => new HourlyDistribution { Hour = $"{g.Key:D2}:00", Calls = g.Count() }).ToList();

    public static List<string> PeakHours(List<HourlyDistribution> hours) =>
        hours.Where(h => h.Calls == hours.Max(m => m.Calls)).Select(h => h.Hour).ToList();

    /// <summary>Calls per day of the period, or per hour when the period is one day.</summary>
    public static List<CallVolumeTrend> Trends(Store store, string? tenant, Period period)
    {
        var format = period.To - period.From <= TimeSpan.FromDays(1) ? "yyyy-MM-ddTHH:00" : "yyyy-MM-dd";
        return store.Calls(tenant, period).GroupBy(c => c.CreatedDate!.Value.ToString(format)).OrderBy(g => g.Key)
            .Select(g => new CallVolumeTrend { Date = g.Key, Calls = g.Count() }).ToList();
    }

    /// <summary>Per tenant, the calls grouped by medium, called number or direction.</summary>
    public static List<TenantDistribution> Distributions(Store store, IEnumerable<CallRecord> calls, string distributionType)
    {
        Func<CallRecord, string?> key = distributionType.ToLowerInvariant() switch
        {
            "mediumwise" => c => c.CallMedium,
            "numberwise" => c => c.CalledVia,
            "directionwise" => c => c.CallDirection,
            _ => throw new ServiceException(StatusCode.InvalidArgument, $"Unknown distribution type '{distributionType}'."),
        };
        CallDirectionData Direction(IEnumerable<CallRecord> source)
        {
            var list = source.ToList();
            return new CallDirectionData
            {
                International = list.Count(store.International),
                Domestic = list.Count(c => !store.International(c)),
                InternationalDuration = list.Where(store.International).Sum(c => c.CallDuration),
                DomesticDuration = list.Where(c => !store.International(c)).Sum(c => c.CallDuration),
                Statuses = list.GroupBy(c => c.Status).Select(s => new CallStatuses { Status = s.Key, Count = s.Count() }).ToList(),
            };
        }
        return calls.GroupBy(c => c.TenantCode).OrderBy(t => t.Key).Select(t => new TenantDistribution
        {
            TenantCode = t.Key,
            Distributions = t.GroupBy(c => key(c) ?? string.Empty).OrderBy(g => g.Key)
                .Select(g => new CallDistributionItem { Type = g.Key, Inbound = Direction(g.Where(Store.Inbound)), Outbound = Direction(g.Where(c => !Store.Inbound(c))) }).ToList(),
        }).ToList();
    }

    public static List<CallOutcome> Outcomes(List<CallRecord> calls) =>
        calls.GroupBy(c => c.CallOutcome).OrderByDescending(g => g.Count())
            .Select(g => new CallOutcome { Outcome = g.Key, Count = g.Count(), Percentage = Store.Percent(g.Count(), calls.Count) }).ToList();

    /// <summary>Total calls, average duration and success rate of the two months, and their change.</summary>
    public static List<MonthOverMonthComparison> MonthOverMonth(Store store, MonthOverMonthRequest request)
    {
        List<CallRecord> Month(int year, int month)
        {
            var start = new DateTime(year, month, 1, 0, 0, 0, DateTimeKind.Utc);
            return store.Calls(request.TenantId, new Period(start, start.AddMonths(1))).ToList();
        }
        static double[] Metrics(List<CallRecord> calls) =>
            [calls.Count, calls.Count == 0 ? 0 : Math.Round(calls.Average(c => c.CallDuration), 2), Store.Percent(calls.Count(Store.Successful), calls.Count)];
        if (request.CurrentMonth is < 1 or > 12 || request.PreviousMonth is < 1 or > 12)
            throw new ServiceException(StatusCode.InvalidArgument, "A month is between 1 and 12.");

        var (current, previous) = (Metrics(Month(request.CurrentYear, request.CurrentMonth)), Metrics(Month(request.PreviousYear, request.PreviousMonth)));
        return new[] { "TotalCalls", "AverageDuration", "SuccessRate" }.Select((metric, i) => new MonthOverMonthComparison
        {
            Metric = metric,
            CurrentMonth = current[i],
            PreviousMonth = previous[i],
            ChangePercentage = previous[i] == 0 ? (current[i] == 0 ? 0 : 100) : Math.Round((current[i] - previous[i]) * 100 / previous[i], 2),
        }).ToList();
    }

    /// <summary>Tenants (active: with calls in the last 30 days), users (active: online), numbers (active: in use).</summary>
    public static (int Total, int Active, int Users, int ActiveUsers, int Numbers, int ActiveNumbers) TenantCounts(Store store, string? tenant)
    {
        var recent = Period.Resolve(null, null, "Last30Days");
        var tenants = store.Tenants.Where(t => string.IsNullOrEmpty(tenant) || t == tenant).ToList();
        var users = store.UsersOf(tenant).ToList();
        var numbers = store.PhoneNumbers.Where(p => string.IsNullOrEmpty(tenant) || p.TenantCode == tenant).ToList();
        return (tenants.Count, tenants.Count(t => store.Calls(t, recent).Any()), users.Count,
            users.Count(u => u.StatusPeriods.MaxBy(s => s.From) is { } s && !Store.Is(s.Status, "Offline")),
            numbers.Count, numbers.Count(p => !string.IsNullOrEmpty(p.UsedById)));
    }

    private static int Topics(string? summary) => (Summary(summary)?["LeadingTopics"] as JArray)?.Count ?? 0;

    /// <summary>A call's stored AI summary (sentiment, summary, topics); null when it is absent or not a JSON object.</summary>
    private static JObject? Summary(string? summary)
    {
        try
        {
            return string.IsNullOrEmpty(summary) ? null : JObject.Parse(summary);
        }
        catch (JsonReaderException)
        {
            return null;
        }
    }

    private static T Parse<T>(string json)
    {
        try
        {
            return JsonConvert.DeserializeObject<T>(json) ?? throw new JsonException("empty");
        }
        catch (JsonException e)
        {
            throw new ServiceException(StatusCode.InvalidArgument, $"The payload is not valid: {e.Message}");
        }
    }

    private string Webhook(string setting) => configuration[setting] is { Length: > 0 } url
        ? url
        : throw new ServiceException(StatusCode.FailedPrecondition, $"No webhook address is set at {setting}.");

    /// <summary>Leads (distinct contacts), calls made, failed, landed and opportunities, divided by per.</summary>
    private static (float Leads, float Made, float Failed, float Landed, float Opportunities) Figures(IEnumerable<CallRecord> source, float per = 1)
    {
        var calls = source.ToList();
        return (calls.Select(c => c.ContactId).Distinct().Count() / per, calls.Count / per, calls.Count(Store.Failed) / per, calls.Count(Store.Successful) / per, calls.Count(c => c.Opportunity is not null) / per);
    }

    private static CampaignAnalyticsData Campaign((float Leads, float Made, float Failed, float Landed, float Opportunities) f) =>
        new() { Leads = f.Leads, CallsMade = f.Made, FailedCalls = f.Failed, CallsLanded = f.Landed, Opportunities = f.Opportunities };

    private static TeamAnalyticsData Team((float Leads, float Made, float Failed, float Landed, float Opportunities) f) =>
        new() { Leads = f.Leads, CallsMade = f.Made, FailedCalls = f.Failed, CallsLanded = f.Landed, Opportunities = f.Opportunities };
}
