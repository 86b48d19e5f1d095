/*
 * Code-first gRPC contract for version-three insight queries over team and agent calls, agent
 * availability, bookmarks, call outcomes, platform usage, tenant user activity and call log view
 * stats. Each operation is unary, takes one V3 request message plus an optional CallContext, and
 * returns its own V3 response type.
 */
using System.ServiceModel;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models.InsightsV3;

namespace CYVITIX.Analytics.Contract.Services;

[ServiceContract]
public interface IInsightsV3Service
{
    [OperationContract]
    Task<TeamCallInsightV3Response> GetTeamCallInsightAsync(
        TeamCallInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<AgentCallInsightV3Response> GetAgentCallInsightAsync(
        AgentCallInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<AgentAvailabilityInsightV3Response> GetAgentAvailabilityInsightAsync(
        AgentAvailabilityInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<BookmarksInsightV3Response> GetBookmarksInsightAsync(
        BookmarksInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<CallOutcomesInsightV3Response> GetCallOutcomesInsightAsync(
        CallOutcomesInsightV3Request request,
        CallContext context = default);

    /// <summary>
    /// Tenant and user platform usage take the same PlatformUsageInsightV3Request but return
    /// different responses, so editing that request changes the input of both operations.
    /// </summary>
    [OperationContract]
    Task<TenantPlatformUsageInsightV3Response> GetTenantPlatformUsageInsightAsync(
        PlatformUsageInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<UserPlatformUsageInsightV3Response> GetUserPlatformUsageInsightAsync(
        PlatformUsageInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<TenantUserActivityInsightV3Response> GetTenantUserActivityInsightAsync(
        TenantUserActivityInsightV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<CallLogViewStatsV3Response> GetCallLogViewStatsAsync(
        CallLogViewStatsV3Request request,
        CallContext context = default);
}
