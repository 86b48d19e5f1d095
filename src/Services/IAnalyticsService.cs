/*
 * Declares the code-first gRPC contract of the analytics service, in which each operation takes
 * one request object and a protobuf-net CallContext and returns a task of its response type. Most
 * of the V2 operations serve the version 2 HTTP controller, which resolves an implementation
 * through discovery and forwards each query to it.
 */
namespace CYVITIX.Analytics.Contract.Services;
using ProtoBuf.Grpc;
using System.ServiceModel;
using System.Threading.Tasks;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.Alerts;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
/// <summary>
/// Contract for Analytics Service
/// </summary>
[ServiceContract]
public interface IAnalyticsService
{
  /// <summary>
  /// The operations outside the V2 region cover campaign, team, user, queue, alert and audit-log
  /// data.
  /// </summary>
  [OperationContract]
  Task<CampaignAnalyticsResponse> GetCampaignAnalyticsAsync(CampaignAnalyticsRequest request, CallContext context = default);

  [OperationContract]
  Task<TeamStatsResponse> GetTeamStatsAsync(TeamStatsRequest request, CallContext callContext = default);

  [OperationContract]
  Task<UserStatsResponse> GetUserStatsAsync(UserStatsRequest request, CallContext context = default);

  [OperationContract]
  Task<CallQueueAnalyticsResponse> GetCallQueueAnalytics(CallQueueAnalyticsRequest request, CallContext context = default);


  [OperationContract]
  Task<AlertResponse> GetSlackMessagePostRequest(SlackAlertRequest request, CallContext context = default);


  [OperationContract]
  Task<TwilioAlertResponse> GetCallDetails(TwilioAlertRequest request,CallContext context = default);

  [OperationContract]
  Task<GenericListResponse<Models.AuditLogs.AuditLogsResponse>> GetAuditLogsStatusAsync(Models.AuditLogsRequest request, CallContext context = default);


  #region V2

  /// <summary>
  /// Each V2 request carries the tenant and filter values copied from query strings, with the
  /// controller's defaults already applied.
  /// </summary>
  [OperationContract]
  Task<DailyCallSummaryResponse> GetDailyCallSummaryAsync(DailyCallSummaryRequest request, CallContext context = default);

  [OperationContract]
  Task<CallVolumeTrendsResponse> GetCallVolumeTrendsAsync(CallVolumeTrendsRequest request, CallContext context = default);

  [OperationContract]
  Task<CallDistributionResponse> GetCallDistributionAsync(CallDistributionRequest request, CallContext context = default);

  [OperationContract]
  Task<CallOutcomesResponse> GetCallOutcomesAsync(CallOutcomesRequest request, CallContext context = default);

  [OperationContract]
  Task<MonthOverMonthResponse> GetMonthOverMonthComparisonAsync(MonthOverMonthRequest request, CallContext context = default);

  /// <summary>
  /// Unlike its neighbours, this operation gives the context parameter no default, so every caller
  /// must pass a CallContext explicitly.
  /// </summary>
  [OperationContract]
  Task<TenantStatsResponse> GetTenantStatsAsync(TenantStatsRequest request, CallContext context);

  [OperationContract]
  Task<LiveCallsResponse> GetLiveCallsAsync(LiveCallsRequest request, CallContext context = default);

  [OperationContract]
  Task<OnlineUsersResponse> GetOnlineUsersAsync(OnlineUsersRequest request, CallContext context = default);

  [OperationContract]
  Task<CustomerInsightsCallLogsResponse> GetCustomerInsightsCallLogsAsync(CustomerInsightsCallLogsRequest request, CallContext context = default);

  [OperationContract]
  Task<CallUsageMetricsResponse> GetCallUsageMetricsAsync(CallUsageMetricsRequest request, CallContext context = default);

    #endregion
}
