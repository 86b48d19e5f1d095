// Stand-in for the maker's base controller (CYVITIX.Service.Base): versioned routing, the call
// context handed to gRPC services, and the turning of their responses into HTTP answers.
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using Grpc.Core;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;

namespace CYVITIX.Service.Base.Controllers;

[ApiController]
[Route("api/v{version:apiVersion}/[controller]")]
public abstract class ApiController : ControllerBase
{
    private readonly ILogger _logger;

    protected ApiController(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>Answers with the response's own status.</summary>
    protected IActionResult FormatResponse(BaseResponse response, string methodName)
    {
        _logger.LogInformation("{Method} answered {Status}: {Message}", methodName, response.StatusCode, response.Message);
        return StatusCode(response.StatusCode, response);
    }

    /// <summary>An error becomes its HTTP status; otherwise 200 with the response as data.</summary>
    protected IActionResult FormatResponse<T>(T response, string methodName) where T : GrpcResponse
        => response.Error is { } error ? FormatError(error, methodName) : Ok(new ObjectResponse<T>(response));

    protected IActionResult FormatListResponse<T>(GrpcListResponse<T> response, string methodName)
        => response.Error is { } error ? FormatError(error, methodName) : Ok(new ListResponse<T>(response.Data));

    /// <summary>Carries the cancellation token and the caller's request data as headers.</summary>
    protected CallContext ConfigureCallContext(IRequestData requestData, CancellationToken cancellationToken)
    {
        var headers = new Metadata
        {
            { "user-id", requestData.UserId ?? string.Empty },
            { "tenant-code", requestData.TenantCode ?? string.Empty },
        };
        return new CallContext(new CallOptions(headers, cancellationToken: cancellationToken));
    }

    private IActionResult FormatError(GrpcError error, string methodName)
    {
        var status = error.Code switch
        {
            Grpc.Core.StatusCode.InvalidArgument or Grpc.Core.StatusCode.OutOfRange or Grpc.Core.StatusCode.FailedPrecondition => 400,
            Grpc.Core.StatusCode.Unauthenticated => 401,
            Grpc.Core.StatusCode.PermissionDenied => 403,
            Grpc.Core.StatusCode.NotFound => 404,
            Grpc.Core.StatusCode.AlreadyExists or Grpc.Core.StatusCode.Aborted => 409,
            Grpc.Core.StatusCode.ResourceExhausted => 429,
            Grpc.Core.StatusCode.Unimplemented => 501,
            Grpc.Core.StatusCode.Unavailable => 503,
            Grpc.Core.StatusCode.DeadlineExceeded => 504,
            _ => 500,
        };
        return FormatResponse(new BaseResponse(status, error.Message), methodName);
    }
}
