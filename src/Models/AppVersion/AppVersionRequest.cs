/*
 * App version fields sent by clients, plus the ChangelogItemRequest type for changelog entries. Id
 * is an optional string here, whereas AppVersionResponse uses a Guid.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class AppVersionRequest
{
    [DataMember(Order = 1)]
    public string? Id { get; set; } = null;
    
    [DataMember(Order = 2)]
    public string Version { get; set; } = string.Empty;
    
    [DataMember(Order = 3)]
    public string? MinimumVersion { get; set; }
    
    [DataMember(Order = 4)]
    public string? StoreUrl { get; set; }
    
    [DataMember(Order = 5)]
    public List<ChangelogItemRequest>? Changelog { get; set; }
    
    /// <summary>
    /// protobuf-net skips fields equal to their type default, so a false IsActive would be dropped
    /// and read back as the initializer's true. IsRequired forces the value onto the wire.
    /// </summary>
    [DataMember(Order = 6, IsRequired = true)]
    public bool IsActive { get; set; } = true;
    
    [DataMember(Order = 7)]
    public AppType? AppType { get; set; }
    
    [DataMember(Order = 8)]
    public DeviceType? DeviceType { get; set; }
}

[DataContract]
public class ChangelogItemRequest
{
    [DataMember(Order = 1)]
    public string Title { get; set; } = string.Empty;
    
    [DataMember(Order = 2)]
    public string Description { get; set; } = string.Empty;
    
    [DataMember(Order = 3)]
    public DateTime? UpdatedDate { get; set; }
}
