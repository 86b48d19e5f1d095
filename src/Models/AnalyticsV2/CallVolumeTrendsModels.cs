using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for call volume trends
/// </summary>
[DataContract]
public class CallVolumeTrendsRequest
{
    /// <summary>
    /// TimeRange is a free-form string, so the server decides what counts as a valid value.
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
/// gRPC Response model for call volume trends
/// </summary>
[DataContract]
public class CallVolumeTrendsResponse : GrpcResponse
{
    /// <summary>
    /// This is not initialized, so an empty trend list is received as null.
    /// </summary>
    [DataMember(Order = 1)]
    public List<CallVolumeTrend> CallVolumeTrends { get; set; }
    
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}

/// <summary>
/// One day's call count in the volume trend.
/// </summary>
[DataContract]
public class CallVolumeTrend
{
    [DataMember(Order = 1)]
    public string Date { get; set; } // Date in ISO format
    [DataMember(Order = 2)]
    public int Calls { get; set; }
}
