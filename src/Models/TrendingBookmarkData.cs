/*
 * Describes one bookmark in a trending list with its name, colour and icon strings. Its Count is a
 * uint, so it cannot be negative.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class TrendingBookmarkData
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Name { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string Colour { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string Icon { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public uint Count { get; set; }
}
