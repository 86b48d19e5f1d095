/*
 * Audit event with an optional start time and an AuditEventType that cannot be null, so an unset
 * type takes the enum default.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class AuditEventDB
{
    [DataMember(Order = 1)]
    public DateTime? StartTime { get; set; }

    [DataMember(Order = 2)]
    public AuditEventType Type { get; set; }
}
