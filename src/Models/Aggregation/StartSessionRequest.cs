/*
 * Identifies a session start by tenant and user, both defaulting to empty strings. Device, client,
 * IP address and user-agent strings are optional and stay null when not sent.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public class StartSessionRequest
    {
        [DataMember(Order = 1)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string UserId { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string? DeviceType { get; set; }

        [DataMember(Order = 4)]
        public string? ClientType { get; set; }

        [DataMember(Order = 5)]
        public string? IpAddress { get; set; }

        [DataMember(Order = 6)]
        public string? UserAgent { get; set; }
    }
}
