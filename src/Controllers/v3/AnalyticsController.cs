/*
 * Serves version 3.0 analytics reports over HTTP GET, passing each request on to an analytics
 * service that is looked up through service discovery on every call. Each action first resolves
 * the service. If none is found, it returns a ServiceNotAvaliableResponse, which is the type
 * declared for status 503, and does no further work. Otherwise it builds a call context from the
 * injected request data and the cancellation token, packs its query values into a request object,
 * and returns the service's result through FormatResponse. The controller keeps no state between
 * requests beyond its injected dependencies.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.AnalyticsV3;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Decorators;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Analytics.Contract.Controllers.v3;

/// <summary>
/// These class-level attributes apply to every action: each requires an authorized caller, is
/// versioned as 3.0 and carries the ViewAnalytics usage-tracking tag.
/// </summary>
[ApiVersion("3.0")]
[Authorize]
[TrackPlatformUsage("ViewAnalytics", ResourceIdRouteKey = "")]
public class AnalyticsController : ApiController
{
    /// <summary>
    /// Holds the discovery wrapper rather than the service itself, so the service is resolved on
    /// each request and the lookup may yield null.
    /// </summary>
    private readonly IDiscoverableService<IAnalyticsV3Service> _analyticsServiceDiscovery;
    /// <summary>
    /// Supplies the per-request data that every action turns into a call context before calling the
    /// service.
    /// </summary>
    private readonly IRequestData _requestData;

    /// <summary>
    /// The logger goes only to the ApiController base; this class does not keep a copy of it.
    /// </summary>
    public AnalyticsController(
        IDiscoverableService<IAnalyticsV3Service> analyticsServiceDiscovery,
        ILogger<AnalyticsController> logger,
        IRequestData requestData) : base(logger)
    {
        _analyticsServiceDiscovery = analyticsServiceDiscovery;
        _requestData = requestData;
    }

    [HttpGet("daily-summary")]
    [ProducesResponseType(typeof(ObjectResponse<DailyCallSummaryV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetDailyCallSummaryAsync(
        [FromQuery] string timeRange,
        [FromQuery] string tenantId,
        [FromQuery] DateTime? startDate,
        [FromQuery] DateTime? endDate,
        CancellationToken cancellationToken = default)
    {
        // The cancellation token is passed to the lookup as well as to the service call, so an
        // aborted request can stop the discovery step too.
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        // Returns before any call context is built, so when the service is unavailable nothing is
        // sent downstream.
        if (service is null)
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)), nameof(GetDailyCallSummaryAsync));

        // The context is created only after the service is resolved and is handed to the service
        // together with the request object.
        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // Query values pass through unchanged; the dates stay null when absent, and how timeRange
        // relates to the dates is decided by the service.
        var response = await service.GetDailyCallSummaryAsync(new AnalyticsV3RangeRequest
        {
            TimeRange = timeRange,
            TenantId = tenantId,
            StartDate = startDate,
            EndDate = endDate
        }, ctx).ConfigureAwait(false);

        // The service's response is passed through as is; the action name is given to
        // FormatResponse as a label.
        return FormatResponse(response, nameof(GetDailyCallSummaryAsync));
    }

    [HttpGet("call-volume-trends")]
    [ProducesResponseType(typeof(ObjectResponse<CallVolumeTrendsV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallVolumeTrendsAsync(
        [FromQuery] string timeRange,
        [FromQuery] string tenantId,
        [FromQuery] DateTime? startDate,
        [FromQuery] DateTime? endDate,
        CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)), nameof(GetCallVolumeTrendsAsync));

        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // Uses the same range request shape as the daily summary; only the service method called
        // differs.
        var response = await service.GetCallVolumeTrendsAsync(new AnalyticsV3RangeRequest
        {
            TimeRange = timeRange,
            TenantId = tenantId,
            StartDate = startDate,
            EndDate = endDate
        }, ctx).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetCallVolumeTrendsAsync));
    }

    [HttpGet("call-distribution")]
    [ProducesResponseType(typeof(ObjectResponse<CallDistributionV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallDistributionAsync(
        [FromQuery] string distributionType,
        [FromQuery] string timeRange,
        [FromQuery] string tenantId,
        [FromQuery] DateTime? startDate,
        [FromQuery] DateTime? endDate,
        CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)), nameof(GetCallDistributionAsync));

        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // This is the only range endpoint whose request adds DistributionType, alongside the usual
        // range and tenant fields.
        var response = await service.GetCallDistributionAsync(new CallDistributionV3Request
        {
            DistributionType = distributionType,
            TimeRange = timeRange,
            TenantId = tenantId,
            StartDate = startDate,
            EndDate = endDate
        }, ctx).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetCallDistributionAsync));
    }

    [HttpGet("call-outcomes")]
    [ProducesResponseType(typeof(ObjectResponse<CallOutcomesV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCallOutcomesAsync(
        [FromQuery] string timeRange,
        [FromQuery] string tenantId,
        [FromQuery] DateTime? startDate,
        [FromQuery] DateTime? endDate,
        CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)), nameof(GetCallOutcomesAsync));

        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // Uses the same range request shape as the daily-summary and call-volume actions.
        var response = await service.GetCallOutcomesAsync(new AnalyticsV3RangeRequest
        {
            TimeRange = timeRange,
            TenantId = tenantId,
            StartDate = startDate,
            EndDate = endDate
        }, ctx).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetCallOutcomesAsync));
    }

    [HttpGet("month-over-month")]
    [ProducesResponseType(typeof(ObjectResponse<MonthOverMonthV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetMonthOverMonthComparisonAsync(
        [FromQuery] string tenantId,
        [FromQuery] int? currentMonth,
        [FromQuery] int? currentYear,
        [FromQuery] int? previousMonth,
        [FromQuery] int? previousYear,
        CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)), nameof(GetMonthOverMonthComparisonAsync));

        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // UtcNow is read once, so the default month and year come from the same instant even when
        // a request runs across a month or year boundary.
        var now = DateTime.UtcNow;
        var month = currentMonth ?? now.Month;
        var year = currentYear ?? now.Year;
        // The previous period defaults from the resolved current month, not from today. Example:
        // with currentMonth=1 and currentYear=2024, prevMonth becomes 12 and prevYear becomes
        // 2023. With only currentMonth=3 given, prevMonth becomes 2 in the current year.
        var prevMonth = previousMonth ?? (month == 1 ? 12 : month - 1);
        // prevYear is worked out from month even when previousMonth is supplied. Example:
        // currentMonth=1 with previousMonth=6 still gives year minus one. Month values are passed
        // on without range checks.
        var prevYear = previousYear ?? (month == 1 ? year - 1 : year);
        var response = await service.GetMonthOverMonthComparisonAsync(new MonthOverMonthRequest
        {
            TenantId = tenantId,
            CurrentMonth = month,
            CurrentYear = year,
            PreviousMonth = prevMonth,
            PreviousYear = prevYear
        }, ctx).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetMonthOverMonthComparisonAsync));
    }

    [HttpGet("tenant-stats")]
    [ProducesResponseType(typeof(ObjectResponse<TenantStatsV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetTenantStatsAsync(
        [FromQuery] string tenantId,
        CancellationToken cancellationToken = default)
    {
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)), nameof(GetTenantStatsAsync));

        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // Only the tenant id is sent; this endpoint has no time-range parameters.
        var response = await service.GetTenantStatsAsync(new TenantStatsRequest
        {
            TenantId = tenantId
        }, ctx).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetTenantStatsAsync));
    }

    [HttpGet("platform/usage")]
    [ProducesResponseType(typeof(ObjectResponse<PlatformUsageV3Response>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetPlatformUsageAsync(
        [FromQuery] string? timeRange,
        [FromQuery] DateTime? startDate,
        [FromQuery] DateTime? endDate,
        [FromQuery] int top = 0,
        [FromQuery] bool includeDaily = false,
        CancellationToken cancellationToken = default)
    {
        // Uses the same resolve-or-return-unavailable step as the other actions.
        var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service is null)
            return FormatResponse(
                new ServiceNotAvaliableResponse(nameof(IAnalyticsV3Service)),
                nameof(GetPlatformUsageAsync));

        var ctx = ConfigureCallContext(_requestData, cancellationToken);
        // This request has no tenant id, unlike the other actions. If the query omits them, Top is
        // 0 and IncludeDaily is false, and the service decides what a Top of 0 means.
        var response = await service.GetPlatformUsageAsync(new PlatformUsageV3Request
        {
            TimeRange = timeRange,
            StartDate = startDate,
            EndDate = endDate,
            Top = top,
            IncludeDaily = includeDaily
        }, ctx).ConfigureAwait(false);

        // The service result is returned through FormatResponse in the same way as the other
        // actions.
        return FormatResponse(response, nameof(GetPlatformUsageAsync));
    }
}
