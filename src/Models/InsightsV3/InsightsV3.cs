/*
 * Defines the wire contracts for the V3 insights calls. There is one range request base with eight
 * request subtypes, a response type per insight, and the row and stat types nested inside those
 * responses. protobuf-net reads each DataMember Order as the field number, so renumbering a member
 * breaks compatibility with messages already in circulation. A request subtype travels as the base
 * message, and its ProtoInclude tag picks the concrete type on decode. EnrichedCallStats is the
 * common call statistics block, reused by the team, agent, availability and user activity results.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.InsightsV3;

/// <summary>
/// The ProtoInclude numbers 101 to 108 tell protobuf-net which subtype a serialized request is.
/// Each must stay unique, must stay off the base field numbers 1 to 4, and must keep its pairing
/// with its type; otherwise a message decodes as the wrong request. A new request subtype needs its
/// own line here to join this hierarchy.
/// </summary>
[DataContract]
[ProtoInclude(101, typeof(TeamCallInsightV3Request))]
[ProtoInclude(102, typeof(AgentCallInsightV3Request))]
[ProtoInclude(103, typeof(AgentAvailabilityInsightV3Request))]
[ProtoInclude(104, typeof(BookmarksInsightV3Request))]
[ProtoInclude(105, typeof(CallOutcomesInsightV3Request))]
[ProtoInclude(106, typeof(PlatformUsageInsightV3Request))]
[ProtoInclude(107, typeof(TenantUserActivityInsightV3Request))]
[ProtoInclude(108, typeof(CallLogViewStatsV3Request))]
public class InsightsV3RangeRequest
{
    /// <summary>
    /// All four range fields are nullable, so any of them can be left out and then arrives as null.
    /// </summary>
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }

    [DataMember(Order = 2)]
    public DateTime? From { get; set; }

    [DataMember(Order = 3)]
    public DateTime? To { get; set; }

    /// <summary>
    /// TimeRange is a plain string, so its accepted format is set by whatever reads it, not by this
    /// type.
    /// </summary>
    [DataMember(Order = 4)]
    public string? TimeRange { get; set; }
}

/// <summary>
/// Every member is a plain number with a zero default. Once serialized, a counter that was never
/// set looks the same as one that is truly zero.
/// </summary>
[DataContract]
public class EnrichedCallStats
{
    [DataMember(Order = 1)] public int TotalCalls { get; set; }
    [DataMember(Order = 2)] public int InboundCalls { get; set; }
    [DataMember(Order = 3)] public int OutboundCalls { get; set; }
    [DataMember(Order = 4)] public int SuccessfulCalls { get; set; }
    [DataMember(Order = 5)] public int FailedCalls { get; set; }
    [DataMember(Order = 6)] public int VoicemailCalls { get; set; }
    /// <summary>
    /// Durations come in two widths. The call duration fields are long, while TotalTimeInSeconds
    /// and AverageTimeInSeconds are int and top out at 2,147,483,647 seconds.
    /// </summary>
    [DataMember(Order = 7)] public long TotalCallDurationSeconds { get; set; }
    [DataMember(Order = 8)] public long AverageCallDurationSeconds { get; set; }
    [DataMember(Order = 9)] public int TotalTimeInSeconds { get; set; }
    [DataMember(Order = 10)] public int AverageTimeInSeconds { get; set; }
    /// <summary>
    /// The scale of the rate and score doubles is not fixed by this contract, so read them against
    /// values from the same producer.
    /// </summary>
    [DataMember(Order = 11)] public double SuccessRate { get; set; }
    [DataMember(Order = 12)] public double AverageDispositionScore { get; set; }
    [DataMember(Order = 13)] public double AverageSentimentScore { get; set; }
    [DataMember(Order = 14)] public int DomesticCalls { get; set; }
    [DataMember(Order = 15)] public int InternationalCalls { get; set; }
    [DataMember(Order = 16)] public int TotalBookmarkEvents { get; set; }
    [DataMember(Order = 17)] public int TotalActionsTriggered { get; set; }
    [DataMember(Order = 18)] public int ActionsCompleted { get; set; }
    /// <summary>
    /// The three token fields are independent longs, and nothing in the type requires TotalTokens
    /// to equal input plus output.
    /// </summary>
    [DataMember(Order = 19)] public long TotalInputTokens { get; set; }
    [DataMember(Order = 20)] public long TotalOutputTokens { get; set; }
    [DataMember(Order = 21)] public long TotalTokens { get; set; }
    [DataMember(Order = 22)] public int CrmSyncCount { get; set; }
    [DataMember(Order = 23)] public int MissedInboundCalls { get; set; }
    [DataMember(Order = 24)] public int ShortCalls { get; set; }
    [DataMember(Order = 25)] public double AverageRingSeconds { get; set; }
    [DataMember(Order = 26)] public double AverageDailyUniqueCustomers { get; set; }
}

/// <summary>
/// Every request subtype in this file numbers its own fields from Order 10 upward.
/// </summary>
[DataContract]
public class TeamCallInsightV3Request : InsightsV3RangeRequest
{
    [DataMember(Order = 10)] public string? TeamId { get; set; }
}

[DataContract]
public class TeamCallInsightV3Response : GrpcResponse
{
    /// <summary>
    /// Unlike the older responses, Error has no JsonIgnore in the V3 responses, so System.Text.Json
    /// writes it as well.
    /// </summary>
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string? TeamId { get; set; }
    /// <summary>
    /// Response From and To are non-nullable, unlike the request's. An unset bound arrives as
    /// DateTime.MinValue rather than null.
    /// </summary>
    [DataMember(Order = 4)] public DateTime From { get; set; }
    [DataMember(Order = 5)] public DateTime To { get; set; }
    /// <summary>
    /// CallStats and DailyTrend are initialized. A message that omits them still yields an empty
    /// block and an empty list instead of null.
    /// </summary>
    [DataMember(Order = 6)] public EnrichedCallStats CallStats { get; set; } = new();
    [DataMember(Order = 7)] public int ActiveUsers { get; set; }
    [DataMember(Order = 8)] public string? TopPerformerUserId { get; set; }
    [DataMember(Order = 9)] public long StorageUsedBytes { get; set; }
    [DataMember(Order = 10)] public List<DailyInsightPoint> DailyTrend { get; set; } = [];
}

[DataContract]
public class AgentCallInsightV3Request : InsightsV3RangeRequest
{
    [DataMember(Order = 10)] public string? TeamId { get; set; }
    /// <summary>
    /// CallDirection is a plain string filter, and its accepted values are not constrained by this
    /// type.
    /// </summary>
    [DataMember(Order = 11)] public string? CallDirection { get; set; }
}

/// <summary>
/// One row per agent: the shared CallStats block plus per-agent time and sentiment figures.
/// </summary>
[DataContract]
public class AgentCallInsightV3Item
{
    [DataMember(Order = 1)] public string UserId { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string Username { get; set; } = string.Empty;
    [DataMember(Order = 3)] public EnrichedCallStats CallStats { get; set; } = new();
    [DataMember(Order = 4)] public long ActiveTimeSeconds { get; set; }
    [DataMember(Order = 5)] public long TotalTalkTimeSeconds { get; set; }
    [DataMember(Order = 6)] public long TotalHoldTimeSeconds { get; set; }
    [DataMember(Order = 7)] public double CustomerSentimentAvg { get; set; }
    [DataMember(Order = 8)] public double AgentSentimentAvg { get; set; }
    [DataMember(Order = 9)] public long AvgActionCompletionTimeSeconds { get; set; }
}

[DataContract]
public class AgentCallInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public DateTime From { get; set; }
    [DataMember(Order = 4)] public DateTime To { get; set; }
    [DataMember(Order = 5)] public List<AgentCallInsightV3Item> Agents { get; set; } = [];
}

[DataContract]
public class AgentAvailabilityInsightV3Request : InsightsV3RangeRequest
{
    /// <summary>
    /// UserIds has no initializer. An empty array writes no entries under protobuf-net, so on the
    /// receiving side it cannot be told apart from null.
    /// </summary>
    [DataMember(Order = 10)] public string[]? UserIds { get; set; }
}

[DataContract]
public class AgentAvailabilityInsightV3Item
{
    [DataMember(Order = 1)] public string UserId { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string Username { get; set; } = string.Empty;
    [DataMember(Order = 3)] public long ActiveTimeSeconds { get; set; }
    /// <summary>
    /// StatusDurations holds a double per status string key. The initializer leaves it empty rather
    /// than null when no pairs are sent.
    /// </summary>
    [DataMember(Order = 4)] public Dictionary<string, double> StatusDurations { get; set; } = [];
    [DataMember(Order = 5)] public EnrichedCallStats CallStats { get; set; } = new();
}

[DataContract]
public class AgentAvailabilityInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public DateTime From { get; set; }
    [DataMember(Order = 4)] public DateTime To { get; set; }
    [DataMember(Order = 5)] public List<AgentAvailabilityInsightV3Item> Agents { get; set; } = [];
}

[DataContract]
public class BookmarksInsightV3Request : InsightsV3RangeRequest
{
    /// <summary>
    /// When Limit is absent from the message, the receiving object keeps the initializer's 15.
    /// </summary>
    [DataMember(Order = 10)] public int Limit { get; set; } = 15;
}

[DataContract]
public class BookmarkInsightV3Item
{
    [DataMember(Order = 1)] public string Id { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string Name { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string Colour { get; set; } = string.Empty;
    [DataMember(Order = 4)] public string Icon { get; set; } = string.Empty;
    [DataMember(Order = 5)] public int TriggerCount { get; set; }
    [DataMember(Order = 6)] public int UniqueCallCount { get; set; }
    [DataMember(Order = 7)] public int AgentChannelCount { get; set; }
    [DataMember(Order = 8)] public int CustomerChannelCount { get; set; }
}

[DataContract]
public class BookmarksInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public DateTime From { get; set; }
    [DataMember(Order = 4)] public DateTime To { get; set; }
    [DataMember(Order = 5)] public List<BookmarkInsightV3Item> Bookmarks { get; set; } = [];
}

/// <summary>
/// Adds no fields. Its ProtoInclude tag 105 alone marks the request as a call outcomes query that
/// carries only the base range.
/// </summary>
[DataContract]
public class CallOutcomesInsightV3Request : InsightsV3RangeRequest
{
}

[DataContract]
public class CallOutcomeInsightV3Item
{
    [DataMember(Order = 1)] public string CallOutcome { get; set; } = string.Empty;
    [DataMember(Order = 2)] public int CallCount { get; set; }
    [DataMember(Order = 3)] public double Percentage { get; set; }
    [DataMember(Order = 4)] public long TotalCallDurationSeconds { get; set; }
    [DataMember(Order = 5)] public int InboundCalls { get; set; }
    [DataMember(Order = 6)] public int OutboundCalls { get; set; }
    [DataMember(Order = 7)] public double AverageSentimentScore { get; set; }
}

[DataContract]
public class CallOutcomesInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public DateTime From { get; set; }
    [DataMember(Order = 4)] public DateTime To { get; set; }
    [DataMember(Order = 5)] public List<CallOutcomeInsightV3Item> Outcomes { get; set; } = [];
}

[DataContract]
public class PlatformUsageInsightV3Request : InsightsV3RangeRequest
{
    [DataMember(Order = 10)] public string[]? UserIds { get; set; }
}

/// <summary>
/// One point of a usage time series, shared by the tenant and per-user platform usage responses.
/// </summary>
[DataContract]
public class PlatformUsageTimeSeriesPoint
{
    [DataMember(Order = 1)] public DateTime Timestamp { get; set; }
    [DataMember(Order = 2)] public int RequestCount { get; set; }
    [DataMember(Order = 3)] public int ErrorCount { get; set; }
    [DataMember(Order = 4)] public long AvgDurationMs { get; set; }
}

/// <summary>
/// Used as the TopEndpoints rows in both platform usage responses.
/// </summary>
[DataContract]
public class PlatformUsageEndpointItem
{
    [DataMember(Order = 1)] public string ActionKey { get; set; } = string.Empty;
    [DataMember(Order = 2)] public int RequestCount { get; set; }
    [DataMember(Order = 3)] public long TotalDurationMs { get; set; }
    [DataMember(Order = 4)] public int ErrorCount { get; set; }
}

[DataContract]
public class UserPlatformUsageInsightV3Item
{
    [DataMember(Order = 1)] public string UserId { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string DisplayName { get; set; } = string.Empty;
    [DataMember(Order = 3)] public int TotalActions { get; set; }
    [DataMember(Order = 4)] public int CallLogViewCount { get; set; }
    /// <summary>
    /// ByAction maps a string key to an int count and starts empty rather than null.
    /// </summary>
    [DataMember(Order = 5)] public Dictionary<string, int> ByAction { get; set; } = [];
}

/// <summary>
/// The tenant response adds a per-user breakdown in Users. The per-user response instead puts
/// UserId at Order 3 and shifts From, To and the lists one number later, so the two layouts are not
/// interchangeable on the wire.
/// </summary>
[DataContract]
public class TenantPlatformUsageInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public DateTime From { get; set; }
    [DataMember(Order = 4)] public DateTime To { get; set; }
    [DataMember(Order = 5)] public List<PlatformUsageTimeSeriesPoint> Series { get; set; } = [];
    [DataMember(Order = 6)] public List<PlatformUsageEndpointItem> TopEndpoints { get; set; } = [];
    [DataMember(Order = 7)] public List<UserPlatformUsageInsightV3Item> Users { get; set; } = [];
}

[DataContract]
public class UserPlatformUsageInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string UserId { get; set; } = string.Empty;
    [DataMember(Order = 4)] public DateTime From { get; set; }
    [DataMember(Order = 5)] public DateTime To { get; set; }
    [DataMember(Order = 6)] public List<PlatformUsageTimeSeriesPoint> Series { get; set; } = [];
    [DataMember(Order = 7)] public List<PlatformUsageEndpointItem> TopEndpoints { get; set; } = [];
}

[DataContract]
public class TenantUserActivityInsightV3Request : InsightsV3RangeRequest
{
    [DataMember(Order = 10)] public string[]? UserIds { get; set; }
}

/// <summary>
/// Combines in one row per user the call stats, platform usage counts, active time and status
/// durations that the agent, platform usage and availability items carry separately.
/// </summary>
[DataContract]
public class TenantUserActivityInsightV3Item
{
    [DataMember(Order = 1)] public string UserId { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string DisplayName { get; set; } = string.Empty;
    [DataMember(Order = 3)] public EnrichedCallStats Calls { get; set; } = new();
    [DataMember(Order = 4)] public int CallLogViewCount { get; set; }
    [DataMember(Order = 5)] public int TotalPlatformActions { get; set; }
    /// <summary>
    /// Both dictionaries here are initialized empty, so a user with no usage or status data still
    /// serializes and reads without null checks.
    /// </summary>
    [DataMember(Order = 6)] public Dictionary<string, int> PlatformUsageByAction { get; set; } = [];
    [DataMember(Order = 7)] public long ActiveTimeSeconds { get; set; }
    [DataMember(Order = 8)] public Dictionary<string, double> StatusDurations { get; set; } = [];
}

[DataContract]
public class TenantUserActivityInsightV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError Error { get; set; }
    [DataMember(Order = 2)] public string TenantId { get; set; } = string.Empty;
    [DataMember(Order = 3)] public DateTime From { get; set; }
    [DataMember(Order = 4)] public DateTime To { get; set; }
    [DataMember(Order = 5)] public List<TenantUserActivityInsightV3Item> Users { get; set; } = [];
}

[DataContract]
public class CallLogViewStatsV3Request : InsightsV3RangeRequest
{
    /// <summary>
    /// CallId is a non-nullable Guid, so a request that never sets it arrives with Guid.Empty
    /// rather than null.
    /// </summary>
    [DataMember(Order = 10)] public Guid CallId { get; set; }
}
