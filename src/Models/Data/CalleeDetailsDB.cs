/*
 * The party that was called: a CalleeType plus a reference, a name and a phone number, with the
 * strings empty rather than null.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Constants;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CalleeDetailsDB
{
    [DataMember(Order = 1)]
    public CalleeType CalleeType { get; set; }

    [DataMember(Order = 2)]
    public string Reference { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string Name { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string PhoneNumber { get; set; } = string.Empty;
}
