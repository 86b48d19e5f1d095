/*
 * Call counts by queue state; each count is an int that cannot be null, so it reads 0 when unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallQueueAnalyticsData
{
    [DataMember(Order = 1)]
    public int Waiting { get; set; }

    [DataMember(Order = 2)]
    public int OnCall { get; set; }

    [DataMember(Order = 3)]
    public int Wrapup { get; set; }

    [DataMember(Order = 4)]
    public int Completed { get; set; }
}
