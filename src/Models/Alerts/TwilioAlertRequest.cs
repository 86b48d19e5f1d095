/*
 * Mirrors TwilioAlert's fields and tags 1 to 7, with tag 8 adding an optional AccountName. Only
 * PayloadType and AccountName are declared nullable here, so keep the shared tags aligned with
 * TwilioAlert when editing either class.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    [DataContract]
    public class TwilioAlertRequest
    {
        [DataMember(Order = 1)]
        public string ParentAccountSid { get; set; }

        [DataMember(Order = 2)]
        public string Level { get; set; }

        [DataMember(Order = 3)]
        public string Timestamp { get; set; }

        [DataMember(Order = 4)]
        public string Payload { get; set; }

        [DataMember(Order = 5)]
        public string Sid { get; set; }

        [DataMember(Order = 6)]
        public string AccountSid { get; set; }

        [DataMember(Order = 7)]
        public string? PayloadType { get; set; }

        [DataMember(Order = 8)]
        public string? AccountName { get; set; }
    }
}
