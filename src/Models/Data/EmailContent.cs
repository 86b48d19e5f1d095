/*
 * The subject and recipient lists of an email attached to a call record; all three lists start
 * empty rather than null, so callers can add to them without allocating.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class EmailContent
{
  [DataMember(Order = 1)]
  public string Subject { get; set; } = string.Empty;
  
  [DataMember(Order = 2)]
  public List<string> Recipients { get; set; } = [];
  
  [DataMember(Order = 3)]
  public List<string> RecipientsCc { get; set; } = [];
  
  [DataMember(Order = 4)]
  public List<string> RecipientsBcc { get; set; } = [];
}
