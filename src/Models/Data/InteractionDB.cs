/*
 * One interaction with its type, time and status, optionally tied to a call event, a campaign, a
 * call duration and a wrap-up status.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class InteractionDB
{
  /// <summary>
  /// Each instance gets a fresh GUID string; there is no JSON name attribute, so it serializes
  /// under the member name.
  /// </summary>
  [DataMember(Order = 1)]
  public string Id { get; set; } = Guid.NewGuid().ToString();

  [DataMember(Order = 2)]
  public string Type { get; set; } = string.Empty;

  [DataMember(Order = 3)]
  public DateTime? Time { get; set; }

  [DataMember(Order = 4)]
  public string Status { get; set; } = string.Empty;

  [DataMember(Order = 5)]
  public string? CallEventId { get; set; }

  [DataMember(Order = 6)]
  public string? CampaignId { get; set; }

  [DataMember(Order = 7)]
  public int? CallDuration { get; set; }

  [DataMember(Order = 8)]
  public string? CallRecordWrapUpStatus { get; set; }
}
