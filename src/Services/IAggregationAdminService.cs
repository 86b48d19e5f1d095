using System.ServiceModel;
using CYVITIX.Analytics.Contract.Models.Aggregation;

namespace CYVITIX.Analytics.Contract.Services;

/// <summary>
/// Contract for admin-oriented aggregation operations (e.g. historical backfills)
/// exposed from the Analytics service.
/// </summary>
[ServiceContract]
public interface IAggregationAdminService
{
    /// <summary>
    /// Triggers a daily aggregation backfill for a specific tenant and date range.
    /// </summary>
    [OperationContract]
    Task<AggregationBackfillResponse> BackfillDailyAggregationAsync(
        AggregationBackfillRequest request,
        ProtoBuf.Grpc.CallContext context = default);


        /// <summary>
        /// Looks up the job status for a single tenant code and a single date, rather than for a
        /// range. Both travel in one request, as gRPC binds one data parameter.
        /// </summary>
        [OperationContract]
        Task<AggregationJobStatusResponse> GetAggregationStatusAsync(
         AggregationStatusRequest request,
         ProtoBuf.Grpc.CallContext context = default);
}
