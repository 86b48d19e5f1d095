/*
 * Carries a single remote identifier, empty by default.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class SmsCrmInfoDB
{
    [DataMember(Order = 1)]
    public string RemoteId { get; set; } = string.Empty;
}
