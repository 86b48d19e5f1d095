/*
 * A tag's name and context text, both empty strings by default.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class TagDB
{
    [DataMember(Order = 1)] public string Name { get; set; } = string.Empty;

    [DataMember(Order = 2)] public string Context { get; set; } = string.Empty;
}
