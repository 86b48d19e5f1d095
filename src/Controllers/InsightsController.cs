/*
 * Exposes insight queries and one client log intake as endpoints, and each of them forwards to an
 * insights backend found through service discovery. Every action follows the same order: resolve
 * the backend with the request's cancellation token, return a service-unavailable response if none
 * is found, build a call context from the shared request data, call the matching backend method,
 * then format the result. The GET actions bind their requests from the query string. The
 * single-contact lookup builds its request from the route, and the log intake takes a JSON array
 * body.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using ProtoBuf.Grpc.Client;

using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.ClientLog;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Service.Base.Services.Context;

namespace CYVITIX.Analytics.Contract.Controllers;

/// <summary>
/// The class-level attribute applies default authorization to every action here without naming a
/// scheme, unlike the ApiKey-only endpoints of the data download controller; each action's declared
/// 401 fits this.
/// </summary>
[Authorize]
public class InsightsController : ApiController
{
    /// <summary>
    /// The backend is resolved again on each action call, and no instance is kept between requests.
    /// </summary>
    private readonly IDiscoverableService<IInsightsService> _insightsServiceDiscovery;
    /// <summary>
    /// Per-request data that ConfigureCallContext combines with the cancellation token to build
    /// backend call options.
    /// </summary>
    private readonly IRequestData _requestData;
    private readonly ILogger<InsightsController> _logger;

    /// <summary>
    /// The logger is passed to the base controller and also kept in _logger.
    /// </summary>
    public InsightsController(IDiscoverableService<IInsightsService> insightsServiceDiscovery,
        ILogger<InsightsController> logger,
        IRequestData requestData) : base(logger)
    {
        _insightsServiceDiscovery = insightsServiceDiscovery;
        _requestData = requestData;
        _logger = logger;
    }

    /// <summary>
    /// Returns team call statistics for the wallboard.
    /// </summary>
    [HttpGet("team/call")]
    [ProducesResponseType(typeof(ObjectResponse<CallStatsInsightResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallWallboardStatsAsync([FromQuery] CallStatsInsightRequest request, CancellationToken cancellationToken = default)
    {
        // Discovery receives the cancellation token too; when it yields null, the action returns
        // before any call context exists.
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(GetCallWallboardStatsAsync));
        }

        // ConfigureCallContext pairs _requestData with the token, and the resulting options are
        // the second argument of every backend call in this controller.
        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        var callWallboardStats = await insightsService.GetCallWallboardStatsAsync(request, callOptions).ConfigureAwait(false);

        // The backend returns a single statistics object, so it goes through FormatResponse rather
        // than the list formatter, matching the ObjectResponse declared for 200.
        return FormatResponse(callWallboardStats, nameof(GetCallWallboardStatsAsync));
    }

    /// <summary>
    /// Returns per-agent call statistics.
    /// </summary>
    [HttpGet("user/call")]
    [ProducesResponseType(typeof(ListResponse<AgentStatsInsightData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAgentCallStatsInsightAsync([FromQuery] AgentCallStatsInsightRequest request, CancellationToken cancellationToken = default)
    {
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(GetAgentCallStatsInsightAsync));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        var agentCallStats = await insightsService.GetAgentCallStatsInsightAsync(request, callOptions).ConfigureAwait(false);

        // The element type is inferred from what the backend returns, while the declared 200 type
        // is ListResponse<AgentStatsInsightData>.
        return FormatListResponse(agentCallStats, nameof(GetAgentCallStatsInsightAsync));
    }

    /// <summary>
    /// Returns per-agent availability statistics.
    /// </summary>
    [HttpGet("user/availability")]
    [ProducesResponseType(typeof(ListResponse<AgentStatusStatData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAgentAvailabilityStatsAsync([FromQuery] AgentAvailabilityStatsRequest request, CancellationToken cancellationToken = default)
    {
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(GetAgentAvailabilityStatsAsync));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        // The request comes from the query string and goes to the backend unchanged.
        var availabilityStats = await insightsService.GetAgentAvailabilityStatsAsync(request, callOptions).ConfigureAwait(false);

        return FormatListResponse(availabilityStats, nameof(GetAgentAvailabilityStatsAsync));
    }

    /// <summary>
    /// Returns call insights for phone contacts.
    /// </summary>
    [HttpGet("contact")]
    [ProducesResponseType(typeof(ListResponse<InsightData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetContactsInsightAsync([FromQuery] ContactsInsightRequest request, CancellationToken cancellationToken = default)
    {
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(GetContactsInsightAsync));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        var wallboardContacts = await insightsService.GetContactsInsightAsync(request, callOptions).ConfigureAwait(false);

        // Here the element type is written out as InsightData, the same type that the
        // single-contact action declares.
        return FormatListResponse<InsightData>(wallboardContacts, nameof(GetContactsInsightAsync));
    }

    /// <summary>
    /// Returns call insights for a single phone contact.
    /// </summary>
    [HttpGet("contact/{contactId}")]
    [ProducesResponseType(typeof(ListResponse<InsightData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetContactInsightAsync([FromRoute] string contactId, CancellationToken cancellationToken = default)
    {
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(GetContactInsightAsync));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        // The route value is copied unchanged into a ContactInsightRequest. Because the template
        // needs a segment after contact, a bare contact path is routed to GetContactsInsightAsync
        // instead of this action.
        var request = new ContactInsightRequest { ContactId = contactId };
        var wallboardContactsStats = await insightsService.GetContactInsightAsync(request, callOptions).ConfigureAwait(false);

        // Although only one contact id is asked for, the result is formatted as a list of
        // InsightData.
        return FormatListResponse(wallboardContactsStats, nameof(GetContactInsightAsync));
    }

    /// <summary>
    /// Returns trending bookmarks.
    /// </summary>
    [HttpGet("bookmarks")]
    [ProducesResponseType(typeof(ListResponse<TrendingBookmarkData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetTrendingBookmarksAsync([FromQuery] TrendingBookmarksRequest request, CancellationToken cancellationToken = default)
    {
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(GetTrendingBookmarksAsync));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        // The query model goes to the backend as bound, so any defaults for missing query values
        // come from the model or the backend.
        var trendingBookmarks = await insightsService.GetTrendingBookmarksAsync(request, callOptions).ConfigureAwait(false);

        return FormatListResponse(trendingBookmarks, nameof(GetTrendingBookmarksAsync));
    }

    /// <summary>
    /// Ingests log entries sent by the client.
    /// </summary>
    [HttpPost("client-logs")]
    [ProducesResponseType(typeof(ClientLogResponse), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> LogFromClient([FromBody] List<ClientLogRequest> logs, CancellationToken cancellationToken = default)
    {
        // The request body is bound as a JSON array into the list of ClientLogRequest entries.
        IInsightsService? insightsService = await _insightsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (insightsService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IInsightsService)), nameof(LogFromClient));
        }

        var callOptions = ConfigureCallContext(_requestData, cancellationToken);
        // The whole list goes to the backend in one call rather than entry by entry.
        var response = await insightsService.CreateClientLogsAsync(logs, callOptions).ConfigureAwait(false);

        // The backend's ClientLogResponse is formatted as one object, not as a list, matching the
        // 200 type declared above.
        return FormatResponse(response, nameof(LogFromClient));
    }
}
