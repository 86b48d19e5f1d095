/*
 * Carries one agent's call statistics: a user id and name plus a CallStatsInsightData.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class AgentStatsInsightData
{
    /// <summary>
    /// Chains to the protected constructor, so CallStats starts as an empty object rather than
    /// null.
    /// </summary>
    public AgentStatsInsightData(string userId, string username) : this()
    {
        UserId = userId;
        Username = username;
    }

    /// <summary>
    /// Stores the given CallStats as is, which may be null.
    /// </summary>
    public AgentStatsInsightData(string userId, string username, CallStatsInsightData callStats)
    {
        UserId = userId;
        Username = username;
        CallStats = callStats;
    }

    protected AgentStatsInsightData()
    {
        CallStats = new();
    }

    [DataMember(Order = 1)]
    public string UserId { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Username { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public CallStatsInsightData? CallStats { get; set; }
}
