/*
 * One party's talk time as a duration and a percentage, each nullable and unset by default.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallTalkTimeDB
{
  [DataMember(Order = 1)]
  public double? Duration { get; set; }
  [DataMember(Order = 2)]
  public double? Percentage { get; set; }
}
