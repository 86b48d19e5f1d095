/*
 * A call recording's source, storage and derived URLs, with duration, channel count, status and
 * service. The mic and phone URLs are derived on read from LossyRecordingUrl whenever their
 * backing fields are empty, and each result is cached in its field.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class RecordingDB
{
  /// <summary>
  /// The backing field for MicRecordingUrl; as a private data member it is serialized directly,
  /// ahead of the public properties by Order.
  /// </summary>
  [DataMember(Order = 1)]
  private string _micRecordingUrl = string.Empty;
  [DataMember(Order = 2)]
  private string _phoneRecordingUrl = string.Empty;

  [DataMember(Order = 3)]
  public string RemoteId { get; set; } = string.Empty;

  [DataMember(Order = 4)]
  public string RemoteRecordingUrl { get; set; } = string.Empty;

  [DataMember(Order = 5)]
  [AttachSharedAccessToken]
  public string RecordingUrl { get; set; } = string.Empty;

  [DataMember(Order = 6)]
  public string LossyRecordingUrl { get; set; } = string.Empty;

  [DataMember(Order = 7)]
  public int? DurationInSeconds { get; set; }

  [DataMember(Order = 8)]
  public int? RecordingChannels { get; set; }

  [DataMember(Order = 9)]
  public DateTime? CreatedTime { get; set; }

  [DataMember(Order = 10)]
  public string RecordingStatus { get; set; } = string.Empty;

  [DataMember(Order = 11)]
  public string RecordingService { get; set; } = string.Empty;
  
  [DataMember(Order = 12)]
  public string RecordingCallSid { get; set; } = string.Empty;

  [DataMember(Order = 13)]
  [AttachSharedAccessToken]
  public string? MicRecordingUrl
  {
    get
    {
      if (string.IsNullOrEmpty(_micRecordingUrl) && !string.IsNullOrEmpty(LossyRecordingUrl))
      {
        // Strips a dot plus the last three characters, which assumes a three-letter extension; a
        // URL shorter than four characters throws. For example, ".../rec.mp3" gives base ".../rec"
        // and extension "mp3", so the result is ".../rec-mic.mp3".
        string baseUrl = LossyRecordingUrl.Substring(0, LossyRecordingUrl.Length - $".{LossyRecordingUrl[^3..]}".Length);
        string extension = LossyRecordingUrl[^3..];
        _micRecordingUrl = $"{baseUrl}-mic.{extension}";
      }
      return _micRecordingUrl;
    }
    // Assigning null or empty turns derivation back on for the next read.
    set => _micRecordingUrl = value;
  }

  [DataMember(Order = 14)]
  [AttachSharedAccessToken]
  public string? PhoneRecordingUrl
  {
    get
    {
      if (string.IsNullOrEmpty(_phoneRecordingUrl) && !string.IsNullOrEmpty(LossyRecordingUrl))
      {
        // Uses the same derivation as the mic URL with a "-phone" suffix, so ".../rec.mp3" becomes
        // ".../rec-phone.mp3".
        string baseUrl = LossyRecordingUrl.Substring(0, LossyRecordingUrl.Length - $".{LossyRecordingUrl[^3..]}".Length);
        string extension = LossyRecordingUrl[^3..];
        _phoneRecordingUrl = $"{baseUrl}-phone.{extension}";
      }
      return _phoneRecordingUrl;
    }
    set => _phoneRecordingUrl = value;
  }
}
