/*
 * A snapshot of a contact and its account shown alongside call details, with nested address,
 * schedule, consent and social data. No member has an initializer, so every field, including the
 * nested objects and collections, is null until set, and readers must null-check each one.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class ContactDetailsForCallDetailsDB
{
  /// <summary>
  /// Unlike the record types that map Id to "id", this Id has no JSON name attribute, so JSON
  /// output uses the member name unless a naming policy changes it.
  /// </summary>
  [DataMember(Order = 1)]
  public string? Id { get; set; }

  [DataMember(Order = 2)]
  public string? RemoteId { get; set; }
  
  [DataMember(Order = 3)]
  public string? AccountId { get; set; }
  
  [DataMember(Order = 4)]
  public string? AccountRemoteId { get; set; }

  [DataMember(Order = 5)]
  public string? AccountName { get; set; }
  
  [DataMember(Order = 6)]
  public string? AccountPhoneNumber { get; set; }

  [DataMember(Order = 7)]
  public string? FirstName { get; set; }
  
  [DataMember(Order = 8)]
  public string? LastName { get; set; }
  
  [DataMember(Order = 9)]
  public string? Title { get; set; }
  
  [DataMember(Order = 10)]
  public string? Email { get; set; }
  
  [DataMember(Order = 11)]
  public string? MobilePhone { get; set; }
  
  [DataMember(Order = 12)]
  public string? Phone { get; set; }

  [DataMember(Order = 13)]
  public AddressInformationDB? AddressInformation{ get; set; }
  
  /// <summary>
  /// Unlike CaseDB, this deletion flag has no JsonIgnore, so it appears in JSON output.
  /// </summary>
  [DataMember(Order = 14)]
  public bool? IsDeleted { get; set; }
  
  [DataMember(Order = 15)]
  public string? OwnerId { get; set; }
  
  [DataMember(Order = 16)]
  public string? PhotoUrl { get; set; }
  
  [DataMember(Order = 17)]
  public string? ContactType { get; set; }
  
  /// <summary>
  /// When a ContactScheduleDB is created by its constructor, its slot dictionary starts empty, but
  /// this reference itself starts null.
  /// </summary>
  [DataMember(Order = 18)]
  public ContactScheduleDB? ScheduledCalls { get; set; }
  
  [DataMember(Order = 19)]
  public GdprSettingsDB? GdprSettings { get; set; }

  [DataMember(Order = 20)]
  public string? JobTitle { get; set; }
  
  [DataMember(Order = 21)]
  public List<SocialInfoDB>? SocialInfo { get; set; }
  
  [DataMember(Order = 22)]
  public DateTime? CreatedDate { get; set; }
  
  [DataMember(Order = 23)]
  public string? CreatedById { get; set; }
  
  [DataMember(Order = 24)]
  public DateTime? LastModifiedDate { get; set; }
  
  [DataMember(Order = 25)]
  public DateTime? LastCalledDate { get; set; }
  
  [DataMember(Order = 26)]
  public string? LastModifiedbyId { get; set; }
  
  [DataMember(Order = 27)]
  public string? Type { get; set; }
  
  [DataMember(Order = 28)]
  public string? BulkUploadId { get; set; }

  [DataMember(Order = 29)]
  public Dictionary<string, string>? CustomField { get; set; }
  
  [DataMember(Order = 30)]
  public string? OpenAISuggestion { get; set; }
  
  [DataMember(Order = 31)]
  public bool? IsIndexedContactSearch { get; set; }
}
