/*
 * Topic with type and description. Each new instance gets a fresh GUID string Id unless one is
 * deserialized.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class TopicDB
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = $"{Guid.NewGuid()}";

    [DataMember(Order = 2)] public string Type { get; set; } = string.Empty;

    [DataMember(Order = 3)] public string Description { get; set; } = string.Empty;
}
