/*
 * Scheduled time slots for one contact and one user, keyed by string.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class ContactScheduleDB
{
  [DataMember(Order = 1)]
  public string? ContactId { get; set; }

  [DataMember(Order = 2)]
  public string? UserId { get; set; }

  /// <summary>
  /// Nullable, yet it starts as an empty dictionary, so it is null only if null is assigned.
  /// </summary>
  [DataMember(Order = 3)]
  public Dictionary<string, TimeSlotDB>? ScheduledSlots { get; set; }= [];
}
