/*
 * Splits talk time between the user and the contact; neither part has an initializer, so both stay
 * null until assigned.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallTalkTimeAnalysisResultDB
{
  [DataMember(Order = 1)]
  public CallTalkTimeDB UserTalkTime { get; set; }

  [DataMember(Order = 2)]
  public CallTalkTimeDB ContactTalkTime { get; set; }
}
