/*
 * SMS record sent over gRPC. DataMember orders fix the protobuf fields, while the JSON attributes
 * rename Id to "id" and hide the deletion fields from JSON output. CrmInfo and Id get fresh
 * defaults on each new instance.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Attributes;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class SmsRecordDB
{
    [DataMember(Order = 1)] public string UserId { get; set; } = string.Empty;

    [DataMember(Order = 2)] public string TeamId { get; set; } = string.Empty;

    [DataMember(Order = 3)] public string ContactId { get; set; } = string.Empty;

    [DataMember(Order = 4)] public string Message { get; set; } = string.Empty;

    [DataMember(Order = 5)] public string Number { get; set; } = string.Empty;

    [DataMember(Order = 6)] public string TemplateTitle { get; set; } = string.Empty;

    [DataMember(Order = 7)] public string RemoteId { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to Sent. protobuf-net does not write nulls, so a null set by the sender arrives as
    /// Sent once the receiver's constructor has run.
    /// </summary>
    [DataMember(Order = 8)] public SmsDeliveryStatus? DeliveryStatus { get; set; } = SmsDeliveryStatus.Sent;

    [DataMember(Order = 9)]
    public SmsCrmInfoDB CrmInfo { get; set; } = new();

    /// <summary>
    /// Both JSON serializers name this field "id". Each new instance gets a new GUID string, which
    /// deserialization replaces when Id is present.
    /// </summary>
    [DataMember(Order = 10)]
    [JsonPropertyName("id")]
    [Newtonsoft.Json.JsonProperty("id")]
    public string Id { get; set; } = $"{Guid.NewGuid()}";

    /// <summary>
    /// StringLength(55) limits TenantCode, CreatedBy and ModifiedBy for validation only; it does
    /// not truncate values.
    /// </summary>
    [DataMember(Order = 11)]
    [StringLength(55)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 12)] public DateTime? CreatedDate { get; set; }

    [DataMember(Order = 13)]
    [StringLength(55)]
    public string? CreatedBy { get; set; }

    [DataMember(Order = 14)] public DateTime? ModifiedDate { get; set; }

    [DataMember(Order = 15)]
    [StringLength(55)]
    public string? ModifiedBy { get; set; }

    [DataMember(Order = 16)]
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public bool? IsDeleted { get; set; }

    [DataMember(Order = 17)]
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public DateTime? DeletedDateTime { get; set; }
}
