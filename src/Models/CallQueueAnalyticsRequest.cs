/*
 * Request naming a single team, with an empty team id by default.
 */
using System.Runtime.Serialization;

namespace  CYVITIX.Analytics.Contract.Models;

[DataContract]
public class CallQueueAnalyticsRequest
{
    [DataMember(Order = 1)]
    public string TeamId { get; set; } = string.Empty;
}
