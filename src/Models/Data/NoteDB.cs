/*
 * A note with a title and text, both starting empty rather than null.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class NoteDB
{
  [DataMember(Order = 1)]
  public string Title { get; set; } = string.Empty;

  [DataMember(Order = 2)]
  public string Text { get; set; } = string.Empty;
}
