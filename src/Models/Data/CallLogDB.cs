/*
 * Flat call-log row: call record id, agent and contact, start time, duration, direction, outcome,
 * status, and links to the mic recording, phone recording and transcript. Every string is empty
 * rather than null when unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallLogDB
{
    [DataMember(Order = 1)]
    public string CallRecordId { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string AgentName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string ContactName { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string ContactPhoneNumber { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public DateTime? StartTime { get; set; }

    /// <summary>
    /// Duration is a plain int, so it reads 0 when never set, and its unit is not fixed here.
    /// </summary>
    [DataMember(Order = 6)]
    public int Duration { get; set; }

    [DataMember(Order = 7)]
    public string Direction { get; set; } = string.Empty;

    [DataMember(Order = 8)]
    public string Outcome { get; set; } = string.Empty;

    [DataMember(Order = 9)]
    public string Status { get; set; } = string.Empty;

    [DataMember(Order = 10)]
    public string MicRecordingUrl { get; set; } = string.Empty;

    [DataMember(Order = 11)]
    public string TranscriptUrl { get; set; } = string.Empty;

    [DataMember(Order = 12)]
    public string PhoneRecordingUrl { get; set; } = string.Empty;
}
