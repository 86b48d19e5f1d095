/*
 * The text of an SMS plus a template title, both starting empty rather than null.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class SmsContent
{
  [DataMember(Order = 1)]
  public string Message { get; set; } = string.Empty;
  
  [DataMember(Order = 2)]
  public string TemplateTitle { get; set; } = string.Empty;
}
