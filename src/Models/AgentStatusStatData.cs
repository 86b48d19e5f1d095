/*
 * Holds one agent's accumulated durations, keyed by status name, next to the user's id and name.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class AgentStatusStatData
{
    [DataMember(Order = 1)]
    public string UserId { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Username { get; set; } = string.Empty;

    public AgentStatusStatData()
    {
        StatusDurations = new Dictionary<string, double>();
    }

    /// <summary>
    /// Keeps a reference to the caller's dictionary, so later changes to it show through
    /// StatusDurations.
    /// </summary>
    public AgentStatusStatData(string userId, string username, Dictionary<string, double> statusDurations)
    {
        UserId = userId;
        Username = username;
        StatusDurations = statusDurations;
    }

    [DataMember(Order = 3)]
    public Dictionary<string, double> StatusDurations { get; set; }
}
