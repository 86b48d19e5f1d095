/*
 * gRPC response summarizing one tenant's calls over a From–To window, with an hourly breakdown and
 * enriched stats. From and To are non-nullable, so an unset value arrives as DateTime.MinValue.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class DailyCallSummaryV3Response : GrpcResponse
{
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public string TenantId { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public DateTime From { get; set; }

    [DataMember(Order = 4)]
    public DateTime To { get; set; }

    [DataMember(Order = 5)]
    public int TotalCalls { get; set; }

    /// <summary>
    /// AverageDuration and TotalTalkTime are doubles, and this type does not fix their units.
    /// </summary>
    [DataMember(Order = 6)]
    public double AverageDuration { get; set; }

    /// <summary>
    /// PeakHours and HourlyDistribution have no initializer, so they stay null unless the producer
    /// sets them, unlike Metrics.
    /// </summary>
    [DataMember(Order = 7)]
    public List<string> PeakHours { get; set; }

    [DataMember(Order = 8)]
    public double SuccessRate { get; set; }

    [DataMember(Order = 9)]
    public double TotalTalkTime { get; set; }

    [DataMember(Order = 10)]
    public List<HourlyDistribution> HourlyDistribution { get; set; }

    [DataMember(Order = 11)]
    public EnrichedCallStats Metrics { get; set; } = new();
}
