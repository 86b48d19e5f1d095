/*
 * Records one contact being replaced by another: the new and previous contact ids, who made the
 * switch and when. Every member may be null.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class ContactsSwitchDB
{
  [DataMember(Order = 1)]
  public string? NewContactId { get; set; }
  
  [DataMember(Order = 2)]
  public string? PreviousContactId { get; set; }
  
  [DataMember(Order = 3)]
  public string? CreatedBy { get; set; }
  
  [DataMember(Order = 4)]
  public DateTime? CreatedDate { get; set; }
}
