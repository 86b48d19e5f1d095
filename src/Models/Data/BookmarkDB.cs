/*
 * Bookmark placed on a call, with its name, its timing, its references and the transcription
 * segments it covers.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class BookmarkDB
{
    [DataMember(Order = 1)]
    public string? Name { get; set; }

    [DataMember(Order = 2)]
    public DateTime? StartTime { get; set; }

    /// <summary>
    /// RelativeStartTime is an optional whole number kept beside the absolute StartTime.
    /// </summary>
    [DataMember(Order = 3)]
    public int? RelativeStartTime { get; set; }

    [DataMember(Order = 4)]
    public string? Description { get; set; }

    [DataMember(Order = 5)]
    public string? BookmarkReference { get; set; }

    [DataMember(Order = 6)]
    public string? BookmarkActionReference { get; set; }

    [DataMember(Order = 7)]
    public List<TranscriptionSegmentDB>? TranscriptionSegments { get; set; }

    /// <summary>
    /// Any code that reads or writes Type gets a compiler warning because the property is marked
    /// Obsolete, yet the property still serializes at order 8.
    /// </summary>
    [DataMember(Order = 8)]
    [Obsolete("Made obsolete by the new bookmark service")]
    public BookmarkType? Type { get; set; }
}
