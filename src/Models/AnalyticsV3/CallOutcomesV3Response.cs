/*
 * gRPC response with one tenant's call outcomes and enriched stats. TenantId, CallOutcomes and
 * Metrics all start initialized, so a response holding only an Error still has an empty string, an
 * empty list and default stats.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class CallOutcomesV3Response : GrpcResponse
{
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public string TenantId { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public List<CallOutcome> CallOutcomes { get; set; } = [];

    [DataMember(Order = 4)]
    public EnrichedCallStats Metrics { get; set; } = new();
}
