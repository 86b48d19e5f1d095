/*
 * Consent settings for calls, SMS and email; each starts as the string "2" until it is set.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class GdprSettingsDB
{
  [DataMember(Order = 1)]
  public string CallConsent { get; set; } = "2";
  
  [DataMember(Order = 2)]
  public string SMSConsent { get; set; } = "2";
  
  [DataMember(Order = 3)]
  public string EmailConsent { get; set; } = "2";
}
