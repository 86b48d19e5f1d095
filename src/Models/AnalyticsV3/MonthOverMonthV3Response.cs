/*
 * gRPC response listing month-over-month comparisons for one tenant. Unlike the other V3 responses
 * here, it carries no EnrichedCallStats, and Comparisons starts as an empty list.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class MonthOverMonthV3Response : GrpcResponse
{
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public string TenantId { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public List<MonthOverMonthComparison> Comparisons { get; set; } = [];
}
