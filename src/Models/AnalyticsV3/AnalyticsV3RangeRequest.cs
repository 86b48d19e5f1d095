/*
 * Shared date-range request for V3 analytics calls. ProtoInclude tag 101 lets protobuf-net carry a
 * CallDistributionV3Request through this base type, so no member here may use 101.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
[ProtoInclude(101, typeof(CallDistributionV3Request))]
public class AnalyticsV3RangeRequest
{
    [DataMember(Order = 1)]
    public string? TimeRange { get; set; }

    [DataMember(Order = 2)]
    public string? TenantId { get; set; }

    [DataMember(Order = 3)]
    public DateTime? StartDate { get; set; }

    [DataMember(Order = 4)]
    public DateTime? EndDate { get; set; }
}
