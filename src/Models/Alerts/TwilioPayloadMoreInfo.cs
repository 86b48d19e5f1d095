/*
 * Holds the single message string nested under TwilioPayload's more_info.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    [DataContract]
    public class TwilioPayloadMoreInfo
    {
        [DataMember(Order = 1)]
        public string Msg { get; set; }
    }
}
