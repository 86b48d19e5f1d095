/*
 * Counts tenants, users and numbers, each alongside its active subset. Error sits at tag 7 after
 * the counts and lacks the JsonIgnore the other responses put on it.
 */
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

[DataContract]
public class TenantStatsResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    public int Total { get; set; }

    [DataMember(Order = 2)]
    public int Active { get; set; }

    [DataMember(Order = 3)]
    public int Users { get; set; }

    [DataMember(Order = 4)]
    public int ActiveUsers { get; set; }

    [DataMember(Order = 5)]
    public int Numbers { get; set; }

    [DataMember(Order = 6)]
    public int ActiveNumbers { get; set; }

    [DataMember(Order = 7)]
    public override GrpcError? Error { get; set; }
}
