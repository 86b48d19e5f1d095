/*
 * Declares a code-first gRPC contract through protobuf-net.Grpc. The ServiceContract interface is
 * the service, and each OperationContract method is one unary call. Each call takes a single
 * request message and an optional CallContext for per-call metadata and cancellation. Both the V2
 * and V3 model namespaces are imported, so the message types here may resolve from either.
 */
using System.ServiceModel;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models.AnalyticsV2;
using CYVITIX.Analytics.Contract.Models.AnalyticsV3;

namespace CYVITIX.Analytics.Contract.Services;

[ServiceContract]
public interface IAnalyticsV3Service
{
    /// <summary>
    /// Three operations take the same AnalyticsV3RangeRequest, so a change to that message affects
    /// the daily summary, volume trends and outcomes calls together.
    /// </summary>
    [OperationContract]
    Task<DailyCallSummaryV3Response> GetDailyCallSummaryAsync(AnalyticsV3RangeRequest request,
        CallContext context = default);

    [OperationContract]
    Task<CallVolumeTrendsV3Response> GetCallVolumeTrendsAsync(AnalyticsV3RangeRequest request,
        CallContext context = default);

    [OperationContract]
    Task<CallDistributionV3Response> GetCallDistributionAsync(CallDistributionV3Request request,
        CallContext context = default);

    [OperationContract]
    Task<CallOutcomesV3Response> GetCallOutcomesAsync(AnalyticsV3RangeRequest request,
        CallContext context = default);

    [OperationContract]
    Task<MonthOverMonthV3Response> GetMonthOverMonthComparisonAsync(MonthOverMonthRequest request,
        CallContext context = default);

    [OperationContract]
    Task<TenantStatsV3Response> GetTenantStatsAsync(TenantStatsRequest request,
        CallContext context = default);

    [OperationContract]
    Task<PlatformUsageV3Response> GetPlatformUsageAsync(PlatformUsageV3Request request,
        CallContext context = default);
}
