/*
 * Adds a distribution type to the range fields, defaulting to "directionwise" when the sender
 * omits it.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class CallDistributionV3Request : AnalyticsV3RangeRequest
{
    [DataMember(Order = 10)]
    public string DistributionType { get; set; } = "directionwise";
}
