/*
 * gRPC response describing one app version, or carrying an error when built with the GrpcError
 * constructor. The parameterless constructor lets serializers create instances. Changelog uses
 * ChangelogItem rather than the request's ChangelogItemRequest.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class AppVersionResponse : GrpcResponse
{
    public AppVersionResponse()
    {
    }

    public AppVersionResponse(GrpcError error)
    {
        Error = error;
    }

    /// <summary>
    /// JsonIgnore keeps Error out of System.Text.Json output, while DataMember still sends it over
    /// gRPC.
    /// </summary>
    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    /// <summary>
    /// Id, CreatedDate and ModifiedDate are nullable, so an error response can leave them unset.
    /// </summary>
    [DataMember(Order = 2)]
    public Guid? Id { get; set; }
    
    [DataMember(Order = 3)]
    public string Version { get; set; } = string.Empty;
    
    [DataMember(Order = 4)]
    public string? MinimumVersion { get; set; }
    
    [DataMember(Order = 5)]
    public string? StoreUrl { get; set; }
    
    [DataMember(Order = 6)]
    public List<ChangelogItem>? Changelog { get; set; }
    
    [DataMember(Order = 7)]
    public bool IsActive { get; set; }
    
    [DataMember(Order = 8)]
    public AppType? AppType { get; set; }
    
    [DataMember(Order = 9)]
    public DeviceType? DeviceType { get; set; }
    
    [DataMember(Order = 10)]
    public DateTime? CreatedDate { get; set; }
    
    [DataMember(Order = 11)]
    public DateTime? ModifiedDate { get; set; }
}
