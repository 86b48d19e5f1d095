/*
 * One step in a call's flow: a type label and its start time, which is kept as a string rather
 * than a DateTime.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallFlowDB
{
    [DataMember(Order = 1)]
    public string StartTime { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Type { get; set; } = string.Empty;
}
