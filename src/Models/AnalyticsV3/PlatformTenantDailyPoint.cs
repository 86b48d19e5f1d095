/*
 * One day's call count and total duration in seconds; Date is a string that defaults to empty.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class PlatformTenantDailyPoint
{
    [DataMember(Order = 1)]
    public string Date { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public int Calls { get; set; }

    [DataMember(Order = 3)]
    public long DurationSeconds { get; set; }
}
