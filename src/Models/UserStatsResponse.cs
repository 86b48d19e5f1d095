/*
 * Returns a user's incoming, outgoing and opportunity figures as floats, or an error. There are no
 * constructors, so callers set properties directly, and JsonIgnore keeps Error out of JSON only.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class UserStatsResponse : GrpcResponse
{
    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public float IncomingCalls { get; set; }

    [DataMember(Order = 3)]
    public float OutgoingCalls { get; set; }

    [DataMember(Order = 4)]
    public float Opportunities { get; set; }
}
