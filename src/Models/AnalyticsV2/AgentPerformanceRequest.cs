/*
 * Carries the tenant and reporting window for an agent performance query; DataMember Order values
 * fix each field's serialized position.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

[DataContract]
public class AgentPerformanceRequest
{
    [DataMember(Order = 1)]
    public string TenantId { get; set; }
    
    [DataMember(Order = 2)]
    public DateTime? StartDate { get; set; }
    
    [DataMember(Order = 3)]
    public DateTime? EndDate { get; set; }
    
    [DataMember(Order = 4)]
    public string TimeRange { get; set; }
}
