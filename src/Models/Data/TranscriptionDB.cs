/*
 * Metadata for one transcription: service details, confidence, length in milliseconds, file size
 * in bytes and creation time, with every number nullable when unset. RemoteId and the URLs default
 * to empty strings.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class TranscriptionDB
{
    [DataMember(Order = 1)] public string RemoteId { get; set; } = string.Empty;

    /// <summary>
    /// Only this URL carries AttachSharedAccessToken; RemoteTranscriptionUrl does not.
    /// </summary>
    [DataMember(Order = 2)]
    [AttachSharedAccessToken]
    public string TranscriptionUrl { get; set; } = string.Empty;

    [DataMember(Order = 3)] public string RemoteTranscriptionUrl { get; set; } = string.Empty;

    [DataMember(Order = 4)] public string ServiceName { get; set; } = string.Empty;

    [DataMember(Order = 5)] public string ServiceEngine { get; set; } = string.Empty;

    [DataMember(Order = 6)] public decimal? ServiceConfidence { get; set; }

    [DataMember(Order = 7)] public long? TranscriptionLengthInMilliSeconds { get; set; }

    [DataMember(Order = 8)] public long? FileSizeInByte { get; set; }

    [DataMember(Order = 9)] public DateTime? CreatedTime { get; set; }
}
