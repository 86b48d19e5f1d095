/*
 * Exposes two POST endpoints that pass a JSON request body through to a data download backend
 * found by service discovery, and wrap the backend's result as a list response. Each action first
 * resolves the backend with the request's cancellation token and returns a
 * ServiceNotAvaliableResponse when none is found. Otherwise it builds a call context from the
 * shared request data and the token, calls the matching backend method, and hands the result to
 * the base controller's list formatting.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using ProtoBuf.Grpc.Client;

using CYVITIX.Analytics.Contract.Models.DataDownload;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Decorators;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Service.Base.Services.Context;
using Microsoft.AspNetCore.Authorization;

namespace CYVITIX.Analytics.Contract.Controllers;

public class DataDownloadController : ApiController
{
    /// <summary>
    /// The backend is looked up on every action call; no resolved instance is kept in a field
    /// between requests.
    /// </summary>
    private readonly IDiscoverableService<IDataDownloadService> _dataDownloadServiceDiscovery;
    /// <summary>
    /// Per-request data that ConfigureCallContext turns into the call options each backend call
    /// receives.
    /// </summary>
    private readonly IRequestData _requestData;
    private readonly ILogger<DataDownloadController> _logger;

    /// <summary>
    /// The same logger goes to the base controller and into _logger.
    /// </summary>
    public DataDownloadController(IDiscoverableService<IDataDownloadService> dataDownloadServiceDiscovery,
        ILogger<DataDownloadController> logger,
        IRequestData requestData) : base(logger)
    {
        _dataDownloadServiceDiscovery = dataDownloadServiceDiscovery;
        _requestData = requestData;
        _logger = logger;
    }

    /// <summary>
    /// Callers must authenticate with the ApiKey scheme, and LimitRequest caps traffic at 200
    /// requests per window of 60; the declared 503 matches the ServiceNotAvaliableResponse returned
    /// when discovery finds nothing.
    /// </summary>
    [HttpPost("search")]
    [ProducesResponseType(typeof(Models.GenericListResponse<Models.Data.CallRecordForCallDetailsDB>), 200)]
    [ProducesResponseType(typeof(NotFoundResponse), 404)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [Authorize(AuthenticationSchemes = "ApiKey")]
    [LimitRequest(MaxRequests = 200, TimeWindow = 60)]
    public async Task<IActionResult> SearchCallDetails([FromBody] Models.DataDownload.DataDownloadRequest request, CancellationToken cancellationToken = default)
    {
        // The cancellation token is handed to discovery as well as to the later call context, so
        // one token covers both the lookup and the backend call.
        IDataDownloadService? dataDownloadService = await _dataDownloadServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        // A null from discovery ends the action early, so no call context is built and no backend
        // method runs.
        if (dataDownloadService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDataDownloadService)), nameof(SearchCallDetails));
        }

        // The options are built only after a backend is found, and they carry the request data and
        // token into the backend call.
        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        var callDetails = await dataDownloadService.GetCallDetailsAsync(request, callOptions).ConfigureAwait(false);

        // The explicit type argument ties the formatted list to CallRecordForCallDetailsDB,
        // matching the 200 response type declared above.
        return FormatListResponse<Models.Data.CallRecordForCallDetailsDB>(callDetails, nameof(SearchCallDetails));
    }

    [HttpPost("call-logs")]
    [ProducesResponseType(typeof(Models.GenericListResponse<Models.Data.CallLogDB>), 200)]
    [ProducesResponseType(typeof(NotFoundResponse), 404)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [Authorize(AuthenticationSchemes = "ApiKey")]
    [LimitRequest(MaxRequests = 200, TimeWindow = 60)]
    public async Task<IActionResult> GetCallLogs([FromBody] CallLogsRequest request, CancellationToken cancellationToken = default)
    {
        // Same discovery, rate limit and call-context order as SearchCallDetails; only the request
        // type and backend method differ.
        IDataDownloadService? dataDownloadService = await _dataDownloadServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (dataDownloadService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDataDownloadService)), nameof(GetCallLogs));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        var callLogs = await dataDownloadService.GetCallLogsAsync(request, callOptions).ConfigureAwait(false);

        return FormatListResponse<Models.Data.CallLogDB>(callLogs, nameof(GetCallLogs));
    }
}
