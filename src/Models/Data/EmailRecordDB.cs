/*
 * A persisted email message with sender, recipients, body, provider, status and direction, plus
 * the tenant and audit fields shared with the other stored records. A new instance gets a fresh
 * GUID string as Id, and the soft-delete fields travel in data-contract serialization but are
 * hidden from JSON.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Attributes;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class EmailRecordDB
{
  [DataMember(Order = 1)]
  public string UserId { get; set; } = string.Empty;

  [DataMember(Order = 2)]
  public string TeamId { get; set; } = string.Empty;

  [DataMember(Order = 3)]
  public string RemoteId { get; set; } = string.Empty;

  [DataMember(Order = 4)]
  public string Subject { get; set; } = string.Empty;

  [DataMember(Order = 5)]
  public string FromAddress { get; set; } = string.Empty;

  /// <summary>
  /// Nullable with no default, unlike the subject, sender and body strings, which start empty.
  /// </summary>
  [DataMember(Order = 6)]
  [AttachSharedAccessToken]
  public string? AttachmentUrl { get; set; }

  [DataMember(Order = 7)]
  public string? AttachmentFileName { get; set; }

  /// <summary>
  /// ToAddress starts as an empty dictionary while ToCc and ToBcc start null, so on a new instance
  /// only ToAddress can be read without a null check.
  /// </summary>
  [DataMember(Order = 8)]
  public Dictionary<string, string> ToAddress { get; set; } = [];

  [DataMember(Order = 9)]
  public Dictionary<string, string>? ToCc { get; set; }

  [DataMember(Order = 10)]
  public Dictionary<string, string>? ToBcc { get; set; }

  /// <summary>
  /// The enum-typed fields are nullable and unset by default, so null means no value was given
  /// rather than the enum's zero member.
  /// </summary>
  [DataMember(Order = 11)]
  public EmailProvider? Provider { get; set; }

  [DataMember(Order = 12)]
  public string Body { get; set; } = string.Empty;

  [DataMember(Order = 13)]
  public EmailBodyType? BodyType { get; set; }

  [DataMember(Order = 14)]
  public EmailStatus? Status { get; set; }

  [DataMember(Order = 15)]
  public EmailDirection? EmailDirection { get; set; }

  /// <summary>
  /// Both JSON libraries map this to "id"; an incoming "id" overwrites the generated GUID.
  /// </summary>
  [DataMember(Order = 16)]
  [JsonPropertyName("id")]
  [JsonProperty("id")]
  public string Id { get; set; } = Guid.NewGuid().ToString();

  [DataMember(Order = 17)]
  [StringLength(55)]
  public string TenantCode { get; set; } = string.Empty;

  [DataMember(Order = 18)]
  public DateTime? CreatedDate { get; set; }

  [DataMember(Order = 19)]
  [StringLength(55)]
  public string? CreatedBy { get; set; }

  [DataMember(Order = 20)]
  public DateTime? ModifiedDate { get; set; }

  [DataMember(Order = 21)]
  [StringLength(55)]
  public string? ModifiedBy { get; set; }
  
  [DataMember(Order = 22)]
  [System.Text.Json.Serialization.JsonIgnore]
  [Newtonsoft.Json.JsonIgnore]
  public bool? IsDeleted { get; set; }

  [DataMember(Order = 23)]
  [System.Text.Json.Serialization.JsonIgnore]
  [Newtonsoft.Json.JsonIgnore]
  public DateTime? DeletedDateTime { get; set; }
}
