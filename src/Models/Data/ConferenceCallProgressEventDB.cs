/*
 * One progress event of a conference call: the callback event name and its timestamp, both kept as
 * plain strings.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class ConferenceCallProgressEventDB
{
  [DataMember(Order = 1)]
  public string StatusCallbackEvent { get; set; } = string.Empty;

  [DataMember(Order = 2)]
  public string Timestamp { get; set; } = string.Empty;
}
