// Stand-in for the analytics server's app version store: versions that callers create, kept in memory.
using System.Collections.Concurrent;
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.AppVersion;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Analytics.Contract.Services;
using Grpc.Core;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

public class AppVersionService : IAppVersionService
{
    private readonly ConcurrentDictionary<Guid, AppVersionDB> _versions = new();

    public Task<AppVersionResponse> CreateAppVersionAsync(AppVersionRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var id = Guid.TryParse(request.Id, out var given) ? given : Guid.NewGuid();
        var version = Apply(new AppVersionDB { Id = $"{id}", CreatedDate = DateTime.UtcNow }, request);
        return _versions.TryAdd(id, version) ? ToResponse(version) : throw new ServiceException(StatusCode.AlreadyExists, $"App version {id} exists.");
    });

    public Task<AppVersionResponse> GetAppVersionAsync(AppVersionIdRequest request, CallContext context = default)
        => Store.Answer(() => ToResponse(Find(request.Id)));

    public Task<GenericListResponse<AppVersionResponse>> GetAllAppVersionsAsync(AppVersionListRequest request, CallContext context = default)
        => Store.Answer(() => new GenericListResponse<AppVersionResponse>(_versions.Values.OrderByDescending(v => v.CreatedDate).Select(ToResponse).ToArray()));

    public Task<AppVersionResponse> UpdateAppVersionAsync(AppVersionUpdateRequest request, CallContext context = default)
        => Store.Answer(() => ToResponse(Apply(Find(request.Id), request.Request, DateTime.UtcNow)));

    public Task<AppVersionResponse> DeleteAppVersionAsync(AppVersionIdRequest request, CallContext context = default)
        => Store.Answer(() => _versions.TryRemove(request.Id, out var removed) ? ToResponse(removed) : throw NotFound(request.Id));

    /// <summary>
    /// Against the latest active version: below its minimum version is a forced update, below the
    /// latest itself an optional one.
    /// </summary>
    public Task<VersionCheckResponse> CheckVersionAsync(VersionCheckRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var latest = _versions.Values.Where(v => v.IsActive).MaxBy(v => Parse(v.Version));
        if (latest is null) return new VersionCheckResponse();

        var current = Parse(request.CurrentVersion);
        var force = !string.IsNullOrEmpty(latest.MinimumVersion) && current < Parse(latest.MinimumVersion);
        return new VersionCheckResponse
        {
            ForceUpdate = force,
            OptionalUpdate = !force && current < Parse(latest.Version),
            LatestVersion = latest.Version,
            MinimumVersion = latest.MinimumVersion,
            StoreUrl = latest.StoreUrl,
            Changelog = latest.Changelog,
        };
    });

    private static Version Parse(string? version) => Version.TryParse(version, out var parsed) ? parsed : new Version(0, 0);

    private AppVersionDB Find(Guid id) => _versions.TryGetValue(id, out var version) ? version : throw NotFound(id);

    private static ServiceException NotFound(Guid id) => new(StatusCode.NotFound, $"App version {id} was not found.");

    private static AppVersionDB Apply(AppVersionDB version, AppVersionRequest request, DateTime? modified = null)
    {
        version.Version = request.Version;
        version.MinimumVersion = request.MinimumVersion;
        version.StoreUrl = request.StoreUrl;
        version.Changelog = request.Changelog?.Select(c => new ChangelogItem { Title = c.Title, Description = c.Description, UpdatedDate = c.UpdatedDate }).ToList();
        version.IsActive = request.IsActive;
        version.AppType = request.AppType;
        version.DeviceType = request.DeviceType;
        version.ModifiedDate = modified;
        return version;
    }

    private static AppVersionResponse ToResponse(AppVersionDB version) => new()
    {
        Id = Guid.Parse(version.Id),
        Version = version.Version,
        MinimumVersion = version.MinimumVersion,
        StoreUrl = version.StoreUrl,
        Changelog = version.Changelog,
        IsActive = version.IsActive,
        AppType = version.AppType,
        DeviceType = version.DeviceType,
        CreatedDate = version.CreatedDate,
        ModifiedDate = version.ModifiedDate,
    };
}
