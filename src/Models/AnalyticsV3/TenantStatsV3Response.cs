/*
 * Returns counts of tenants, users and Numbers, each paired with an active subset, plus a 30-day
 * EnrichedCallStats summary, all in one gRPC response.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class TenantStatsV3Response : GrpcResponse
{
    [DataMember(Order = 1)] public override GrpcError        Error                { get; set; }
    [DataMember(Order = 2)] public int                       Total                { get; set; }
    [DataMember(Order = 3)] public int                       Active               { get; set; }
    [DataMember(Order = 4)] public int                       Users                { get; set; }
    [DataMember(Order = 5)] public int                       ActiveUsers          { get; set; }
    [DataMember(Order = 6)] public int                       Numbers              { get; set; }
    [DataMember(Order = 7)] public int                       ActiveNumbers        { get; set; }
    /// <summary>
    /// Is initialized with new(), so the summary object is not null on a freshly created response.
    /// </summary>
    [DataMember(Order = 8)] public EnrichedCallStats         Last30DaysMetrics    { get; set; } = new();
}
