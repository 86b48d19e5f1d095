/*
 * Defines a paged call-log query for one tenant and its response. The request narrows logs by date
 * window, duration bounds, called-via channel and customer number, and carries Limit and Offset.
 * The response returns the logs with the tenant's name and code and an optional Pagination block.
 * Each log holds timing, direction, outcome, agent and contact data, plus recording, transcript
 * and task identifiers as strings.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for customer insights - get_call_logs_v2
/// </summary>
[DataContract]
public class CustomerInsightsCallLogsRequest
{
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
    
    [DataMember(Order = 2)]
    public DateTime? FromDate { get; set; }
    
    [DataMember(Order = 3)]
    public DateTime? ToDate { get; set; }

    /// <summary>
    /// Defaults to 50 when the request is built in code without setting it, and Offset likewise
    /// starts at 0.
    /// </summary>
    [DataMember(Order = 4)]
    public int Limit { get; set; } = 50;

    [DataMember(Order = 5)]
    public int Offset { get; set; } = 0;

    /// <summary>
    /// Is nullable, so an unset bound can be told apart from an explicit zero; MaxDuration follows
    /// the same rule.
    /// </summary>
    [DataMember(Order = 6)]
    public int? MinDuration { get; set; }

    [DataMember(Order = 7)]
    public int? MaxDuration { get; set; }

    [DataMember(Order = 8)]
    public string? CalledVia { get; set; }

    [DataMember(Order = 9)]
    public string? CustomerNumber { get; set; }
}

/// <summary>
/// gRPC Response model for customer insights call logs
/// </summary>
[DataContract]
public class CustomerInsightsCallLogsResponse : GrpcResponse
{
    /// <summary>
    /// Is initialized to an empty list, so a freshly built response with no logs carries an empty
    /// collection rather than null.
    /// </summary>
    [DataMember(Order = 1)]
    public List<CustomerInsightsCallLog> CallLogs { get; set; } = new();

    [DataMember(Order = 2)]
    public string TenantName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public Pagination? Pagination { get; set; }

    [DataMember(Order = 5)]
    public override GrpcError Error { get; set; }
}

/// <summary>
/// Customer insights call log data model
/// </summary>
[DataContract]
public class CustomerInsightsCallLog
{
    [DataMember(Order = 1)]
    public string CallRecordId { get; set; } = string.Empty;
    
    /// <summary>
    /// Is nullable while Duration is not, so a log can lack a start time but always has a numeric
    /// duration, which is 0 if unset.
    /// </summary>
    [DataMember(Order = 2)]
    public DateTime? StartTime { get; set; }
    
    [DataMember(Order = 3)]
    public int Duration { get; set; }
    
    [DataMember(Order = 4)]
    public string Direction { get; set; } = string.Empty;
    
    [DataMember(Order = 5)]
    public string Outcome { get; set; } = string.Empty;
    
    [DataMember(Order = 6)]
    public string Status { get; set; } = string.Empty;
    
    [DataMember(Order = 7)]
    public string AgentName { get; set; } = string.Empty;
    
    [DataMember(Order = 8)]
    public string ContactPhone { get; set; } = string.Empty;
    
    [DataMember(Order = 9)]
    public string CalledVia { get; set; } = string.Empty;
    
    [DataMember(Order = 10)]
    public string MicRecordingUrl { get; set; } = string.Empty;
    
    [DataMember(Order = 11)]
    public string PhoneRecordingUrl { get; set; } = string.Empty;
    
    [DataMember(Order = 12)]
    public string TranscriptUrl { get; set; } = string.Empty;
    
    [DataMember(Order = 13)]
    public string SfTaskId { get; set; } = string.Empty;
}
