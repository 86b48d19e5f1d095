/*
 * Exposes version 3.0 insight reports as authorized HTTP GET endpoints and forwards each one to
 * whichever IInsightsV3Service instance the discovery wrapper resolves at call time. Every action
 * follows the same order: resolve the service, return the unavailability response early if none
 * was found, build a call context from the shared per-request data, then pass a request object
 * built from the query and route values. The controller does no validation or computation of its
 * own. Date ranges, time-range strings, user lists and limits pass through unchanged, so their
 * meaning and checks belong to the service. All results, including the unavailability case, become
 * HTTP results through the inherited FormatResponse.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Decorators;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Analytics.Contract.Controllers.v3;

/// <summary>
/// v3 Insights controller.
/// </summary>
[ApiVersion("3.0")]
[Authorize]
[TrackPlatformUsage("ViewInsights", ResourceIdRouteKey = "")]
public class InsightsController(
    IDiscoverableService<IInsightsV3Service> insightsServiceDiscovery,
    ILogger<InsightsController> logger,
    IRequestData requestData)
    : ApiController(logger)
{
    /// <summary>
    /// Holds the discovery wrapper rather than a service instance, so each action resolves the
    /// service anew and sees whether an implementation is reachable at that moment.
    /// </summary>
    private readonly IDiscoverableService<IInsightsV3Service> _insightsServiceDiscovery = insightsServiceDiscovery;
    /// <summary>
    /// Per-request data that each action hands to ConfigureCallContext; the controller reads
    /// nothing from it directly.
    /// </summary>
    private readonly IRequestData _requestData = requestData;

    /// <summary>
    /// Gets team-level call insight statistics.
    /// </summary>
    [HttpGet("team/call")]
    [ProducesResponseType(typeof(ObjectResponse<TeamCallInsightV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetTeamCallInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] string teamId,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // The request's cancellation token goes to the lookup and later to the call context, so
        // both the discovery step and the service call receive the same token.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        // A null result means no implementation could be resolved; the action stops here without
        // building a context or a request object.
        if (service is null)
        {
            // The response names the unavailable contract by its interface name, and the action
            // name is passed so the formatted result is tied to this endpoint; the 503 entry in
            // the attributes documents this path.
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetTeamCallInsightAsync));
        }

        // Built only after the service is known to exist, carrying the request data and the
        // cancellation token into the service call.
        var context = ConfigureCallContext(_requestData, cancellationToken);

        // From, To and TimeRange are forwarded as given, so a caller may send an explicit range, a
        // named range, both or neither; omitted values arrive as null and the service decides how
        // they combine.
        var response = await service.GetTeamCallInsightAsync(
            new TeamCallInsightV3Request
            {
                TenantId = tenantId,
                TeamId = teamId,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        // Uses the same action name as the early return, so success and unavailability results are
        // formatted under one name.
        return FormatResponse(response, nameof(GetTeamCallInsightAsync));
    }

    /// <summary>
    /// Gets agent-level call insight statistics.
    /// </summary>
    [HttpGet("user/call")]
    [ProducesResponseType(typeof(ObjectResponse<AgentCallInsightV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAgentCallInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] string teamId,
        [FromQuery] string? callDirection,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // Same lookup-then-context order as the team endpoint; only the request type and the extra
        // CallDirection filter differ.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetAgentCallInsightAsync));
        }

        // Created per request, after the null check, exactly as in the other actions.
        var context = ConfigureCallContext(_requestData, cancellationToken);

        // CallDirection is an optional free-form string; when omitted it is null, and it is not
        // checked against any set of directions here.
        var response = await service.GetAgentCallInsightAsync(
            new AgentCallInsightV3Request
            {
                TenantId = tenantId,
                TeamId = teamId,
                CallDirection = callDirection,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        // The response type depends on what the service returns; the controller adds nothing to
        // it.
        return FormatResponse(response, nameof(GetAgentCallInsightAsync));
    }

    /// <summary>
    /// Gets agent availability insight for the specified users.
    /// </summary>
    [HttpGet("user/availability")]
    [ProducesResponseType(typeof(ObjectResponse<AgentAvailabilityInsightV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAgentAvailabilityInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] string[] userIds,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // userIds binds from repeated query keys, so ?userIds=a&userIds=b yields a two-element
        // array that goes straight into the request.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetAgentAvailabilityInsightAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        // The array is assigned directly with no deduplication or trimming, so duplicate or empty
        // IDs reach the service as sent.
        var response = await service.GetAgentAvailabilityInsightAsync(
            new AgentAvailabilityInsightV3Request
            {
                TenantId = tenantId,
                UserIds = userIds,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetAgentAvailabilityInsightAsync));
    }

    /// <summary>
    /// Gets bookmarks insight.
    /// </summary>
    [HttpGet("bookmarks")]
    [ProducesResponseType(typeof(ObjectResponse<BookmarksInsightV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetBookmarksInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        [FromQuery] int limit = 15,
        CancellationToken cancellationToken = default)
    {
        // limit defaults to 15 when the query omits it, so ?tenantId=t builds a request with Limit
        // = 15; zero or negative values are not rejected here.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetBookmarksInsightAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        var response = await service.GetBookmarksInsightAsync(
            new BookmarksInsightV3Request
            {
                TenantId = tenantId,
                From = from,
                To = to,
                TimeRange = timeRange,
                Limit = limit
            },
            context).ConfigureAwait(false);

        // The response is formatted under this action's name whatever limit was applied by the
        // service.
        return FormatResponse(response, nameof(GetBookmarksInsightAsync));
    }

    /// <summary>
    /// Gets call outcomes insight.
    /// </summary>
    [HttpGet("call-outcomes")]
    [ProducesResponseType(typeof(ObjectResponse<CallOutcomesInsightV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallOutcomesInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // Call outcomes take only the tenant and time filters; this endpoint offers no team or
        // user narrowing.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetCallOutcomesInsightAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        var response = await service.GetCallOutcomesInsightAsync(
            new CallOutcomesInsightV3Request
            {
                TenantId = tenantId,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        // The result passes through FormatResponse unchanged, as in the other actions.
        return FormatResponse(response, nameof(GetCallOutcomesInsightAsync));
    }

    /// <summary>
    /// Gets tenant-wide platform usage insight.
    /// </summary>
    [HttpGet("tenant/platform-usage")]
    [ProducesResponseType(typeof(ObjectResponse<TenantPlatformUsageInsightV3Response>), 200)]
    public async Task<IActionResult> GetTenantPlatformUsageInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] string[] userIds,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // This action and the user platform-usage action below build a
        // PlatformUsageInsightV3Request with identical fields; only the service method called
        // differs, so the tenant-wide versus per-user distinction is made entirely by the service.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetTenantPlatformUsageInsightAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        // userIds is included even for the tenant-wide call, so any filtering by user is left to
        // the service.
        var response = await service.GetTenantPlatformUsageInsightAsync(
            new PlatformUsageInsightV3Request
            {
                TenantId = tenantId,
                UserIds = userIds,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetTenantPlatformUsageInsightAsync));
    }

    /// <summary>
    /// Gets platform usage insight for the specified users.
    /// </summary>
    [HttpGet("user/platform-usage")]
    [ProducesResponseType(typeof(ObjectResponse<UserPlatformUsageInsightV3Response>), 200)]
    public async Task<IActionResult> GetUserPlatformUsageInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] string[] userIds,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // Shares its request type with the tenant platform-usage action, so a change to
        // PlatformUsageInsightV3Request affects both endpoints.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetUserPlatformUsageInsightAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        // Same fields as the tenant call above; only the target service method changes.
        var response = await service.GetUserPlatformUsageInsightAsync(
            new PlatformUsageInsightV3Request
            {
                TenantId = tenantId,
                UserIds = userIds,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetUserPlatformUsageInsightAsync));
    }

    /// <summary>
    /// Gets tenant-wide user activity insight.
    /// </summary>
    [HttpGet("tenant/user-activity")]
    [ProducesResponseType(typeof(ObjectResponse<TenantUserActivityInsightV3Response>), 200)]
    public async Task<IActionResult> GetTenantUserActivityInsightAsync(
        [FromQuery] string tenantId,
        [FromQuery] string[] userIds,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // Tenant user activity also accepts userIds, which are forwarded unchanged alongside the
        // tenant identifier.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetTenantUserActivityInsightAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        // Uses its own TenantUserActivityInsightV3Request type, unlike the two platform-usage
        // actions, which share one request type.
        var response = await service.GetTenantUserActivityInsightAsync(
            new TenantUserActivityInsightV3Request
            {
                TenantId = tenantId,
                UserIds = userIds,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetTenantUserActivityInsightAsync));
    }

    /// <summary>
    /// Gets view statistics for a specific call log.
    /// </summary>
    [HttpGet("call/{callId:guid}/view-stats")]
    [ProducesResponseType(typeof(ObjectResponse<CallLogViewStatsV3Response>), 200)]
    public async Task<IActionResult> GetCallLogViewStatsAsync(
        Guid callId,
        [FromQuery] string tenantId,
        [FromQuery] DateTime? from,
        [FromQuery] DateTime? to,
        [FromQuery] string? timeRange,
        CancellationToken cancellationToken = default)
    {
        // The {callId:guid} route constraint means a non-GUID segment never matches this route, so
        // callId is already a parsed Guid when the action runs.
        var service = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsV3Service)), nameof(GetCallLogViewStatsAsync));
        }

        var context = ConfigureCallContext(_requestData, cancellationToken);

        // The route value is copied into the request together with the tenant and time filters
        // taken from the query.
        var response = await service.GetCallLogViewStatsAsync(
            new CallLogViewStatsV3Request
            {
                TenantId = tenantId,
                CallId = callId,
                From = from,
                To = to,
                TimeRange = timeRange
            },
            context).ConfigureAwait(false);

        // Formatted under this action's name, like every other endpoint in the controller.
        return FormatResponse(response, nameof(GetCallLogViewStatsAsync));
    }
}
