/*
 * Defines a filter for audit log queries and an alert result that carries only an optional error.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class AuditLogsRequest
{
    /// <summary>
    /// Every filter is nullable, so an omitted filter can be told apart from an empty string or a
    /// zero date.
    /// </summary>
    [DataMember(Order = 1)]
    public string? UserId { get; set; }

    [DataMember(Order = 2)]
    public string? EventType { get; set; }

    [DataMember(Order = 3)]
    public DateTime? From { get; set; }

    [DataMember(Order = 4)]
    public DateTime? To { get; set; }
}

[DataContract]
public class AlertResponse : GrpcResponse
{
    [System.Text.Json.Serialization.JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }
}
