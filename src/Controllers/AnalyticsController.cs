/*
 * Exposes analytics queries and a Twilio alert webhook as HTTP endpoints, relaying each one to a
 * remote IAnalyticsService. Every action follows the same steps: it resolves the service through
 * discovery, returns an unavailable response if none is found, builds a call context from the
 * current request data and cancellation token, maps route, query, form or body values into a
 * contract request object, and passes the service's reply through FormatResponse. The Twilio
 * endpoint differs: it only contacts the service for alerts at level ERROR and answers with an
 * empty 200 instead of the service result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.Alerts;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using Microsoft.AspNetCore.Authorization;

namespace CYVITIX.Analytics.Contract.Controllers;

/// <summary>
/// Every action requires an authenticated caller unless it opts out with AllowAnonymous, as the
/// Twilio webhook does.
/// </summary>
[Authorize]
public class AnalyticsController : ApiController
{
    /// <summary>
    /// The service is looked up again on every request rather than held here, because the lookup
    /// can yield null when no instance is reachable.
    /// </summary>
    private readonly IDiscoverableService<IAnalyticsService> _analyticsServiceDiscovery;
    /// <summary>
    /// Per-request caller data that ConfigureCallContext turns into the outbound call context for
    /// each service call.
    /// </summary>
    private readonly IRequestData _requestData;
    private readonly ILogger<AnalyticsController> _logger;

    public AnalyticsController(IDiscoverableService<IAnalyticsService> analyticsServiceDiscovery,
        ILogger<AnalyticsController> logger, IRequestData requestData) : base(logger)
    {
        _analyticsServiceDiscovery = analyticsServiceDiscovery;
        _requestData = requestData;
        _logger = logger;
    }

    [HttpGet("campaigns")]
    [ProducesResponseType(typeof(ObjectResponse<CampaignAnalyticsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCampaignAnalyticsAsync([FromQuery] string campaignId, [FromQuery] string userId, CancellationToken cancellationToken = default)
    {
        // A null result means no analytics service instance was found, so the action returns the
        // typed unavailable response declared as 503 and sends no request.
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCampaignAnalyticsAsync));
        
        // The context is built from the request data and the incoming cancellation token, so a
        // client disconnect can cancel the downstream call.
        var context = ConfigureCallContext(_requestData, cancellationToken);
        // A missing userId query value becomes an empty string before it reaches the service,
        // while campaignId is passed on unchanged and can stay null.
        var request = new CampaignAnalyticsRequest
        {
            CampaignId = campaignId,
            UserId = userId ?? string.Empty
        };
        var response = await service.GetCampaignAnalyticsAsync(request, context);
        return FormatResponse(response, nameof(GetCampaignAnalyticsAsync));
    }

    [HttpPost("teams/{teamId}")]
    [ProducesResponseType(typeof(ObjectResponse<TeamStatsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetTeamStatsAsync([FromRoute] string teamId, [FromBody] TeamStatsRequest request, CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetTeamStatsAsync));
        
        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The route value always overwrites any TeamId in the body, so a body with TeamId "a"
        // posted to teams/b is queried for team "b".
        request.TeamId = teamId;
        var response = await service.GetTeamStatsAsync(request, context);
        return FormatResponse(response, nameof(GetTeamStatsAsync));
    }

    /// <summary>
    /// Returns the stats of a specific user within the given time range.
    /// </summary>
    /// <param name="userId">The unique identifier of the user whose stats are requested.</param>
    /// <param name="from">The start date and time of the time range.</param>
    /// <param name="to">The end date and time of the time range.</param>
    /// <returns>An ObjectResponse containing the user's stats for the specified time range.</returns>
    [HttpGet("users")]
    [ProducesResponseType(typeof(ObjectResponse<UserStatsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUserStatsAsync([FromQuery] string userId, [FromQuery] DateTime from, [FromQuery] DateTime to, CancellationToken cancellationToken = default) 
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetUserStatsAsync));
        
        var context = ConfigureCallContext(_requestData, cancellationToken);
        // Because from and to are non-nullable, an omitted query value is bound as the default
        // DateTime rather than null, unlike the nullable range on the call-usage endpoint.
        var request = new UserStatsRequest
        {
            From = from,
            To = to,
            UserId = userId
        };
        var response = await service.GetUserStatsAsync(request, context);
        return FormatResponse(response, nameof(GetUserStatsAsync));
    }


    /// <summary>
    /// Retrieves call queue analytics for a team.
    /// </summary>
    /// <param name="teamId">The unique identifier of the team.</param>
    /// <param name="cancellationToken">A cancellation token for request cancellation.</param>
    /// <returns>An ObjectResponse containing the call queue analytics.</returns>
    [HttpGet("queue")]
    [ProducesResponseType(typeof(ObjectResponse<CallQueueAnalyticsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallQueueAnalytics([FromQuery] string teamId, CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCallQueueAnalytics));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // Only the team id is carried; a missing teamId query value reaches the service as null.
        var request = new CallQueueAnalyticsRequest { TeamId = teamId };
        var response = await service.GetCallQueueAnalytics(request, context);
        return FormatResponse(response, nameof(GetCallQueueAnalytics));
    }

    /// <summary>
    /// Retrieves the audit logs status.
    /// </summary>
    /// <param name="request">The query parameters.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the operation.</param>
    /// <returns>A response containing the list of audit logs.</returns>
    [HttpGet("auditlogs")]
    [ProducesResponseType(typeof(GenericListResponse<Models.AuditLogs.AuditLogsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAuditLogsStatusAsync([FromQuery] AuditLogsRequest request, CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetAuditLogsStatusAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The whole query-bound request object is forwarded unchanged, so any filtering or paging
        // fields it holds are handled by the service.
        var response = await service.GetAuditLogsStatusAsync(request, context);
        return FormatResponse(response, nameof(GetAuditLogsStatusAsync));
    }

    /// <summary>
    /// Receives Twilio alert webhooks and forwards alerts of level ERROR to the analytics service.
    /// </summary>
    [AllowAnonymous]
    [ValidateTwilioRequest]
    [HttpPost("twilioalert")]
    public async Task<IActionResult> GetTwilioCallAlertAsync([FromQuery] string accountName, [FromForm] TwilioAlert request, CancellationToken cancellationToken = default)
    {
        // The comparison is exact and case-sensitive, so "error" or "WARNING" alerts skip the
        // service entirely and still receive the empty 200 at the end.
        if (request.Level == "ERROR")
        {
            _logger.LogInformation("Payload: " + request.Payload);
            // Every field is copied from the form-posted alert, and accountName, which comes from
            // the query string, is added so the service can tell which account raised it.
            var alertRequest = new TwilioAlertRequest
            {
                AccountSid = request.AccountSid,
                Level = request.Level,
                ParentAccountSid = request.ParentAccountSid,
                Payload = request.Payload,
                PayloadType = request.PayloadType,
                Sid = request.Sid,
                Timestamp = request.Timestamp,
                AccountName = accountName,
            };

            // Here the context is built before the service lookup, the reverse of the other
            // actions; neither step depends on the other.
            CallContext context = ConfigureCallContext(_requestData, cancellationToken);
            var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
            // This unavailable response is only reachable for ERROR alerts, since other levels
            // never trigger a lookup.
            if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetTwilioCallAlertAsync));
            // The service's return value is not inspected, so the caller sees the same empty 200
            // whatever the service reports.
            await service.GetCallDetails(alertRequest, context);
        }

        // Both ignored and forwarded alerts end with an empty 200 and no body.
        return new OkResult();
    }

    #region AnalyticsV2

    /// <summary>
    /// Retrieves call usage analytics for a tenant within a given time range.
    /// </summary>
    /// <param name="from">Start date of the range.</param>
    /// <param name="to">End date of the range.</param>
    /// <param name="tenantId">The tenant/team identifier.</param>
    /// <param name="cancellationToken">A cancellation token for request cancellation.</param>
    /// <returns>An ObjectResponse containing call usage metrics.</returns>
    [HttpGet("call-usage")]
    [ProducesResponseType(typeof(ObjectResponse<CallUsageMetricsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallUsageMetricsAsync([FromQuery] DateTime? from, [FromQuery] DateTime? to, [FromQuery] string tenantId, CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken);
        if (service is null) return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCallUsageMetricsAsync));

        var context = ConfigureCallContext(_requestData, cancellationToken);
        // The nullable range lets an omitted from or to reach the service as null, leaving the
        // choice of default range to the service.
        var request = new CallUsageMetricsRequest { From = from, To = to, TenantId = tenantId };
        var response = await service.GetCallUsageMetricsAsync(request, context);
        return FormatResponse(response, nameof(GetCallUsageMetricsAsync));
    }

    #endregion
}
