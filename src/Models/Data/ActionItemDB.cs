/*
 * Record that links one action to its type, the trigger that raised it and its reference and
 * remote ids.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class ActionItemDB
{
    /// <summary>
    /// Each new instance gets a fresh GUID string as its id unless one is assigned.
    /// </summary>
    [DataMember(Order = 1)]
    public string ActionId { get; set; } = $"{Guid.NewGuid()}";

    [DataMember(Order = 2)]
    public string ActionType { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string ActionTriggerId { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string ReferenceId { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string RemoteId { get; set; } = string.Empty;
}
