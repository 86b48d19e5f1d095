/*
 * Template for bookmarks that sets how they look (name, colour, icon), how they are created and
 * triggered, who is notified and which actions follow. The collections start empty, BookmarkType
 * starts as Manual and Visibility starts as Organisation.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class BookmarkTemplateDB
{
    [DataMember(Order = 1)]
    public string? Name { get; set; }

    [DataMember(Order = 2)]
    public string? Colour { get; set; }

    [DataMember(Order = 3)]
    public string? Icon { get; set; }

    [DataMember(Order = 4)]
    public BookmarkType BookmarkType { get; set; } = BookmarkType.Manual;

    [DataMember(Order = 5)]
    public BookmarkTrigger? TriggeredBy { get; set; }

    [DataMember(Order = 6)]
    public List<BookmarkNotifier> Notify { get; set; } = [];

    [DataMember(Order = 7)]
    public string? Description { get; set; }

    [DataMember(Order = 8)]
    public string? Content { get; set; }

    [DataMember(Order = 9)]
    public List<ActionType> Actions { get; set; } = [];

    /// <summary>
    /// ActionReferences maps one string to another and starts as an empty dictionary.
    /// </summary>
    [DataMember(Order = 10)]
    public Dictionary<string, string> ActionReferences { get; set; } = [];

    /// <summary>
    /// Triggers, BookmarkTriggers and AllTriggers are three separate lists, and nothing here keeps
    /// AllTriggers in step with the other two.
    /// </summary>
    [DataMember(Order = 11)]
    public List<string> Triggers { get; set; } = [];

    [DataMember(Order = 12)]
    public List<string> BookmarkTriggers { get; set; } = [];

    [DataMember(Order = 13)]
    public List<string> AllTriggers { get; set; } = [];

    /// <summary>
    /// Visibility is nullable but defaults to Organisation, so it is null only when set to null on
    /// purpose.
    /// </summary>
    [DataMember(Order = 14)]
    public BookmarkVisibility? Visibility { get; set; } = BookmarkVisibility.Organisation;

    [DataMember(Order = 15)]
    public bool? IsArchived { get; set; }

    [DataMember(Order = 16)]
    public bool? IsSystemDefined { get; set; }

    [DataMember(Order = 17)]
    public bool? IsFavorite { get; set; }

    [DataMember(Order = 18)]
    public string? RemoteId { get; set; }
}
