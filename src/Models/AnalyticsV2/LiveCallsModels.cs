using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for get_live_calls_v2
/// </summary>
[DataContract]
public class LiveCallsRequest
{
    /// <summary>
    /// This is the only filter. Null TenantId is allowed by the type.
    /// </summary>
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
}

/// <summary>
/// gRPC Response model for user live calls
/// "Live calls" = calls where Parent_Call_Status = 'inprogress' (ISV/outbound calls)
/// </summary>
[DataContract]
public class LiveCallsResponse : GrpcResponse
{
    /// <summary>
    /// This is not initialized, so no live calls arrive as null rather than an empty list.
    /// </summary>
    [DataMember(Order = 1)]
    public List<LiveCall> LiveCalls { get; set; }
    
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}

/// <summary>
/// Represents a live call with its parent and all child calls
/// </summary>
[DataContract]
public class LiveCall
{
    [DataMember(Order = 1)]
    public string ParentCallSid { get; set; }
    [DataMember(Order = 2)]
    public string? CallRecordId { get; set; }
    [DataMember(Order = 3)]
    public string? TenantCode { get; set; }
    [DataMember(Order = 4)]
    public string ParentCallStatus { get; set; }
    [DataMember(Order = 5)]
    public string? FromNumber { get; set; }
    [DataMember(Order = 6)]
    public string? ToNumber { get; set; }
    [DataMember(Order = 7)]
    public string? TeamId { get; set; }
    [DataMember(Order = 8)]
    public int LastCallSequenceNo { get; set; }
    /// <summary>
    /// CreatedOn is a string, not a DateTime, so clients must parse whatever format the server
    /// writes.
    /// </summary>
    [DataMember(Order = 9)]
    public string CreatedOn { get; set; }
    [DataMember(Order = 10)]
    public List<ChildCall> ChildCalls { get; set; }
}

/// <summary>
/// Represents a child call attempt with progress events
/// </summary>
[DataContract]
public class ChildCall
{
    [DataMember(Order = 1)]
    public string ChildCallSid { get; set; }
    [DataMember(Order = 2)]
    public string UserId { get; set; }
    [DataMember(Order = 3)]
    public int CallSequenceNo { get; set; }
    [DataMember(Order = 4)]
    public int CallDuration { get; set; }
    [DataMember(Order = 5)]
    public string? LastSipResponse { get; set; }
    /// <summary>
    /// ProgressEvents is null when none are sent. Order events by SequenceNumber, not by list
    /// position, unless the producer guarantees the order.
    /// </summary>
    [DataMember(Order = 6)]
    public List<ProgressEvent>? ProgressEvents { get; set; }
}

/// <summary>
/// Represents a progress event in a call
/// </summary>
[DataContract]
public class ProgressEvent
{
    [DataMember(Order = 1)]
    public string ProgressStatus { get; set; }
    [DataMember(Order = 2)]
    public int SequenceNumber { get; set; }
    [DataMember(Order = 3)]
    public string Timestamp { get; set; }
    [DataMember(Order = 4)]
    public string? SipResponseCode { get; set; }
}
