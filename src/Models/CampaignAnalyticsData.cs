/*
 * Stores five campaign metrics as floats, so a value such as a team average of 3.5 calls can be
 * held exactly.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class CampaignAnalyticsData
{
    [DataMember(Order = 1)]
    public float Leads { get; set; }

    [DataMember(Order = 2)]
    public float CallsMade { get; set; }

    [DataMember(Order = 3)]
    public float FailedCalls { get; set; }

    [DataMember(Order = 4)]
    public float CallsLanded { get; set; }

    [DataMember(Order = 5)]
    public float Opportunities { get; set; }
}
