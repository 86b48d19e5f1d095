/*
 * Paged call log request. Limit defaults to 50 and Offset to 0, and the field numbers come from
 * the Order values, not from declaration order.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.DataDownload;

[DataContract]
public class CallLogsRequest
{

    [DataMember(Order = 3)]
    public int Limit { get; set; } = 50;
    [DataMember(Order = 1)]
    public DateTime? From { get; set; }

    [DataMember(Order = 2)]
    public DateTime? To { get; set; }

    [DataMember(Order = 4)]
    public int Offset { get; set; }

}
