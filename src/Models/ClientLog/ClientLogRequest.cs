/*
 * Log entry sent from a client app. Only Level has a default, "info". MetaJson and Timestamp are
 * plain strings, so nothing here parses or checks them.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.ClientLog;

[DataContract]
public class ClientLogRequest
{
    [DataMember(Order = 1)] public string Level { get; set; } = "info";
    [DataMember(Order = 2)] public string? Message { get; set; }
    [DataMember(Order = 3)] public string? Screen { get; set; }
    [DataMember(Order = 4)] public string? MetaJson { get; set; }
    [DataMember(Order = 5)] public string? Timestamp { get; set; }
    [DataMember(Order = 6)] public string? Path { get; set; }
    [DataMember(Order = 7)] public string? UserAgent { get; set; }
    [DataMember(Order = 8)] public string? AppName { get; set; }
}
