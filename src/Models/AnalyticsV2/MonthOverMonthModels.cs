/*
 * Defines a month-over-month comparison. The request names a tenant and two month/year pairs. The
 * response holds a list of comparisons, each naming a metric with its current and previous values
 * and a change percentage.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for month-over-month analysis
/// </summary>
[DataContract]
public class MonthOverMonthRequest
{
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
    /// <summary>
    /// These four are plain ints with no defaults or range checks here, so an unset month or year
    /// arrives as 0.
    /// </summary>
    [DataMember(Order = 2)]
    public int CurrentMonth { get; set; }
    [DataMember(Order = 3)]
    public int CurrentYear { get; set; }
    [DataMember(Order = 4)]
    public int PreviousMonth { get; set; }
    [DataMember(Order = 5)]
    public int PreviousYear { get; set; }
}

/// <summary>
/// gRPC Response model for month-over-month analysis
/// </summary>
[DataContract]
public class MonthOverMonthResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    public List<MonthOverMonthComparison> Comparisons { get; set; }
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}
[DataContract]
public class MonthOverMonthComparison
{
    [DataMember(Order = 1)]
    public string Metric { get; set; } // "TotalCalls", "AverageDuration", "SuccessRate"
    /// <summary>
    /// These values are doubles, so count-style metrics share one type with averages and rates.
    /// </summary>
    [DataMember(Order = 2)]
    public double CurrentMonth { get; set; }
    [DataMember(Order = 3)]
    public double PreviousMonth { get; set; }
    [DataMember(Order = 4)]
    public double ChangePercentage { get; set; }
}
