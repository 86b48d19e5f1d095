/*
 * Code-first gRPC contract with two unary list operations, one taking DataDownloadRequest and the
 * other CallLogsRequest. Each returns DB record types wrapped in the shared GenericListResponse
 * envelope.
 */
using System.ServiceModel;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Analytics.Contract.Models.DataDownload;

namespace CYVITIX.Analytics.Contract.Services;

[ServiceContract]
public interface IDataDownloadService
{
    [OperationContract]
    Task<GenericListResponse<CallRecordForCallDetailsDB>> GetCallDetailsAsync(
        DataDownloadRequest request, CallContext context = default);

    [OperationContract]
    Task<GenericListResponse<CallLogDB>> GetCallLogsAsync(
        CallLogsRequest request, CallContext context = default);
}
