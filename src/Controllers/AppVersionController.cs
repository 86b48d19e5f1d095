/*
 * Exposes CRUD endpoints for application version records, plus a version check, by relaying each
 * request to a remote IAppVersionService. Each action resolves the service through discovery,
 * answers with an unavailable response when none is found, builds a call context from the current
 * request data and cancellation token, wraps route and body values into a contract request, and
 * passes the reply through a formatting helper. Only the check endpoint can be called without
 * authentication.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.AppVersion;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using Microsoft.AspNetCore.Authorization;

namespace CYVITIX.Analytics.Contract.Controllers;

/// <summary>
/// All actions need an authenticated caller except CheckVersionAsync, which opts out with
/// AllowAnonymous.
/// </summary>
[Authorize]
public class AppVersionController : ApiController
{
    /// <summary>
    /// The service is resolved per call because discovery can return null, and each action checks
    /// for that before building any request.
    /// </summary>
    private readonly IDiscoverableService<IAppVersionService> _appVersionServiceDiscovery;
    private readonly IRequestData _requestData;
    private readonly ILogger<AppVersionController> _logger;

    public AppVersionController(IDiscoverableService<IAppVersionService> appVersionServiceDiscovery,
        ILogger<AppVersionController> logger, IRequestData requestData) : base(logger)
    {
        _appVersionServiceDiscovery = appVersionServiceDiscovery;
        _requestData = requestData;
        _logger = logger;
    }

    [HttpPost]
    [ProducesResponseType(typeof(ObjectResponse<AppVersionResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> CreateAppVersionAsync(
        [FromBody] AppVersionRequest request,
        CancellationToken cancellationToken = default)
    {
        // When no version service is reachable, the action returns the typed unavailable response
        // declared as 503 and does not call the service.
        var service = await _appVersionServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAppVersionService)), nameof(CreateAppVersionAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The body is forwarded as is; any checks on its fields happen in the service.
        var response = await service.CreateAppVersionAsync(request, context);
        return FormatResponse(response, nameof(CreateAppVersionAsync));
    }

    [HttpGet("{id}")]
    [ProducesResponseType(typeof(ObjectResponse<AppVersionResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAppVersionAsync(
        [FromRoute] Guid id,
        CancellationToken cancellationToken = default)
    {
        var service = await _appVersionServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAppVersionService)), nameof(GetAppVersionAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The route Guid is wrapped in an id request object because the service contract takes
        // request messages rather than bare values.
        var response = await service.GetAppVersionAsync(new AppVersionIdRequest { Id = id }, context);
        return FormatResponse(response, nameof(GetAppVersionAsync));
    }

    [HttpGet]
    [ProducesResponseType(typeof(GenericListResponse<AppVersionResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAllAppVersionsAsync(CancellationToken cancellationToken = default)
    {
        var service = await _appVersionServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAppVersionService)), nameof(GetAllAppVersionsAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // An empty list request asks for every version, and the list helper is used here because
        // the declared result is a list response, not a single object.
        var response = await service.GetAllAppVersionsAsync(new AppVersionListRequest(), context);
        return FormatListResponse(response, nameof(GetAllAppVersionsAsync));
    }

    [HttpPut("{id}")]
    [ProducesResponseType(typeof(ObjectResponse<AppVersionResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateAppVersionAsync(
        [FromRoute] Guid id,
        [FromBody] AppVersionRequest request,
        CancellationToken cancellationToken = default)
    {
        var service = await _appVersionServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAppVersionService)), nameof(UpdateAppVersionAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The route id and the body are combined into one update message, so the version to change
        // is chosen only by the route.
        var response = await service.UpdateAppVersionAsync(new AppVersionUpdateRequest { Id = id, Request = request }, context);
        return FormatResponse(response, nameof(UpdateAppVersionAsync));
    }

    [HttpDelete("{id}")]
    [ProducesResponseType(typeof(ObjectResponse<bool>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> DeleteAppVersionAsync(
        [FromRoute] Guid id,
        CancellationToken cancellationToken = default)
    {
        var service = await _appVersionServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAppVersionService)), nameof(DeleteAppVersionAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The declared result is a boolean wrapped in an object response instead of the deleted
        // record.
        var response = await service.DeleteAppVersionAsync(new AppVersionIdRequest { Id = id }, context);
        return FormatResponse(response, nameof(DeleteAppVersionAsync));
    }

    /// <summary>
    /// Anonymous access lets callers check their version before signing in, so no 401 response is
    /// declared for this action.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("check")]
    [ProducesResponseType(typeof(ObjectResponse<VersionCheckResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    public async Task<IActionResult> CheckVersionAsync(
        [FromQuery] string? currentVersion,
        CancellationToken cancellationToken = default)
    {
        var service = await _appVersionServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAppVersionService)), nameof(CheckVersionAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // currentVersion is nullable and passed through unchanged, so an omitted query value
        // reaches the service as null.
        var request = new VersionCheckRequest { CurrentVersion = currentVersion };
        var response = await service.CheckVersionAsync(request, context);
        return FormatResponse(response, nameof(CheckVersionAsync));
    }
}
