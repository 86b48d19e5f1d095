/*
 * gRPC reply to a version check, built either empty for serializers or from a GrpcError.
 * ForceUpdate and OptionalUpdate are separate flags, both false by default. The version strings,
 * store link and changelog are nullable and may be absent.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class VersionCheckResponse : GrpcResponse
{
    public VersionCheckResponse()
    {
    }

    public VersionCheckResponse(GrpcError error)
    {
        Error = error;
    }

    /// <summary>
    /// Excluded from JSON output but still sent over gRPC.
    /// </summary>
    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public bool ForceUpdate { get; set; }
    
    [DataMember(Order = 3)]
    public bool OptionalUpdate { get; set; }
    
    [DataMember(Order = 4)]
    public string? LatestVersion { get; set; }
    
    [DataMember(Order = 5)]
    public string? MinimumVersion { get; set; }
    
    [DataMember(Order = 6)]
    public string? StoreUrl { get; set; }
    
    [DataMember(Order = 7)]
    public List<ChangelogItem>? Changelog { get; set; }
}
