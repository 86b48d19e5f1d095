/*
 * Carries a call queue analytics result over gRPC. It holds either a GrpcError or two
 * CallQueueAnalyticsData sets, one for totals and one for averages, and each field's wire position
 * is fixed by its DataMember Order.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class CallQueueAnalyticsResponse : GrpcResponse
{
    /// <summary>
    /// The error constructor leaves Total and AvarageTimes null, so a consumer has to look at Error
    /// before reading either set.
    /// </summary>
    public CallQueueAnalyticsResponse(GrpcError error) => Error = error;
    public CallQueueAnalyticsResponse(CallQueueAnalyticsData total, CallQueueAnalyticsData avarageTimes) 
    {
        Total = total;
        AvarageTimes = avarageTimes;
    }

    /// <summary>
    /// Gives serializers a parameterless way to create the object before they fill its members.
    /// </summary>
    protected CallQueueAnalyticsResponse() { }

    /// <summary>
    /// JsonIgnore keeps Error out of System.Text.Json output, but DataMember Order 1 still sends it
    /// on the gRPC wire.
    /// </summary>
    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public CallQueueAnalyticsData Total { get; set; }

    [DataMember(Order = 3)]
    public CallQueueAnalyticsData AvarageTimes { get; set; }
}
