/*
 * Pair of optional integer bounds named From and To; either one may be null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallDurationData
{
    [DataMember(Order = 1)]
    public int? From { get; set; }

    [DataMember(Order = 2)]
    public int? To { get; set; }
}
