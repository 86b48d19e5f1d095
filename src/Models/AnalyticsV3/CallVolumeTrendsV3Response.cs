/*
 * Day-by-day call volume contracts: CallVolumeTrendV3Item is one day's counts, and
 * CallVolumeTrendsV3Response returns a list of them beside a list of CallVolumeTrend items and
 * summary stats. The DataMember Order values become the protobuf field numbers, so renumbering
 * them breaks existing clients.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

/// <summary>
/// One day's aggregate. Date is a plain string, so its format is set by whoever fills it, not by
/// this type.
/// </summary>
[DataContract]
public class CallVolumeTrendV3Item
{
    [DataMember(Order = 1)]
    public string Date { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public int Calls { get; set; }

    [DataMember(Order = 3)]
    public int SuccessfulCalls { get; set; }

    [DataMember(Order = 4)]
    public int VoicemailCalls { get; set; }

    [DataMember(Order = 5)]
    public long TotalInputTokens { get; set; }

    [DataMember(Order = 6)]
    public long TotalOutputTokens { get; set; }

    [DataMember(Order = 7)]
    public int CrmSyncCount { get; set; }

    [DataMember(Order = 8)]
    public int FailedCalls { get; set; }

    [DataMember(Order = 9)]
    public int InboundCalls { get; set; }

    [DataMember(Order = 10)]
    public int OutboundCalls { get; set; }

    /// <summary>Total call duration in seconds</summary>
    [DataMember(Order = 11)]
    public long TotalCallDurationSeconds { get; set; }

    /// <summary>Number of distinct users on calls that day</summary>
    [DataMember(Order = 12)]
    public int ActiveUsers { get; set; }
}

[DataContract]
public class CallVolumeTrendsV3Response : GrpcResponse
{
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public string TenantId { get; set; } = string.Empty;

    /// <summary>
    /// Both trend lists are nullable and have no initializer, so either may be null when unset;
    /// check before iterating.
    /// </summary>
    [DataMember(Order = 3)]
    public List<CallVolumeTrend>? CallVolumeTrends { get; set; }

    [DataMember(Order = 4)]
    public List<CallVolumeTrendV3Item>? EnrichedTrends { get; set; }

    /// <summary>Summary-level enriched stats</summary>
    [DataMember(Order = 5)]
    public EnrichedCallStats Metrics { get; set; } = new();
}
