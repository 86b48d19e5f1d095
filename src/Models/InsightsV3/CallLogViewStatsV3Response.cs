/*
 * gRPC response with view statistics for one call: the lifetime view count, the From–To window,
 * the tenant and a time series of usage points.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.InsightsV3;

[DataContract]
public class CallLogViewStatsV3Response : GrpcResponse
{
    /// <summary>
    /// Error overrides the base member and takes order 1, while TenantId takes order 2 even though
    /// it is declared after To.
    /// </summary>
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 3)]
    public Guid CallId { get; set; }

    [DataMember(Order = 4)]
    public int LifetimeViewCount { get; set; }

    [DataMember(Order = 5)]
    public DateTime From { get; set; }

    [DataMember(Order = 6)]
    public DateTime To { get; set; }

    [DataMember(Order = 2)]
    public string TenantId { get; set; } = string.Empty;

    [DataMember(Order = 7)]
    public List<PlatformUsageTimeSeriesPoint> Series { get; set; } = [];
}
