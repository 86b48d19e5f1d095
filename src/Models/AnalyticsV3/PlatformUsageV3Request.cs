/*
 * Platform-wide usage request with the same range fields as AnalyticsV3RangeRequest but no
 * TenantId, so the field numbers differ. Top and IncludeDaily default to 0 and false when omitted.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class PlatformUsageV3Request
{
    [DataMember(Order = 1)]
    public string? TimeRange { get; set; }

    [DataMember(Order = 2)]
    public DateTime? StartDate { get; set; }

    [DataMember(Order = 3)]
    public DateTime? EndDate { get; set; }

    [DataMember(Order = 4)]
    public int Top { get; set; }

    [DataMember(Order = 5)]
    public bool IncludeDaily { get; set; }
}
