/*
 * Code-first gRPC contract that groups insight queries over agents, contacts, call stats and
 * bookmarks, plus one write operation for client logs. Every method is unary and accepts an
 * optional CallContext.
 */
using System.ServiceModel;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.ClientLog;

namespace CYVITIX.Analytics.Contract.Services;

[ServiceContract]
public interface IInsightsService
{
    [OperationContract]
    Task<AgentCallStatsInsightResponse> GetAgentCallStatsInsightAsync(AgentCallStatsInsightRequest request,
        CallContext context = default);

    [OperationContract]
    Task<AgentAvailabilityStatsResponse> GetAgentAvailabilityStatsAsync(AgentAvailabilityStatsRequest request,
        CallContext context = default);

    [OperationContract]
    Task<ContactInsightResponse> GetContactInsightAsync(ContactInsightRequest request,
        CallContext context = default);

    [OperationContract]
    Task<ContactsInsightResponse> GetContactsInsightAsync(ContactsInsightRequest request,
        CallContext context = default);

    /// <summary>
    /// The operation name does not match its CallStatsInsightRequest and CallStatsInsightResponse
    /// types, so searching for the method name will not turn up the messages.
    /// </summary>
    [OperationContract]
    Task<CallStatsInsightResponse> GetCallWallboardStatsAsync(CallStatsInsightRequest request,
        CallContext context = default);
    [OperationContract]
    Task<TrendingBookmarksResponse> GetTrendingBookmarksAsync(TrendingBookmarksRequest request,
        CallContext context = default);

    /// <summary>
    /// Unlike the other operations, this one takes a list of requests rather than a single message,
    /// and the nullable annotation allows null elements.
    /// </summary>
    [OperationContract]
    Task<ClientLogResponse> CreateClientLogsAsync(List<ClientLogRequest?> request,
        CallContext context = default);
}
