/*
 * Holds the identifiers that link a call activity to its transcription attachment and call task,
 * serialized as a data contract in fixed member order.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CRMLinkDataDB
{
  [DataMember(Order = 1)]
  public string CallActivityId { get; set; } = string.Empty;

  [DataMember(Order = 2)]
  public string TranscriptionAttachmentId { get; set; } = string.Empty;

  [DataMember(Order = 3)]
  public string CallTaskRemoteId { get; set; } = string.Empty;
  
  /// <summary>
  /// Starts false, so a record is flagged only when a caller or deserializer sets it.
  /// </summary>
  [DataMember(Order = 4)]
  public bool IsDemoData { get; set; } = false;
}
