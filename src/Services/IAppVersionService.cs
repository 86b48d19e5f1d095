/*
 * Code-first gRPC contract for managing app version records: create, read one, list, update and
 * delete, plus a version check. Each is a unary call taking one request message and an optional
 * CallContext.
 */
using System.ServiceModel;
using ProtoBuf.Grpc;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.AppVersion;

namespace CYVITIX.Analytics.Contract.Services;

[ServiceContract]
public interface IAppVersionService
{
    [OperationContract]
    Task<AppVersionResponse> CreateAppVersionAsync(
        AppVersionRequest request,
        CallContext context = default);

    /// <summary>
    /// Get and delete both take AppVersionIdRequest, and delete returns an AppVersionResponse
    /// rather than an empty acknowledgement.
    /// </summary>
    [OperationContract]
    Task<AppVersionResponse> GetAppVersionAsync(
        AppVersionIdRequest request,
        CallContext context = default);

    /// <summary>
    /// The list comes wrapped in the shared GenericListResponse envelope, the same one the data
    /// download contract uses.
    /// </summary>
    [OperationContract]
    Task<GenericListResponse<AppVersionResponse>> GetAllAppVersionsAsync(
        AppVersionListRequest request,
        CallContext context = default);

    [OperationContract]
    Task<AppVersionResponse> UpdateAppVersionAsync(
        AppVersionUpdateRequest request,
        CallContext context = default);

    [OperationContract]
    Task<AppVersionResponse> DeleteAppVersionAsync(
        AppVersionIdRequest request,
        CallContext context = default);

    [OperationContract]
    Task<VersionCheckResponse> CheckVersionAsync(
        VersionCheckRequest request,
        CallContext context = default);
}
