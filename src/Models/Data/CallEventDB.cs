/*
 * Call event tied to a user, campaign and contact, with its recurrence, timing, outcomes and
 * linked interactions, plus tenant and audit fields. The DataMember order numbers do not follow
 * declaration order: Id is 19, and Outcomes (17) comes before Interactions (18). The numbers, not
 * the placement of the fields, decide the serialized order, so each new field needs an unused
 * number. The soft-delete fields are hidden from JSON.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallEventDB
{
    /// <summary>
    /// Both Newtonsoft.Json and System.Text.Json write Id as lowercase "id", and each new instance
    /// gets a fresh GUID string unless one is assigned.
    /// </summary>
    [DataMember(Order = 19)]
    [JsonProperty("id")]
    [JsonPropertyName("id")]
    public string Id { get; set; } = $"{Guid.NewGuid()}";


    [DataMember(Order = 1)]
    public string? UserId { get; set; }

    [DataMember(Order = 2)]
    public string? CampaignId { get; set; }

    [DataMember(Order = 3)]
    public string? ContactId { get; set; }


    [DataMember(Order = 4)]
    public string? Title { get; set; }

    [DataMember(Order = 5)]
    public string? Summary { get; set; }

    [DataMember(Order = 6)]
    public string? RecurrenceRule { get; set; }

    [DataMember(Order = 7)]
    public bool? IsTimeSet { get; set; }

    /// <summary>
    /// OccurenceType, DataSource and ScheduleType are enums that cannot be null, so an unset value
    /// falls back to each enum's default member.
    /// </summary>
    [DataMember(Order = 8)]
    public CallEventOccurenceType OccurenceType { get; set; }

    [DataMember(Order = 9)]
    public DataSource DataSource { get; set; }

    [DataMember(Order = 10)]
    public ScheduleType ScheduleType { get; set; }


    [DataMember(Order = 11)]
    public DateTime? FirstEventAt { get; set; }

    [DataMember(Order = 12)]
    public DateTime? LastEventAt { get; set; }

    [DataMember(Order = 13)]
    public DateTime? CallTime { get; set; }

    [DataMember(Order = 14)]
    public DateTime? CallTimeEnd { get; set; }

    [DataMember(Order = 15)]
    public string? RemoteId { get; set; }

    [DataMember(Order = 16)]
    public string? Note { get; set; }


    [DataMember(Order = 18)]
    public List<InteractionDB> Interactions { get; set; } = [];


    [DataMember(Order = 17)]
    public List<ActionType> Outcomes { get; set; } = [];


    /// <summary>
    /// TenantCode has the same 55-character cap as CreatedBy and ModifiedBy.
    /// </summary>
    [DataMember(Order = 20)]
    [StringLength(55)]
    public string TenantCode { get; set; } = string.Empty;


    [DataMember(Order = 21)]
    public DateTime? CreatedDate { get; set; }


    [DataMember(Order = 22)]
    [StringLength(55)]
    public string? CreatedBy { get; set; }


    [DataMember(Order = 23)]
    public DateTime? ModifiedDate { get; set; }


    [DataMember(Order = 24)]
    [StringLength(55)]
    public string? ModifiedBy { get; set; }


    /// <summary>
    /// IsDeleted and DeletedDateTime are left out of the output of both JSON serializers but stay
    /// in the data contract at orders 25 and 26.
    /// </summary>
    [DataMember(Order = 25)]
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public bool IsDeleted { get; set; }


    [DataMember(Order = 26)]
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public DateTime? DeletedDateTime { get; set; }
}
