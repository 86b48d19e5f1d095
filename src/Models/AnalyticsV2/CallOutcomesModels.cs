/*
 * Defines the call outcomes query, which names a tenant with a date window or time-range label.
 * Its response holds a list of outcomes, each with a count, a percentage and a nested sentiment
 * breakdown.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for call outcomes/analytics
/// </summary>
[DataContract]
public class CallOutcomesRequest
{
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
    [DataMember(Order = 2)]
    public DateTime? StartDate { get; set; }
    [DataMember(Order = 3)]
    public DateTime? EndDate { get; set; }
    [DataMember(Order = 4)]
    public string? TimeRange { get; set; }
}

/// <summary>
/// gRPC Response model for call outcomes/analytics
/// </summary>
[DataContract]
public class CallOutcomesResponse : GrpcResponse
{
    /// <summary>
    /// Has no initializer, so the list stays null until assigned.
    /// </summary>
    [DataMember(Order = 1)]
    public List<CallOutcome> CallOutcomes { get; set; }
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}
[DataContract]
public class CallOutcome
{
    [DataMember(Order = 1)]
    public string Outcome { get; set; } // Connected, Missed, Busy, Failed
    [DataMember(Order = 2)]
    public int Count { get; set; }
    [DataMember(Order = 3)]
    public double Percentage { get; set; }
    /// <summary>
    /// Is reference-typed with no initializer, so an outcome can arrive without a sentiment
    /// breakdown and consumers need a null check before reading its fields.
    /// </summary>
    [DataMember(Order = 4)]
    public SentimentDistribution SentimentDistribution { get; set; }
}

[DataContract]
public class SentimentDistribution
{
    [DataMember(Order = 1)]
    public double Positive { get; set; }
    [DataMember(Order = 2)]
    public double Neutral { get; set; }
    [DataMember(Order = 3)]
    public double Negative { get; set; }
    [DataMember(Order = 4)]
    public double AverageSentiment { get; set; }
}
