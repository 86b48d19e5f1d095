/*
 * A persisted sales opportunity with CRM links, close date and amount, plus tenant and audit
 * fields. It follows the same Id, length-limit and soft-delete pattern as CaseDB.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class OpportunityDB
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
  public DateTime? CloseDate { get; set; }
  /// <summary>
  /// A decimal rather than a double, so the amount keeps exact decimal digits; it is null when no
  /// amount is set.
  /// </summary>
  [DataMember(Order = 10)]
  public decimal? Amount { get; set; }
  /// <summary>
  /// Both JSON libraries serialize this as "id"; a new instance gets a fresh GUID, which a
  /// deserialized "id" overwrites.
  /// </summary>
  [DataMember(Order = 11)]
  [JsonPropertyName("id")]
  [JsonProperty("id")]
  public string Id { get; set; } = Guid.NewGuid().ToString();
  /// <summary>
  /// StringLength(55) is checked only by DataAnnotations validation, not when the value is
  /// assigned.
  /// </summary>
  [DataMember(Order = 12)]
  [StringLength(55)]
  public string TenantCode { get; set; } = string.Empty;
  [DataMember(Order = 13)]
  public DateTime? CreatedDate { get; set; }
  [DataMember(Order = 14)]
  [StringLength(55)]
  public string? CreatedBy { get; set; }
  [DataMember(Order = 15)]
  public DateTime? ModifiedDate { get; set; }
  [DataMember(Order = 16)]
  [StringLength(55)]
  public string? ModifiedBy { get; set; }
  /// <summary>
  /// Hidden from both JSON serializers yet still a data member, so soft-delete state survives
  /// data-contract round trips.
  /// </summary>
  [DataMember(Order = 17)]
  [System.Text.Json.Serialization.JsonIgnore]
  [Newtonsoft.Json.JsonIgnore]
  public bool? IsDeleted { get; set; }
  [DataMember(Order = 18)]
  [System.Text.Json.Serialization.JsonIgnore]
  [Newtonsoft.Json.JsonIgnore]
  public DateTime? DeletedDateTime { get; set; }
}
