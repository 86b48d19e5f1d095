using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for daily call summary retrieval
/// </summary>
[DataContract]
public class DailyCallSummaryRequest
{
    /// <summary>
    /// This request has the same period options as the volume trends request: TimeRange or an
    /// explicit date pair.
    /// </summary>
    [DataMember(Order = 1)]
    public string? TimeRange { get; set; } // "Today", "ThisWeek", "ThisMonth" etc.
    
    [DataMember(Order = 2)]
    public string? TenantId { get; set; }
    
    [DataMember(Order = 3)]
    public DateTime? StartDate { get; set; }
    
    [DataMember(Order = 4)]
    public DateTime? EndDate { get; set; }
}

/// <summary>
/// gRPC Response model for daily call summary data
/// </summary>
[DataContract]
public class DailyCallSummaryResponse : GrpcResponse
{
    /// <summary>
    /// A single aggregate for the chosen period. The list members below are not initialized and
    /// arrive as null when empty.
    /// </summary>
    [DataMember(Order = 1)]
    public int TotalCalls { get; set; }
    [DataMember(Order = 2)]
    public double AverageDuration { get; set; }
    /// <summary>
    /// PeakHours holds strings, so the hour format is fixed by the producer, as is
    /// HourlyDistribution.Hour.
    /// </summary>
    [DataMember(Order = 3)]
    public List<string> PeakHours { get; set; }
    [DataMember(Order = 4)]
    public double SuccessRate { get; set; }
    [DataMember(Order = 5)]
    public double TotalTalkTime { get; set; }
    [DataMember(Order = 6)]
    public List<HourlyDistribution> HourlyDistribution { get; set; }
    [DataMember(Order = 7)]
    public override GrpcError Error { get; set; }
}

/// <summary>
/// Hourly distribution data structure
/// </summary>
[DataContract]
public class HourlyDistribution
{
    [DataMember(Order = 1)]
    public string Hour { get; set; }
    [DataMember(Order = 2)]
    public int Calls { get; set; }
}
