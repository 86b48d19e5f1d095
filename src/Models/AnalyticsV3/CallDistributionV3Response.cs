/*
 * gRPC response with per-tenant distributions and enriched call stats. Error is overridden here to
 * give it DataMember order 1. Distributions and Metrics start non-null, so an empty result needs
 * no null check.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class CallDistributionV3Response : GrpcResponse
{
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public List<TenantDistribution> Distributions { get; set; } = [];

    [DataMember(Order = 3)]
    public EnrichedCallStats Metrics { get; set; } = new();
}
