/*
 * Carries a Slack alert's message, level and payload as plain strings under protobuf tags 1 to 3.
 */
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Alerts;

[DataContract]
public class SlackAlertRequest
{
    [DataMember(Order = 1)]
    public string Message { get; set; }

    [DataMember(Order = 2)]
    public string Level { get; set; }

    [DataMember(Order = 3)]
    public string Payload { get; set; }
}
