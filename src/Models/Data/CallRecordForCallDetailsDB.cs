/*
 * A flattened call record for a details view: agent, contact and account identity, timing,
 * outcome, sentiment, summary and topics, plus nested SMS, email, note, bookmark, event and
 * coaching data. Strings start empty, and nested objects and lists start allocated, so a new
 * instance holds no nulls except StartTime. DataMember Order fixes the member sequence for
 * data-contract serialization.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallRecordForCallDetailsDB
{
  [DataMember(Order = 1)]
  public string AgentName { get; set; } = string.Empty;
  [DataMember(Order = 2)]
  public string AgentReference { get; set; } = string.Empty;
  [DataMember(Order = 3)]
  public string AgentPhoneNumber { get; set; } = string.Empty;
  [DataMember(Order = 4)]
  public string ContactName { get; set; } = string.Empty;
  [DataMember(Order = 5)]
  public string ContactReference { get; set; } = string.Empty;
  [DataMember(Order = 6)]
  public string ContactPhoneNumber { get; set; } = string.Empty;
  /// <summary>
  /// Null when no start time is set; Duration below is a plain int and reads 0 until assigned.
  /// </summary>
  [DataMember(Order = 7)]
  public DateTime? StartTime { get; set; }
  [DataMember(Order = 8)]
  public int Duration { get; set; }
  /// <summary>
  /// Starts as the text name of CallType's zero-valued member and is stored as a string rather than
  /// as the enum.
  /// </summary>
  [DataMember(Order = 9)]
  public string Direction { get; set; } = default(CallType).ToString();
  [DataMember(Order = 10)]
  public string Outcome { get; set; } = string.Empty;
  [DataMember(Order = 11)]
  public string Status { get; set; } = string.Empty;
  [DataMember(Order = 12)]
  public string Sentiment { get; set; } = string.Empty;
  [DataMember(Order = 13)]
  public string Summary { get; set; } = string.Empty;
  [DataMember(Order = 14)]
  public List<string> Topics { get; set; } = [];
  [DataMember(Order = 15)]
  public string CallTaskRemoteId { get; set; } = string.Empty;
  [DataMember(Order = 16)]
  public string RemoteId { get; set; } = string.Empty;
  [DataMember(Order = 17)]
  public string TeamName { get; set; } = string.Empty;
  [DataMember(Order = 18)]
  public string AccountName { get; set; } = string.Empty;
  [DataMember(Order = 19)]
  public string AccountReference { get; set; } = string.Empty;
  [DataMember(Order = 20)]
  public string AccountPhoneNumber { get; set; } = string.Empty;
  /// <summary>
  /// Allocated up front so callers can set Title and Text without a null check.
  /// </summary>
  [DataMember(Order = 21)]
  public NoteDB Note { get; set; } = new();
  /// <summary>
  /// Follows the same pattern as Direction: it holds the text name of CallMedium's zero-valued
  /// member until it is set.
  /// </summary>
  [DataMember(Order = 22)]
  public string CallMedium { get; set; } = default(CallMedium).ToString();
  /// <summary>
  /// Nullable, yet initialized to false, so null appears only if it is explicitly assigned or
  /// deserialized.
  /// </summary>
  [DataMember(Order = 23)]
  public bool? CallWasForwarded { get; set; } = false;
  [DataMember(Order = 24)]
  public bool? CallWasDiverted { get; set; } = false;
  [DataMember(Order = 25)]
  public string CallInitiatorUserName { get; set; } = string.Empty;
  [DataMember(Order = 26)]
  public string CampaignName { get; set; } = string.Empty;
  /// <summary>
  /// The enum properties have no initializer and start at their zero value.
  /// </summary>
  [DataMember(Order = 27)]
  public CallTargetType CallTargetType { get; set; }
  [DataMember(Order = 28)]
  public ConferenceCallStatus ConferenceCallStatus { get; set; }
  [DataMember(Order = 29)]
  public bool? IsConferenceCall { get; set; } = false;
  [DataMember(Order = 30)]
  public string CallRecordWrapUpStatus { get; set; } = string.Empty;
  [DataMember(Order = 31)]
  public string ActivityType { get; set; } = string.Empty;
  [DataMember(Order = 32)]
  public SmsContent SmsContent { get; set; } = new();
  [DataMember(Order = 33)]
  public EmailContent EmailContent { get; set; } = new();
  [DataMember(Order = 34)]
  public List<BookmarkDB> Bookmarks { get; set; } = [];
  [DataMember(Order = 35)]
  public List<ConferenceCallProgressEventDB> ConferenceCallEvents { get; set; } = [];
  [DataMember(Order = 36)]
  public List<CallFlowDB> CallEvents { get; set; } = [];
  [DataMember(Order = 37)]
  public List<AgentTipsDB> CoachingTips { get; set; } = [];
  [DataMember(Order = 38)]
  public CalleeDetailsDB CalleeDetails { get; set; } = new();
  [DataMember(Order = 39)]
  public string callRecordID { get; set; } = string.Empty;
}
