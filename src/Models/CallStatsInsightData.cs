/*
 * Holds call totals and timings in whole seconds. AverageTimeInSeconds is an int, so any
 * fractional part of an average is lost.
 */
using System.Runtime.Serialization;

namespace  CYVITIX.Analytics.Contract.Models;

[DataContract]
public class CallStatsInsightData
{
    [DataMember(Order = 1)]
    public int TotalTimeInSeconds { get; set; }

    [DataMember(Order = 2)]
    public int AverageTimeInSeconds { get; set; }

    [DataMember(Order = 3)]
    public int TotalCalls { get; set; }

    [DataMember(Order = 4)]
    public int FailedCalls { get; set; }
}
