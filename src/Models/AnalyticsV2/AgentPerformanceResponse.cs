/*
 * Returns a list of per-agent call counts, durations and success rates, with the error field
 * inherited from GrpcResponse, as serializable data contracts.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

[DataContract]
public class AgentPerformanceResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    public List<AgentPerformance> AgentPerformance { get; set; }
    
    /// <summary>
    /// Overridden here so the error is serialized at Order 2.
    /// </summary>
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}

[DataContract]
public class AgentPerformance
{
    [DataMember(Order = 1)]
    public string Agent { get; set; }
    
    [DataMember(Order = 2)]
    public int Calls { get; set; }
    
    [DataMember(Order = 3)]
    public string AvgDuration { get; set; }
    
    [DataMember(Order = 4)]
    public double SuccessRate { get; set; }
}
