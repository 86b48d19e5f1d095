// Stand-in for the maker's response types (CYVITIX.Service.Base): the gRPC error carried in every
// response, the gRPC response bases and the HTTP envelopes that ApiController answers with.
using System.Runtime.Serialization;
using Grpc.Core;

namespace CYVITIX.Service.Base.Models
{
    /// <summary>An error a service answers with instead of throwing; Code is the gRPC status.</summary>
    [DataContract]
    public class GrpcError
    {
        public GrpcError()
        {
        }

        public GrpcError(StatusCode code, string message)
        {
            Code = code;
            Message = message;
        }

        [DataMember(Order = 1)]
        public StatusCode Code { get; set; }

        [DataMember(Order = 2)]
        public string Message { get; set; } = string.Empty;
    }
}

namespace CYVITIX.Service.Base.Models.Responses
{
    using CYVITIX.Service.Base.Models;

    /// <summary>A gRPC response; each derived contract places Error at its own field number.</summary>
    public abstract class GrpcResponse
    {
        public abstract GrpcError? Error { get; set; }
    }

    public abstract class GrpcListResponse<T> : GrpcResponse
    {
        public abstract T[] Data { get; set; }
    }

    /// <summary>The HTTP answer's envelope: its status and a message.</summary>
    public class BaseResponse(int statusCode, string message)
    {
        [System.Text.Json.Serialization.JsonIgnore]
        public int StatusCode { get; } = statusCode;

        public string Message { get; } = message;
    }

    public class ObjectResponse<T>(T data) : BaseResponse(200, string.Empty)
    {
        public T Data { get; } = data;
    }

    public class ListResponse<T>(T[] data) : BaseResponse(200, string.Empty)
    {
        public T[] Data { get; } = data;

        public int Count => Data.Length;
    }

    public class ServiceNotAvaliableResponse(string serviceName)
        : BaseResponse(503, $"The service {serviceName} is not available.");

    public class NotFoundResponse(string message) : BaseResponse(404, message);
}
