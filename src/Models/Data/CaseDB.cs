/*
 * A persisted CRM case with tenant and audit fields. A new instance gets a fresh GUID string as
 * Id, and the soft-delete fields stay in data-contract serialization but are hidden from both JSON
 * serializers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CaseDB
{
  [DataMember(Order = 1)]
  public string? RemoteId { get; set; }
  [DataMember(Order = 2)]
  public string? Name { get; set; }
  [DataMember(Order = 3)]
  public string? Description { get; set; }
  [DataMember(Order = 4)]
  public string? CampaignId { get; set; }
  [DataMember(Order = 5)]
  public string? OwnerId { get; set; }
  [DataMember(Order = 6)]
  public Dictionary<string, string>? CustomField { get; set; }
  [DataMember(Order = 7)]
  public string? ContactId { get; set; }
  [DataMember(Order = 8)]
  public string? AccountId { get; set; }
  [DataMember(Order = 9)]
  public string? Subject { get; set; }
  [DataMember(Order = 10)]
  public string? Priority { get; set; }
  [DataMember(Order = 11)]
  public string? CaseNumber { get; set; }
  /// <summary>
  /// Both JSON libraries read and write this as "id"; deserializing a payload that carries "id"
  /// replaces the generated GUID, otherwise the fresh one stays.
  /// </summary>
  [DataMember(Order = 12)]
  [JsonPropertyName("id")]
  [JsonProperty("id")]
  public string Id { get; set; } = Guid.NewGuid().ToString();
  /// <summary>
  /// The 55-character limit applies only where DataAnnotations validation runs; plain assignment
  /// does not check the length.
  /// </summary>
  [DataMember(Order = 13)]
  [StringLength(55)]
  public string TenantCode { get; set; } = string.Empty;
  [DataMember(Order = 14)]
  public DateTime? CreatedDate { get; set; }
  [DataMember(Order = 15)]
  [StringLength(55)]
  public string? CreatedBy { get; set; }
  [DataMember(Order = 16)]
  public DateTime? ModifiedDate { get; set; }
  [DataMember(Order = 17)]
  [StringLength(55)]
  public string? ModifiedBy { get; set; }
  /// <summary>
  /// JsonIgnore on both libraries keeps the flag out of JSON input and output, while DataMember
  /// still includes it for data-contract serializers.
  /// </summary>
  [DataMember(Order = 18)]
  [System.Text.Json.Serialization.JsonIgnore]
  [Newtonsoft.Json.JsonIgnore]
  public bool? IsDeleted { get; set; }
  [DataMember(Order = 19)]
  [System.Text.Json.Serialization.JsonIgnore]
  [Newtonsoft.Json.JsonIgnore]
  public DateTime? DeletedDateTime { get; set; }
}
