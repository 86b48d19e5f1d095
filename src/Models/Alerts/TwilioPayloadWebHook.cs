/*
 * Wraps one lowercase-named request string under protobuf tag 1.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    [DataContract]
    public class TwilioPayloadWebHook
    {
        [DataMember(Order = 1)]
        public string request { get; set; }
    }
}
