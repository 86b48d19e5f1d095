/*
 * One transcript segment: text, relative start and end times stored as strings, a Speaker string,
 * and an optional SpeakerType role that may be null.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class TranscriptionSegmentDB
{
    [DataMember(Order = 1)] public string Description { get; set; } = string.Empty;

    [DataMember(Order = 2)] public string RelativeStartTime { get; set; } = string.Empty;

    [DataMember(Order = 3)] public string RelativeEndTime { get; set; } = string.Empty;

    [DataMember(Order = 4)] public string Speaker { get; set; } = string.Empty;

    [DataMember(Order = 5)] public SpeakerType? Role { get; set; }
}
