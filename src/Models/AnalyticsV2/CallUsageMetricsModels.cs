/*
 * Models a usage query and its result. The request gives an optional tenant and an optional
 * From/To window. The response echoes the window and returns items keyed by source table, tenant
 * code and year-month, carrying minute, bookmark, topic and average-duration figures.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

[DataContract]
public class CallUsageMetricsRequest
{
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }

    [DataMember(Order = 2)]
    public DateTime? From { get; set; }

    [DataMember(Order = 3)]
    public DateTime? To { get; set; }
}

[DataContract]
public class CallUsageMetricsResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }

    /// <summary>
    /// Is non-nullable unlike the request's From, so the response always carries a date, and left
    /// unset it holds DateTime's default value.
    /// </summary>
    [DataMember(Order = 2)]
    public DateTime From { get; set; }

    [DataMember(Order = 3)]
    public DateTime To { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, so consumers can iterate without a null check.
    /// </summary>
    [DataMember(Order = 4)]
    public List<CallUsageMetricsItem> Items { get; set; } = [];

    [DataMember(Order = 5)]
    public override GrpcError Error { get; set; }
}

[DataContract]
public class CallUsageMetricsItem
{
    [DataMember(Order = 1)]
    public string SourceTable { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string YearMonth { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public decimal TotalMinutes { get; set; }

    [DataMember(Order = 5)]
    public long TotalBookmarks { get; set; }

    [DataMember(Order = 6)]
    public long TotalTopics { get; set; }

    [DataMember(Order = 7)]
    public decimal AvgCallDurationSeconds { get; set; }

    [DataMember(Order = 8)]
    public decimal AvgCallDurationMinutes { get; set; }
}
