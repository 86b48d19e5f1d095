/*
 * Wrapper that carries one optional call record in call-details responses.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallDetailsWithActionsData
{
    [DataMember(Order = 1)]
    public CallRecordForCallDetailsDB? CallRecord { get; set; }
}
