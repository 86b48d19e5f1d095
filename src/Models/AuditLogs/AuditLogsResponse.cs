/*
 * One audit log entry as returned to callers. Despite its name, it does not derive from
 * GrpcResponse and has no Error. Metadata is a nullable string dictionary, so entries with no
 * extra data can send none.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.AuditLogs;

[DataContract]
public class AuditLogsResponse
{
    [DataMember(Order = 1)]
    public string Id {get; set;} = string.Empty;
    
    [DataMember(Order = 2)]
    public string UserId { get; set; } = string.Empty;
    
    [DataMember(Order = 3)]
    public string EventType { get; set; } = string.Empty;
    
    [DataMember(Order = 4)]
    public string TenantCode { get; set; } = string.Empty;
    
    [DataMember(Order = 5)]
    public DateTime? CreatedDate { get; set; }
    
    [DataMember(Order = 6)]
    public string CreatedBy { get; set; } = string.Empty;
    
    [DataMember(Order = 7)]
    public Dictionary<string, string>? Metadata { get; set; }

}
