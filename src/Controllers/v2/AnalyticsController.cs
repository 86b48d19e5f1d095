/*
 * Exposes authorized version 2.0 analytics HTTP GET endpoints. Each one turns query-string values
 * into a typed request and forwards it to a remote analytics service. Every action runs in the
 * same order: it resolves the service through discovery, returns a service-unavailable response if
 * none is found, builds the call context from the per-request data, fills the request object,
 * awaits the service call and passes the result to FormatResponse with the action's name. The
 * actions share only the injected discovery, request-data and logger instances and keep no state
 * between calls. The only defaults applied here are the distribution type, the month-over-month
 * months and the paging values.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
namespace CYVITIX.Analytics.Contract.Controllers.v2;

using Asp.Versioning;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

/// <summary>
/// V2 Analytics Controller - Provides analytics endpoints with timeRange support
/// </summary>
[ApiVersion("2.0")]
[Authorize]
public class AnalyticsController : ApiController
{
  /// <summary>
  /// The service is looked up on every request rather than once at construction, so each action
  /// sees whether it is reachable at that moment. A null result from GetServiceAsync is the only
  /// sign of unavailability handled.
  /// </summary>
  private readonly IDiscoverableService<IAnalyticsService> _analyticsServiceDiscovery;
  /// <summary>
  /// Per-request data handed to ConfigureCallContext so that the outgoing call carries this
  /// request's context.
  /// </summary>
  private readonly IRequestData _requestData;
  private readonly ILogger<AnalyticsController> _logger;

  /// <summary>
  /// All three dependencies come from dependency injection, and the logger is also passed to the
  /// base controller.
  /// </summary>
  public AnalyticsController(
    IDiscoverableService<IAnalyticsService> analyticsServiceDiscovery, ILogger<AnalyticsController> logger,IRequestData requestData)
    : base(logger)
  {
    _analyticsServiceDiscovery = analyticsServiceDiscovery;
    _requestData = requestData;
    _logger = logger;
  }

  /// <summary>
  /// Get daily call summary for dashboard
  /// Supports timeRange parameter with optional startDate and endDate
  /// </summary>
  [HttpGet("daily-summary")]
  [ProducesResponseType(typeof(ObjectResponse<DailyCallSummaryResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetDailyCallSummaryAsync(
      [FromQuery] string? timeRange,
      [FromQuery] string? tenantId,
      [FromQuery] DateTime? startDate,
      [FromQuery] DateTime? endDate,
      CancellationToken cancellationToken = default)
  {
    // Resolving the service first means no context or request object is built when the analytics
    // service cannot be reached. The cancellation token lets an aborted HTTP request stop the
    // lookup.
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      // Returns early with a ServiceNotAvaliableResponse naming the missing contract, documented
      // above as a 503. The action name passed here is the same one used on the success path.
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetDailyCallSummaryAsync));
    }

    // Built after the availability check and before the call, combining the request data with the
    // cancellation token. The service method takes only the request and this context, so the
    // context is the only way the token is passed on.
    var context = ConfigureCallContext(_requestData, cancellationToken);
    // Query values are copied as given: null values, any timeRange text and a startDate later than
    // endDate are not checked here and reach the service unchanged.
    var request = new DailyCallSummaryRequest
    {
      TimeRange = timeRange,
      TenantId = tenantId,
      StartDate = startDate,
      EndDate = endDate
    };

    // The service's response object is passed to FormatResponse without being inspected here.
    var response = await service.GetDailyCallSummaryAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetDailyCallSummaryAsync));
  }

  /// <summary>
  /// Get call volume trends
  /// Supports timeRange parameter with optional startDate and endDate
  /// </summary>
  [HttpGet("call-volume-trends")]
  [ProducesResponseType(typeof(ObjectResponse<CallVolumeTrendsResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetCallVolumeTrendsAsync(
      [FromQuery] string? timeRange,
      [FromQuery] string? tenantId,
      [FromQuery] DateTime? startDate,
      [FromQuery] DateTime? endDate,
      CancellationToken cancellationToken = default)
  {
    // Same resolve, context, request and call order as the daily summary; only the request type
    // and the service method differ.
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCallVolumeTrendsAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    var request = new CallVolumeTrendsRequest
    {
      TimeRange = timeRange,
      TenantId = tenantId,
      StartDate = startDate,
      EndDate = endDate
    };

    var response = await service.GetCallVolumeTrendsAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetCallVolumeTrendsAsync));
  }

  /// <summary>
  /// Get call distribution
  /// Supports timeRange parameter and distributionType for grouping (defaults to mediumwise)
  /// </summary>
  [HttpGet("call-distribution")]
  [ProducesResponseType(typeof(ObjectResponse<CallDistributionResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetCallDistributionAsync(
      [FromQuery] string? tenantId,
      [FromQuery] DateTime? startDate,
      [FromQuery] DateTime? endDate,
      [FromQuery] string? timeRange,
      [FromQuery] string? distributionType,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCallDistributionAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    // A null distributionType becomes "mediumwise". An empty string is not null, so it is sent as
    // empty, and other values are not checked against any list here.
    var request = new CallDistributionRequest
    {
      TenantId = tenantId,
      StartDate = startDate,
      EndDate = endDate,
      TimeRange = timeRange,
      DistributionType = distributionType ?? "mediumwise"
    };

    var response = await service.GetCallDistributionAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetCallDistributionAsync));
  }

  /// <summary>
  /// Get call outcome breakdown
  /// Supports timeRange parameter
  /// </summary>
  [HttpGet("call-outcomes")]
  [ProducesResponseType(typeof(ObjectResponse<CallOutcomesResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetCallOutcomesAsync(
      [FromQuery] string? tenantId,
      [FromQuery] DateTime? startDate,
      [FromQuery] DateTime? endDate,
      [FromQuery] string? timeRange,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCallOutcomesAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    // Outcomes take the same tenant, date and timeRange filters as the other dashboard queries but
    // no grouping option.
    var request = new CallOutcomesRequest
    {
      TenantId = tenantId,
      StartDate = startDate,
      EndDate = endDate,
      TimeRange = timeRange
    };

    var response = await service.GetCallOutcomesAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetCallOutcomesAsync));
  }

  /// <summary>
  /// Get month-over-month comparison statistics
  /// Defaults to the current UTC month compared with the month before it
  /// </summary>
  [HttpGet("month-over-month")]
  [ProducesResponseType(typeof(ObjectResponse<MonthOverMonthResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetMonthOverMonthComparisonAsync(
      [FromQuery] string? tenantId,
      [FromQuery] int? currentMonth,
      [FromQuery] int? currentYear,
      [FromQuery] int? previousMonth,
      [FromQuery] int? previousYear,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetMonthOverMonthComparisonAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    // The clock is read once so that every default below comes from the same instant. Reading it
    // per field could mix two months if the request straddled a UTC month boundary.
    var now = DateTime.UtcNow;
    // The previous month and year default from the effective current month (the given one, or
    // now), not from now alone. For example, current month 1 of year N gives previous month 12 of
    // year N-1, while current month 7 of year N gives month 6 of year N. A supplied previousMonth
    // without previousYear still gets its year from this rule. Months are not range-checked, so 13
    // or 0 pass through.
    var request = new MonthOverMonthRequest
    {
      TenantId = tenantId,
      CurrentMonth = currentMonth ?? now.Month,
      CurrentYear = currentYear ?? now.Year,
      PreviousMonth = previousMonth ?? ((currentMonth ?? now.Month) == 1 ? 12 : (currentMonth ?? now.Month) - 1),
      PreviousYear = previousYear ?? ((currentMonth ?? now.Month) == 1 ? (currentYear ?? now.Year) - 1 : (currentYear ?? now.Year))
    };

    var response = await service.GetMonthOverMonthComparisonAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetMonthOverMonthComparisonAsync));
  }

  /// <summary>
  /// Get tenant statistics for admin dashboard
  /// </summary>
  [HttpGet("tenant-stats")]
  [ProducesResponseType(typeof(ObjectResponse<TenantStatsResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetTenantStatsAsync(
      [FromQuery] string? tenantId,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetTenantStatsAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    // Tenant statistics, live calls and online users take only an optional tenantId, and a null
    // value is forwarded as is.
    var request = new TenantStatsRequest { TenantId = tenantId };
    var response = await service.GetTenantStatsAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetTenantStatsAsync));
  }

  /// <summary>
  /// Get live calls (currently in progress) for admin monitoring
  /// </summary>
  [HttpGet("live-calls")]
  [ProducesResponseType(typeof(ObjectResponse<LiveCallsResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetLiveCallsAsync(
      [FromQuery] string? tenantId,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetLiveCallsAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    // Nothing is cached in this controller, so each request goes to the service again.
    var request = new LiveCallsRequest { TenantId = tenantId };
    var response = await service.GetLiveCallsAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetLiveCallsAsync));
  }

  /// <summary>
  /// Get online users for admin monitoring
  /// </summary>
  [HttpGet("online-users")]
  [ProducesResponseType(typeof(ObjectResponse<OnlineUsersResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetOnlineUsersAsync(
      [FromQuery] string? tenantId,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetOnlineUsersAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    var request = new OnlineUsersRequest { TenantId = tenantId };
    var response = await service.GetOnlineUsersAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetOnlineUsersAsync));
  }

  /// <summary>
  /// Get customer insights call logs
  /// Returns paginated call logs filtered by date, duration, channel and customer number
  /// </summary>
  [HttpGet("customer-insights-call-logs")]
  [ProducesResponseType(typeof(ObjectResponse<CustomerInsightsCallLogsResponse>), 200)]
  [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
  [ProducesResponseType(401)]
  public async Task<IActionResult> GetCustomerInsightsCallLogsAsync(
      [FromQuery] string? tenantId,
      [FromQuery] DateTime? fromDate,
      [FromQuery] DateTime? toDate,
      [FromQuery] int limit = 50,
      [FromQuery] int offset = 0,
      [FromQuery] int? minDuration = null,
      [FromQuery] int? maxDuration = null,
      [FromQuery] string? calledVia = null,
      [FromQuery] string? customerNumber = null,
      CancellationToken cancellationToken = default)
  {
    var service = await _analyticsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
    if (service == null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(IAnalyticsService)), nameof(GetCustomerInsightsCallLogsAsync));
    }

    var context = ConfigureCallContext(_requestData, cancellationToken);
    // When omitted, paging defaults to limit 50 and offset 0. Neither value is clamped here, a
    // minDuration above maxDuration is not rejected, and the duration, channel and customer-number
    // filters stay null unless supplied.
    var request = new CustomerInsightsCallLogsRequest
    {
      TenantId = tenantId,
      FromDate = fromDate,
      ToDate = toDate,
      Limit = limit,
      Offset = offset,
      MinDuration = minDuration,
      MaxDuration = maxDuration,
      CalledVia = calledVia,
      CustomerNumber = customerNumber
    };

    var response = await service.GetCustomerInsightsCallLogsAsync(request, context).ConfigureAwait(false);
    return FormatResponse(response, nameof(GetCustomerInsightsCallLogsAsync));
  }
}
