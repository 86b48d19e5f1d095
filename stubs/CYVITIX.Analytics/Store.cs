// Stand-in for the analytics server's datastore: the seed file's records, the one filter (tenant,
// team, user, period) and the one stats helper that every operation of this stand-in uses.
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using CYVITIX.Service.Datastore.Postgres.Models.Call;
using Grpc.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

/// <summary>One use of the platform by a user, as the usage decorator records it.</summary>
public class PlatformUsageEvent
{
    public string TenantCode { get; set; } = string.Empty;
    public string UserId { get; set; } = string.Empty;
    public string ActionKey { get; set; } = string.Empty;
    public DateTime Timestamp { get; set; }
    public long DurationMs { get; set; }
    public bool IsError { get; set; }
}

/// <summary>A request the stand-in cannot answer; it goes back as the response's GrpcError.</summary>
public class ServiceException(StatusCode code, string message) : Exception(message)
{
    public StatusCode Code { get; } = code;
}

/// <summary>A resolved period, From inclusive and To exclusive.</summary>
public record Period(DateTime From, DateTime To)
{
    public static readonly Period All = new(DateTime.MinValue, DateTime.MaxValue);

    public bool Contains(DateTime? time) => time >= From && time < To;

    public Period Previous => From == DateTime.MinValue || To == DateTime.MaxValue ? new(From, From) : new(From - (To - From), From);

    /// <summary>
    /// Explicit dates win (a date without a time of day ends with that day); else the named range;
    /// else all time. An unknown range name is an invalid argument.
    /// </summary>
    public static Period Resolve(DateTime? from, DateTime? to, string? timeRange)
    {
        if (from is { } f && f != default || to is { } t && t != default)
            return new(from ?? DateTime.MinValue, to is { } end && end != default ? (end.TimeOfDay == TimeSpan.Zero ? end.AddDays(1) : end) : DateTime.MaxValue);
        if (string.IsNullOrWhiteSpace(timeRange))
            return All;

        var today = DateTime.UtcNow.Date;
        var week = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        var month = new DateTime(today.Year, today.Month, 1, 0, 0, 0, DateTimeKind.Utc);
        return timeRange.ToLowerInvariant() switch
        {
            "today" => new(today, today.AddDays(1)),
            "yesterday" => new(today.AddDays(-1), today),
            "thisweek" => new(week, week.AddDays(7)),
            "lastweek" => new(week.AddDays(-7), week),
            "thismonth" => new(month, month.AddMonths(1)),
            "lastmonth" => new(month.AddMonths(-1), month),
            "last7days" => new(today.AddDays(-6), today.AddDays(1)),
            "last30days" => new(today.AddDays(-29), today.AddDays(1)),
            _ => throw new ServiceException(StatusCode.InvalidArgument, $"Unknown time range '{timeRange}'."),
        };
    }
}

public class Store
{
    public List<User> Users { get; set; } = [];
    public List<TenantPhoneNumber> PhoneNumbers { get; set; } = [];
    public List<CallRecord> CallRecords { get; set; } = [];
    public List<PlatformUsageEvent> PlatformUsageEvents { get; set; } = [];
    public List<AuditEvent> AuditEvents { get; set; } = [];

    [JsonIgnore]
    public string HomeCountryCode { get; private set; } = string.Empty;

    public static Store Load(IConfiguration configuration)
    {
        var path = configuration["SeedFile"] ?? "seed.json";
        if (!Path.IsPathRooted(path)) path = Path.Combine(AppContext.BaseDirectory, path);
        var store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path), new StringEnumConverter()) ?? new Store();
        store.HomeCountryCode = configuration["HomeCountryCode"] ?? string.Empty;
        return store;
    }

    /// <summary>The one filter: calls of the tenant, team and user (each when given) in the period.</summary>
    public IEnumerable<CallRecord> Calls(string? tenant = null, Period? period = null, string? team = null, string? user = null) =>
        CallRecords.Where(c => (string.IsNullOrEmpty(tenant) || c.TenantCode == tenant)
            && (string.IsNullOrEmpty(team) || c.TeamId == team)
            && (string.IsNullOrEmpty(user) || c.UserId == user)
            && (period ?? Period.All).Contains(c.CreatedDate));

    /// <summary>The signed-in caller's tenant, from the tenant-code header; empty or absent keeps all tenants.</summary>
    public static string? CallerTenant(CallContext context) => context.RequestHeaders?.GetValue("tenant-code");

    public IEnumerable<User> UsersOf(string? tenant, string? team = null, string[]? userIds = null) =>
        Users.Where(u => (string.IsNullOrEmpty(tenant) || u.TenantCode == tenant)
            && (string.IsNullOrEmpty(team) || u.TeamId == team)
            && (userIds is not { Length: > 0 } || userIds.Contains(u.Id)));

    public IEnumerable<string> Tenants =>
        Users.Select(u => u.TenantCode).Concat(CallRecords.Select(c => c.TenantCode)).Concat(PhoneNumbers.Select(p => p.TenantCode)).Distinct();

    public static string Name(User? user) => $"{user?.FirstName} {user?.LastName}".Trim();

    /// <summary>True when no values are wanted or the value is one of them, ignoring case.</summary>
    public static bool Matches(IReadOnlyCollection<string>? wanted, string? value) =>
        wanted is not { Count: > 0 } || wanted.Contains(value ?? string.Empty, StringComparer.OrdinalIgnoreCase);

    public static bool Is(string? value, string expected) => string.Equals(value, expected, StringComparison.OrdinalIgnoreCase);

    public static bool Inbound(CallRecord call) => Is(call.CallDirection, "Inbound");

    public static bool Successful(CallRecord call) => Is(call.CallOutcome, "Connected");

    public static bool Voicemail(CallRecord call) => Is(call.CallOutcome, "Voicemail");

    public static bool Failed(CallRecord call) => !Successful(call) && !Voicemail(call);

    public bool International(CallRecord call) =>
        call.CustomerNumber?.StartsWith('+') == true && !call.CustomerNumber.StartsWith(HomeCountryCode);

    public static double Percent(int part, int whole) => whole == 0 ? 0 : Math.Round(100.0 * part / whole, 2);

    /// <summary>The one stats helper: the figures of a set of calls that the seed carries.</summary>
    public EnrichedCallStats Stats(IEnumerable<CallRecord> source)
    {
        var calls = source.ToList();
        var total = calls.Sum(c => (long)c.CallDuration);
        var ring = calls.Where(c => c.RingDurationInSeconds.HasValue).Select(c => (double)c.RingDurationInSeconds!.Value).DefaultIfEmpty().Average();
        var days = calls.GroupBy(c => c.CreatedDate?.Date).Select(d => d.Select(c => c.CustomerNumber).Distinct().Count()).DefaultIfEmpty().Average();
        return new EnrichedCallStats
        {
            TotalCalls = calls.Count,
            InboundCalls = calls.Count(Inbound),
            OutboundCalls = calls.Count(c => !Inbound(c)),
            SuccessfulCalls = calls.Count(Successful),
            FailedCalls = calls.Count(Failed),
            VoicemailCalls = calls.Count(Voicemail),
            TotalCallDurationSeconds = total,
            AverageCallDurationSeconds = calls.Count == 0 ? 0 : total / calls.Count,
            TotalTimeInSeconds = (int)total,
            AverageTimeInSeconds = calls.Count == 0 ? 0 : (int)(total / calls.Count),
            SuccessRate = Percent(calls.Count(Successful), calls.Count),
            DomesticCalls = calls.Count(c => !International(c)),
            InternationalCalls = calls.Count(International),
            TotalBookmarkEvents = calls.Sum(c => c.Bookmarks?.Count ?? 0),
            MissedInboundCalls = calls.Count(c => Inbound(c) && Is(c.CallOutcome, "Missed")),
            ShortCalls = calls.Count(c => c.CallDuration < 10),
            AverageRingSeconds = Math.Round(ring, 2),
            AverageDailyUniqueCustomers = Math.Round(days, 2),
        };
    }

    /// <summary>Seconds the user spent in each status within the period; an open status lasts until now.</summary>
    public static Dictionary<string, double> StatusDurations(User user, Period period) =>
        user.StatusPeriods
            .Select(s => (s.Status, Seconds: (Min(s.To ?? DateTime.UtcNow, period.To) - Max(s.From, period.From)).TotalSeconds))
            .Where(s => s.Seconds > 0)
            .GroupBy(s => s.Status)
            .ToDictionary(g => g.Key, g => g.Sum(s => s.Seconds));

    public static long ActiveSeconds(Dictionary<string, double> durations) =>
        (long)durations.Where(d => !Is(d.Key, "Offline")).Sum(d => d.Value);

    private static DateTime Min(DateTime a, DateTime b) => a < b ? a : b;

    private static DateTime Max(DateTime a, DateTime b) => a > b ? a : b;

    /// <summary>Runs an operation; a ServiceException becomes the response's GrpcError.</summary>
    public static Task<T> Answer<T>(Func<T> operation) where T : GrpcResponse => AnswerAsync(() => Task.FromResult(operation()));

    public static async Task<T> AnswerAsync<T>(Func<Task<T>> operation) where T : GrpcResponse
    {
        try
        {
            return await operation();
        }
        catch (ServiceException e)
        {
            var response = (T)Activator.CreateInstance(typeof(T), nonPublic: true)!;
            response.Error = new GrpcError(e.Code, e.Message);
            return response;
        }
    }
}
