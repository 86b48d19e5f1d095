/*
 * Maps snake_case payload fields (resource SID, service SID and error code) plus a nested
 * more_info object, under tags 1 to 4.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    [DataContract]
    public class TwilioPayload
    {
        [DataMember(Order = 1)]
        public string resource_sid { get; set; }

        [DataMember(Order = 2)]
        public string service_sid { get; set; }

        [DataMember(Order = 3)]
        public string error_code { get; set; }

        [DataMember(Order = 4)]
        public TwilioPayloadMoreInfo more_info { get; set; }
    }
}
