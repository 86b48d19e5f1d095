/*
 * Holds the same five metrics as CampaignAnalyticsData but with different Order numbers: Leads is
 * 5 here and 1 there. The two types therefore do not match field for field in their contracts.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class TeamAnalyticsData
{
    [DataMember(Order = 1)]
    public float CallsMade { get; set; }

    [DataMember(Order = 2)]
    public float FailedCalls { get; set; }

    [DataMember(Order = 3)]
    public float CallsLanded { get; set; }

    [DataMember(Order = 4)]
    public float Opportunities { get; set; }

    [DataMember(Order = 5)]
    public float Leads { get; set; }
}
