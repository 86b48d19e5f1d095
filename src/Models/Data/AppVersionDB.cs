/*
 * Release record for an app version per tenant, with an optional minimum version, a store link and
 * changelog entries. DataAnnotations set the length limits, and JSON attributes keep the deletion
 * flag out of JSON output. ChangelogItem is the entry type held in the Changelog list.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class AppVersionDB
{
    /// <summary>
    /// Each new instance gets a fresh GUID string as its id unless one is assigned.
    /// </summary>
    [DataMember(Order = 1)]
    public string Id { get; set; } = $"{Guid.NewGuid()}";

    /// <summary>
    /// Version is required and capped at 50 characters, but these attributes take effect only where
    /// a validator checks them.
    /// </summary>
    [DataMember(Order = 2)]
    [Required]
    [StringLength(50)]
    public string Version { get; set; } = string.Empty;


    [DataMember(Order = 3)]
    [StringLength(50)]
    public string? MinimumVersion { get; set; }


    [DataMember(Order = 4)]
    [StringLength(500)]
    public string? StoreUrl { get; set; }


    [DataMember(Order = 5)]
    public List<ChangelogItem>? Changelog { get; set; }


    /// <summary>
    /// A new version record starts active.
    /// </summary>
    [DataMember(Order = 6)]
    public bool IsActive { get; set; } = true;


    [DataMember(Order = 7)]
    public AppType? AppType { get; set; }


    [DataMember(Order = 8)]
    public DeviceType? DeviceType { get; set; }


    [DataMember(Order = 9)]
    [StringLength(55)]
    public string TenantCode { get; set; } = string.Empty;


    [DataMember(Order = 10)]
    public DateTime? CreatedDate { get; set; }


    [DataMember(Order = 11)]
    [StringLength(55)]
    public string? CreatedBy { get; set; }


    [DataMember(Order = 12)]
    public DateTime? ModifiedDate { get; set; }


    [DataMember(Order = 13)]
    [StringLength(55)]
    public string? ModifiedBy { get; set; }


    /// <summary>
    /// IsDeleted is left out of both System.Text.Json and Newtonsoft.Json output, yet it keeps
    /// DataMember order 14 and stays in the data contract.
    /// </summary>
    [DataMember(Order = 14)]
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public bool? IsDeleted { get; set; }
}

[DataContract]
public class ChangelogItem
{
    [DataMember(Order = 1)]
    public string Title { get; set; } = string.Empty;


    [DataMember(Order = 2)]
    public string Description { get; set; } = string.Empty;


    [DataMember(Order = 3)]
    public DateTime? UpdatedDate { get; set; }
}
