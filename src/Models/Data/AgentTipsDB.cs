/*
 * Coaching tip for an agent: the selected text, its notes, when it started and an optional
 * CoachingTip kind.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class AgentTipsDB
{
    [DataMember(Order = 1)]
    public string SelectedText { get; set; } = string.Empty;


    [DataMember(Order = 2)]
    public List<string> TipsNote { get; set; } = [];


    /// <summary>
    /// StartTime holds the UTC moment the object is created, not null, even though its type allows
    /// null.
    /// </summary>
    [DataMember(Order = 3)]
    public DateTime? StartTime { get; set; } = DateTime.UtcNow;


    [DataMember(Order = 4)]
    public CoachingTip? Type { get; set; }
}
