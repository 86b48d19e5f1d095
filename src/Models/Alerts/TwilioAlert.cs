/*
 * Holds one Twilio alert as strings under tags 1 to 7. Parent account SID, level, timestamp and
 * payload type are nullable, while payload, SID and account SID are declared non-null.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    [DataContract]
    public class TwilioAlert
    {
        [DataMember(Order = 1)]
        public string? ParentAccountSid { get; set; }

        [DataMember(Order = 2)]
        public string? Level { get; set; }

        [DataMember(Order = 3)]
        public string? Timestamp { get; set; }

        [DataMember(Order = 4)]
        public string Payload { get; set; }

        [DataMember(Order = 5)]
        public string Sid { get; set; }

        [DataMember(Order = 6)]
        public string AccountSid { get; set; }

        [DataMember(Order = 7)]
        public string? PayloadType { get; set; }
    }
}
