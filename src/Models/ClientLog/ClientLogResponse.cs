/*
 * gRPC reply to a client log submission that holds only an optional Error. JsonIgnore hides the
 * Error from JSON while gRPC still carries it.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.ClientLog;

[DataContract]
public class ClientLogResponse : GrpcResponse
{
    public ClientLogResponse()
    {
    }

    public ClientLogResponse(GrpcError grpcError)
    {
        Error = grpcError;
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }
}
