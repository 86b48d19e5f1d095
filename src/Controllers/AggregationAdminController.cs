/*
 * Exposes two authorized HTTP admin actions that forward to a discovered aggregation admin
 * service: a POST that backfills daily aggregation for a tenant and date range, and a GET that
 * reports job status for a tenant and day. Each action first resolves the service through the
 * discovery wrapper and answers with a service-unavailable response when none is found. Otherwise
 * it builds a CallContext from the current request data and cancellation token, calls the service,
 * and passes the result through the base class's FormatResponse. The backfill body is forwarded
 * unchanged, while the status action packs its query values into a new request object.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using System;
using System.Threading;
using System.Threading.Tasks;
using CYVITIX.Analytics.Contract.Models.Aggregation;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Analytics.Contract.Controllers;

/// <summary>
/// Manages aggregation admin operations.
/// </summary>
[Authorize]
public class AggregationAdminController(
    IDiscoverableService<CYVITIX.Analytics.Contract.Services.IAggregationAdminService> aggregationAdminDiscovery,
    ILogger<AggregationAdminController> logger,
    IRequestData requestData) : ApiController(logger)
{
    private readonly IDiscoverableService<CYVITIX.Analytics.Contract.Services.IAggregationAdminService> _aggregationAdminDiscovery = aggregationAdminDiscovery;
    private readonly IRequestData _requestData = requestData;

    /// <summary>
    /// Backfill daily aggregation data for a specified tenant and date range.
    /// </summary>
    [HttpPost("backfill")]
    [ProducesResponseType(typeof(ObjectResponse<AggregationBackfillResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(400)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> BackfillDailyAggregationAsync([FromBody] AggregationBackfillRequest request, CancellationToken cancellationToken = default)
    {
        // The service is resolved inside each action, not once in the constructor, and the
        // request's cancellation token is passed to the lookup.
        var aggregationAdminService = await this._aggregationAdminDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (aggregationAdminService is null)
        {
            // A null service returns early, before any call context is built. The
            // ServiceNotAvaliableResponse is the shape declared for 503 and is tagged with the
            // action name.
            return FormatResponse(new ServiceNotAvaliableResponse("IAggregationAdminService"), "BackfillDailyAggregationAsync");
        }

        // Only ArgumentException is caught and turned into a 400 carrying its message. Any other
        // exception propagates.
        try
        {
            // The context carries the request data and the cancellation token to the remote call.
            CallContext context = ConfigureCallContext(this._requestData, cancellationToken);
            var response = await aggregationAdminService.BackfillDailyAggregationAsync(request, context).ConfigureAwait(false);
            return FormatResponse(response, "BackfillDailyAggregationAsync");
        }
        catch (ArgumentException ex)
        {
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Gets aggregation job status for a specific tenant and date.
    /// </summary>
    [HttpGet("status")]
    [ProducesResponseType(typeof(ObjectResponse<AggregationJobStatusResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAggregationStatusAsync([FromQuery] string tenantCode, [FromQuery] DateTime date, CancellationToken cancellationToken = default)
    {
        var aggregationAdminService = await this._aggregationAdminDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (aggregationAdminService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("IAggregationAdminService"), "GetAggregationStatusAsync");
        }

        // There is no try block here, so an ArgumentException from this call is not turned into a
        // 400 as it is in backfill.
        CallContext context = ConfigureCallContext(this._requestData, cancellationToken);
        var response = await aggregationAdminService.GetAggregationStatusAsync(new AggregationStatusRequest { TenantCode = tenantCode, Date = date }, context).ConfigureAwait(false);
        return FormatResponse(response, "GetAggregationStatusAsync");
    }
}
